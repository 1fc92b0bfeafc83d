/*
 * Represents a company record: localized names, localized properties, role areas, quotas, flags,
 * and an optional id and record version. It converts the record to and from XML attributes and
 * child nodes. FromXML replaces the three lists with fresh items built from nameResources/item,
 * propResources/item and rolesAreas/rolesArea children, and ToXML writes the same names. A parse
 * failure of any kind, including a missing required node or attribute, surfaces as an
 * ArgumentException that wraps the cause. Equals compares every field, and compares the lists by
 * count plus Contains, so list order is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class Company
    {
        public enum PropertyKey
        {
            FULL_NAME  = 0,       // наименование компании полное (по документам)
            PHONE      = 1,       // телефон 
            EMAIL      = 2,       // email
            WEB_SITE   = 3,       // сайт
            LEGAL_ADDR = 4,       // юридический адрес      
            ACTUAL_ADDR = 5       // фактический адрес
        }

        public string DefaultLang { get; set; } = "ru";
        /// <summary>
        /// The lists have private setters. They are created once per instance and only their
        /// contents change, which FromXML does by clearing and refilling them.
        /// </summary>
        public List<LocalStringItem> NameResources { get; private set; } = new List<LocalStringItem>();
        public List<LocalPropertyItem> PropResources { get; private set; } = new List<LocalPropertyItem>();
        public List<RolesArea> RolesAreas { get; private set; } = new List<RolesArea>();
        /// <summary>
        /// Starts at 2 for a new instance, but FromXML always overwrites it from the required
        /// quotaMaxReposCDU attribute, so the default only lasts for objects built in code.
        /// </summary>
        public int QuotaMaxReposCDU { get; set; } = 2;

        /// <summary>
        /// Null until assigned. ToXML then omits the id attribute, and FromXML reads a missing id
        /// back as null.
        /// </summary>
        public int? Id { get; set; }
        public PublicLevel PublicLevel { get; set; }
        public int QuotaMaxTotalCDU { get; set; }
        public BehaviorFlags BehaviorFlags { get; set; }
        public int? RecVersion { get; set; }

        public Company()
        {
        }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // Casting a missing attribute to int? gives null, while the plain int casts
                // further down throw. So id and recVersion are optional, and both quota attributes
                // are required.
                this.Id = (int?)element.Attribute("id");
                // Enum names are matched case-insensitively. A missing attribute throws on .Value,
                // and the catch below wraps that error.
                this.PublicLevel = (PublicLevel)Enum.Parse(typeof(PublicLevel), element.Attribute("publicLevel").Value, true);
                // A missing defaultLang falls back to the "ru" default.
                this.DefaultLang = (String)element.Attribute("defaultLang") ?? "ru";

                // The lists are replaced, so parsing into an instance that already holds data
                // keeps no old entries.
                this.NameResources.Clear();
                this.PropResources.Clear();
                this.RolesAreas.Clear();
                // Element returns null for a missing nameResources node, so the Elements call then
                // throws. The same holds for propResources and rolesAreas, and all such errors end
                // up as the ArgumentException below.
                foreach (XElement item in element.Element("nameResources").Elements("item"))
                {
                    LocalStringItem nameResource = new LocalStringItem();
                    nameResource.FromXML(item);
                    this.NameResources.Add(nameResource);
                }

                foreach (XElement item in element.Element("propResources").Elements("item"))
                {
                    LocalPropertyItem propResource = new LocalPropertyItem();
                    propResource.FromXML(item);
                    this.PropResources.Add(propResource);
                }

                // Role areas are read from rolesArea children, not item, matching what ToXML
                // writes.
                foreach (XElement item in element.Element("rolesAreas").Elements("rolesArea"))
                {
                    RolesArea rolesArea = new RolesArea();
                    rolesArea.FromXML(item);
                    this.RolesAreas.Add(rolesArea);
                }

                this.QuotaMaxReposCDU = (int)element.Attribute("quotaMaxReposCDU");
                this.QuotaMaxTotalCDU = (int)element.Attribute("quotaMaxTotalCDU");
                this.BehaviorFlags = (BehaviorFlags)Enum.Parse(typeof(BehaviorFlags), element.Attribute("behaviorFlags").Value, true);
                this.RecVersion = (int?)element.Attribute("recVersion");
            }
            catch (Exception ex)
            {
                // Every failure, whatever its type, becomes an ArgumentException with the original
                // as inner exception. The null check above stays an ArgumentNullException.
                throw new ArgumentException("Company FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");

            // The three child containers are built completely before anything is added to the
            // target element.
            XElement nameResourcesNode = new XElement("nameResources");
            foreach(LocalStringItem item in this.NameResources)
            {
                XElement resourceNode = new XElement("item");
                item.ToXML(resourceNode);
                nameResourcesNode.Add(resourceNode);
            }
            XElement propResourcesNode = new XElement("propResources");
            foreach (LocalPropertyItem item in this.PropResources)
            {
                XElement resourceNode = new XElement("item");
                item.ToXML(resourceNode);
                propResourcesNode.Add(resourceNode);
            }
            XElement rolesAreasNode = new XElement("rolesAreas");
            foreach (RolesArea rolesArea in this.RolesAreas)
            {
                XElement rolesAreaNode = new XElement("rolesArea");
                rolesArea.ToXML(rolesAreaNode);
                rolesAreasNode.Add(rolesAreaNode);
            }

            // XElement keeps attributes apart from child nodes, so mixing attribute and element
            // Adds does not interleave them. The fixed child order is nameResources,
            // propResources, rolesAreas.
            if (Id.HasValue)
                element.Add(new XAttribute("id", Id));
            // Enum values are written in their string form, which FromXML turns back into values
            // with Enum.Parse. Adding an attribute name the element already carries throws, so
            // pass an element without these attributes.
            element.Add(new XAttribute("publicLevel", this.PublicLevel));
            element.Add(new XAttribute("defaultLang", this.DefaultLang));
            element.Add(nameResourcesNode);
            element.Add(propResourcesNode);
            element.Add(rolesAreasNode);
            element.Add(new XAttribute("quotaMaxReposCDU", this.QuotaMaxReposCDU));
            element.Add(new XAttribute("quotaMaxTotalCDU", this.QuotaMaxTotalCDU));
            element.Add(new XAttribute("behaviorFlags", this.BehaviorFlags));
            if (this.RecVersion != null)
                element.Add(new XAttribute("recVersion", this.RecVersion));
        }

        public override bool Equals(object obj)
        {
            Company comp = obj as Company;
            if (comp == null)
                return false;

            // Nullable Equals treats two nulls as equal, so two companies that both lack an Id can
            // still match.
            if (!this.Id.Equals(comp.Id))
                return false;
            if (!this.PublicLevel.Equals(comp.PublicLevel))
                return false;
            // Throws NullReferenceException when DefaultLang has been set to null on this side.
            if (!this.DefaultLang.Equals(comp.DefaultLang))
                return false;
            // All(Contains) checks that each item here is found in the other list, and the count
            // check pairs that with equal size. Item order is not compared.
            if (!this.NameResources.All(comp.NameResources.Contains) || this.NameResources.Count != comp.NameResources.Count)
                return false;
            if(!this.PropResources.All(comp.PropResources.Contains) || this.PropResources.Count != comp.PropResources.Count)
                return false;
            if (!this.RolesAreas.All(comp.RolesAreas.Contains) || this.RolesAreas.Count != comp.RolesAreas.Count)
                return false;
            if (this.QuotaMaxReposCDU != comp.QuotaMaxReposCDU)
                return false;
            if (this.QuotaMaxTotalCDU != comp.QuotaMaxTotalCDU)
                return false;
            if (!this.BehaviorFlags.Equals(comp.BehaviorFlags))
                return false;
            if (!this.RecVersion.Equals(comp.RecVersion))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
