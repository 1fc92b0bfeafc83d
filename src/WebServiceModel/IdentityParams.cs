/*
 * Moves an identity id and company id to and from attributes of an element the caller supplies.
 * FromXML overwrites this instance's fields, and ToXML appends attributes to the given element. A
 * record written to a fresh element and read back compares Equals to the original.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// The identity, and its company, that a set of available resources belongs to.
    /// </summary>
    public class IdentityParams
    {
        public IdentityParams()
        {
        }

        public int? IdentityId { get; set; }
        public int CompanyId { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // The nullable cast yields null when identityId is absent, so only a malformed
                // value fails here.
                this.IdentityId = (int?)element.Attribute("identityId");
                // companyId is required: the non-nullable cast throws when the attribute is
                // missing or not an integer.
                this.CompanyId = (int)element.Attribute("companyId");
            }
            catch (Exception ex)
            {
                // Any failure, missing or malformed, reaches the caller as this one
                // ArgumentException, with the original exception as its inner one.
                throw new ArgumentException("IdentityParams FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            // Leaving the attribute out for a null id lets FromXML read it back as null rather
            // than fail.
            if (this.IdentityId.HasValue)
                element.Add(new XAttribute("identityId", this.IdentityId));
            element.Add(new XAttribute("companyId", this.CompanyId));
        }

        public override bool Equals(object obj)
        {
            IdentityParams ip = obj as IdentityParams;
            if (ip == null)
                return false;

            // Nullable Equals counts two missing ids as equal, so identities without an id compare
            // by CompanyId alone.
            return this.IdentityId.Equals(ip.IdentityId) && this.CompanyId == ip.CompanyId;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
