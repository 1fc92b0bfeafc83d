/*
 * Holds a key id that is always set, plus an optional identity id and record version, and converts
 * them to and from XML attributes. Reading requires id. identityId and recVersion are written only
 * when non-null, and read back as null when absent. Equals compares all three values.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class GuardKey
    {
        public GuardKey()
        {
        }

        public uint Id { get; set; }
        public int? IdentityId { get; set; }
        public int? RecVersion { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // Casting a missing attribute to UInt32 throws, as does a negative or non-numeric
                // value; the catch wraps it as an ArgumentException.
                this.Id = (UInt32)element.Attribute("id");
                this.IdentityId = (int?)element.Attribute("identityId");
                this.RecVersion = (int?)element.Attribute("recVersion");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("GuardKey FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            element.Add(new XAttribute("id", this.Id));
            if (IdentityId != null)
                element.Add(new XAttribute("identityId", this.IdentityId));
            if (RecVersion != null)
                element.Add(new XAttribute("recVersion", this.RecVersion));
        }

        public override bool Equals(object obj)
        {
            GuardKey gk = obj as GuardKey;
            if (gk == null)
                return false;

            if (this.Id != gk.Id)
                return false;
            if (!this.IdentityId.Equals(gk.IdentityId))
                return false;
            if (!this.RecVersion.Equals(gk.RecVersion))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
