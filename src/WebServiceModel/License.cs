/*
 * Carries a license's id and record version as two optional attributes. FromXML and ToXML read and
 * write them symmetrically, so a null field stays null across a round trip.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// The part of an Identity that makes it a license identity.
    /// </summary>
    public class License
    {
        public License()
        {
        }

        public int? Id { get; set; }
        public int? RecVersion { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // Both casts are nullable, so an element with neither attribute parses to two
                // nulls. Only a non-integer value throws.
                this.Id = (int?)element.Attribute("id");
                this.RecVersion = (int?)element.Attribute("recVersion");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("License FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            // A null field writes no attribute at all, rather than an empty one that the nullable
            // cast could not parse back.
            if (this.Id.HasValue)
                element.Add(new XAttribute("id", this.Id));
            if (this.RecVersion.HasValue)
                element.Add(new XAttribute("recVersion", this.RecVersion));
        }

        public override bool Equals(object obj)
        {
            License lic = obj as License;
            if (lic == null)
                return false;

            // Two licenses are equal only when both fields match, with null matching null. For
            // example, Id 9 and RecVersion null differs from Id 9 and RecVersion 1.
            return this.Id.Equals(lic.Id) && this.RecVersion.Equals(lic.RecVersion);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
