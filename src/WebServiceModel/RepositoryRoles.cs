/*
 * Pairs one repository's Guid with an int role mask, both as required attributes. FromXML fails as
 * a whole if either attribute is missing or malformed. ToXML always writes both attributes, so any
 * instance round trips.
 */
using System;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// The roles held in one repository, as an int mask; RepositoryId is the repository's RepositoryInfo.Id.
    /// </summary>
    public class RepositoryRoles
    {
        public RepositoryRoles()
        {
        }

        public Guid RepositoryId { get; set; }
        public int Roles { get; set; }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                // The Guid cast throws on an absent attribute or on text that is not a GUID.
                // Either failure is rewrapped below as ArgumentException.
                this.RepositoryId = (Guid)element.Attribute("repositoryId");
                this.Roles = (int)element.Attribute("roles");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("RepositoryRoles FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            // The Guid is written in the textual form the Guid cast reads back, so RepositoryId
            // survives the round trip unchanged, Guid.Empty included.
            element.Add(new XAttribute("repositoryId", this.RepositoryId));
            element.Add(new XAttribute("roles", this.Roles));
        }

        public override bool Equals(object obj)
        {
            RepositoryRoles rr = obj as RepositoryRoles;
            if (rr == null)
                return false;

            // Both the repository and the mask must match. The same mask on a different repository
            // counts as a different entry.
            return this.RepositoryId == rr.RepositoryId && this.Roles == rr.Roles;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
