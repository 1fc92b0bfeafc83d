/*
 * Holds one localized property as key, language and value attributes. FromXML requires only the
 * key. ToXML writes lang and value only when set, so an unset field reads back as null and the
 * copy still compares equal.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// One localized property: Key is the value of Company.PropertyKey or Employee.PropertyKey.
    /// </summary>
    public class LocalPropertyItem
    {
        public LocalPropertyItem()
        {
        }

        public int Key { get; set; }
        public string Lang { get; set; }
        public string Value { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // key is the one required attribute: if it is missing or not an integer, the
                // ArgumentException below is thrown.
                this.Key = (int)element.Attribute("key");
                // The string casts return null for an absent attribute, so lang and value never
                // make parsing fail.
                this.Lang = (string)element.Attribute("lang");
                this.Value = (string)element.Attribute("value");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("LocalPropertyItem FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            element.Add(new XAttribute("key", this.Key));
            // Omitting null strings keeps the round trip exact. Writing an empty attribute would
            // read back as "" and break Equals.
            if (this.Lang != null)
                element.Add(new XAttribute("lang", this.Lang));
            if (this.Value != null)
                element.Add(new XAttribute("value", this.Value));
        }

        public override bool Equals(object obj)
        {
            LocalPropertyItem item = obj as LocalPropertyItem;
            if (item == null)
                return false;

            // String == compares ordinally and treats two nulls as equal, so "en" and "EN" are
            // different items.
            return this.Key == item.Key && this.Lang == item.Lang && this.Value == item.Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
