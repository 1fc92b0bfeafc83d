/*
 * Reads and writes a role area's integer id and optional name as attributes. id is required on
 * reading. name is written only when set, so a null name reads back as null.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// A named area of roles within a company.
    /// </summary>
    public class RolesArea
    {
        public RolesArea()
        {
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // A missing or non-integer id throws here and surfaces as the ArgumentException
                // below. A missing name does not.
                this.Id = (int)element.Attribute("id");
                this.Name = (string)element.Attribute("name");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("RolesArea FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            // id is always written, even when zero, because FromXML cannot read an element without
            // it.
            element.Add(new XAttribute("id", this.Id));
            if (this.Name != null)
                element.Add(new XAttribute("name", this.Name));
        }

        public override bool Equals(object obj)
        {
            RolesArea ra = obj as RolesArea;
            if (ra == null)
                return false;

            // The name comparison is ordinal and case-sensitive, with null equal to null.
            return this.Id == ra.Id && this.Name == ra.Name;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
