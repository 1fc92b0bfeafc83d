/*
 * Reads and writes a single int role mask as the roles attribute of an element. The element is
 * shared with other data, such as an item's key.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// The roles an identity holds, as an int mask. The item's "key" attribute belongs to Identity.
    /// </summary>
    public class IdentityRoles
    {
        public IdentityRoles()
        {
        }

        public int Roles { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // roles is required: a missing attribute or a non-integer value throws and is
                // rewrapped below.
                this.Roles = (int)element.Attribute("roles");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("IdentityRoles FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            // XElement.Add throws if the element already has a roles attribute, so each call needs
            // an element without one.
            element.Add(new XAttribute("roles", this.Roles));
        }

        public override bool Equals(object obj)
        {
            IdentityRoles ir = obj as IdentityRoles;
            if (ir == null)
                return false;

            return this.Roles == ir.Roles;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
