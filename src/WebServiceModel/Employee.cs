/*
 * Represents an employee record: a default language, localized nicknames, localized properties,
 * and an optional id and record version, with conversion to and from XML. FromXML clears both
 * lists and refills them from the item children of nickNameResources and propResources. ToXML
 * writes the same node and attribute names, and adds id and recVersion only when they have values.
 * A parse failure of any kind comes out as an ArgumentException that wraps the cause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class Employee
    {
        public enum PropertyKey
        {
            SURNAME = 0,    // фамилия
            FORENAME = 1,   // имя
            PATRONYMIC = 2, // отчество
            PHONE = 3,      // телефон
            EMAIL = 4       // email
        }

        public string DefaultLang { get; set; } = "ru";
        public List<LocalStringItem> NickNameResources { get; private set; } = new List<LocalStringItem>();
        public List<LocalPropertyItem> PropResources { get; private set; } = new List<LocalPropertyItem>();

        /// <summary>
        /// Both stay null on a new instance. ToXML then leaves out their attributes, and FromXML
        /// maps absent attributes back to null.
        /// </summary>
        public int? Id { get; set; }
        public int? RecVersion { get; set; }

        public Employee()
        {
        }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // The int? cast gives null for a missing attribute, but throws for text that is
                // not an integer; the catch below wraps that error.
                this.Id = (int?)element.Attribute("id");
                // A missing attribute falls back to the "ru" default.
                this.DefaultLang = (String)element.Attribute("defaultLang") ?? "ru";

                this.NickNameResources.Clear();
                this.PropResources.Clear();

                // Both container nodes are required. Element returns null when one is absent, and
                // the Elements call then throws.
                foreach (XElement item in element.Element("nickNameResources").Elements("item"))
                {
                    LocalStringItem nickNameResource = new LocalStringItem();
                    nickNameResource.FromXML(item);
                    this.NickNameResources.Add(nickNameResource);
                }

                foreach (XElement item in element.Element("propResources").Elements("item"))
                {
                    LocalPropertyItem propResource = new LocalPropertyItem();
                    propResource.FromXML(item);
                    this.PropResources.Add(propResource);
                }

                this.RecVersion = (int?)element.Attribute("recVersion");
            }
            catch (Exception ex)
            {
                // Every failure becomes an ArgumentException with the cause as inner exception. A
                // null argument is rejected before the try as ArgumentNullException.
                throw new ArgumentException("Employee FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");

            XElement nickNameResourcesNode = new XElement("nickNameResources");
            foreach (LocalStringItem item in this.NickNameResources)
            {
                XElement resourceNode = new XElement("item");
                item.ToXML(resourceNode);
                nickNameResourcesNode.Add(resourceNode);
            }
            XElement propResourcesNode = new XElement("propResources");
            foreach (LocalPropertyItem item in this.PropResources)
            {
                XElement resourceNode = new XElement("item");
                item.ToXML(resourceNode);
                propResourcesNode.Add(resourceNode);
            }

            // XElement stores attributes apart from child nodes, so these Add calls only decide
            // the order among attributes and among children. Adding an attribute name the element
            // already has throws.
            if (Id.HasValue)
                element.Add(new XAttribute("id", Id));
            element.Add(new XAttribute("defaultLang", this.DefaultLang));
            element.Add(nickNameResourcesNode);
            element.Add(propResourcesNode);
            if (this.RecVersion != null)
                element.Add(new XAttribute("recVersion", this.RecVersion));
        }

        /// <summary>
        /// Resource lists are compared by count and membership, regardless of order. A DefaultLang
        /// set to null here throws.
        /// </summary>
        public override bool Equals(object obj)
        {
            Employee emp = obj as Employee;
            if (emp == null)
                return false;

            // Nullable Equals counts two missing ids as equal.
            if (!this.Id.Equals(emp.Id))
                return false;
            if (!this.DefaultLang.Equals(emp.DefaultLang))
                return false;
            if(!this.NickNameResources.All(emp.NickNameResources.Contains) || this.NickNameResources.Count != emp.NickNameResources.Count)
                return false;
            if (!this.PropResources.All(emp.PropResources.Contains) || this.PropResources.Count != emp.PropResources.Count)
                return false;
            if (!this.RecVersion.Equals(emp.RecVersion))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
