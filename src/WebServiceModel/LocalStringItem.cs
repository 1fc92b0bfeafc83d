/*
 * Holds one localized text as optional lang and value attributes. Both sides tolerate absence: an
 * item with neither field writes no attributes and reads back with both fields null.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// One localized string: Value in the language Lang.
    /// </summary>
    public class LocalStringItem
    {
        public LocalStringItem()
        {
        }

        public string Lang { get; set; }
        public string Value { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // The string casts never throw, since a missing attribute just gives null. In
                // practice the catch guards only against unexpected failures.
                this.Lang = (string)element.Attribute("lang");
                this.Value = (string)element.Attribute("value");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("LocalStringItem FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            // Null fields are skipped rather than written empty, so null and "" stay
            // distinguishable after a round trip.
            if (this.Lang != null)
                element.Add(new XAttribute("lang", this.Lang));
            if (this.Value != null)
                element.Add(new XAttribute("value", this.Value));
        }

        public override bool Equals(object obj)
        {
            LocalStringItem item = obj as LocalStringItem;
            if (item == null)
                return false;

            // The comparison is ordinal and case-sensitive on both fields, with null equal only to
            // null.
            return this.Lang == item.Lang && this.Value == item.Value;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
