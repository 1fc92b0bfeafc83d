/*
 * Holds identity parameters and three lists of repository roles, and converts them to and from an
 * XElement. FromXML reads one identityParams child and three list nodes, turning each item child
 * into a new RepositoryRoles. ToXML writes the same node names in the same order, so its output
 * has the shape FromXML expects. Equals compares the identity parameters, then each list by count
 * and by Contains, so item order is ignored. Every property starts non-null, so callers can add to
 * the lists right after construction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class AvailableResources
    {
        /// <summary>
        /// Created with the instance and filled in place by FromXML, which calls
        /// IdentityParams.FromXML on this object instead of replacing it.
        /// </summary>
        public IdentityParams IdentityParams { get; set; } = new IdentityParams();
        public List<RepositoryRoles> CDURepositoryRoles { get; set; } = new List<RepositoryRoles>();
        public List<RepositoryRoles> FBCodedTemplateRepositoryRoles { get; set; } = new List<RepositoryRoles>();
        public List<RepositoryRoles> LNTemplateRepositoryRoles { get; set; } = new List<RepositoryRoles>();

        public AvailableResources()
        {
        }

        /// <summary>
        /// Replaces the role lists, so calling it twice on one instance keeps no old entries. All four
        /// child nodes must be present, though a node may have no items.
        /// </summary>
        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");

            try
            {
                XElement identityParamsNode = element.Element("identityParams");
                if (identityParamsNode == null)
                    throw new WebServiceModelException("xml node 'identityParams' not found");
                IdentityParams.FromXML(identityParamsNode);
                // IdentityParams is already filled and the lists are cleared here, before the list
                // nodes are checked, so a missing node further down throws with the object already
                // partly overwritten.
                CDURepositoryRoles.Clear();
                FBCodedTemplateRepositoryRoles.Clear();
                LNTemplateRepositoryRoles.Clear();

                XElement cduRepositoryRolesNode = element.Element("cduRepositoryRoles");
                if (cduRepositoryRolesNode == null)
                    throw new WebServiceModelException("xml node 'cduRepositoryRoles' not found");
                // Only children named item are read; any other children of the node are ignored.
                foreach (XElement item in cduRepositoryRolesNode.Elements("item"))
                {
                    RepositoryRoles roles = new RepositoryRoles();
                    roles.FromXML(item);
                    CDURepositoryRoles.Add(roles);
                }

                XElement fbCodedTemplateRepositoryRolesNode = element.Element("fbCodedTemplateRepositoryRoles");
                if (fbCodedTemplateRepositoryRolesNode == null)
                    throw new WebServiceModelException("xml node 'fbCodedTemplateRepositoryRoles' not found");
                foreach (XElement item in fbCodedTemplateRepositoryRolesNode.Elements("item"))
                {
                    RepositoryRoles roles = new RepositoryRoles();
                    roles.FromXML(item);
                    FBCodedTemplateRepositoryRoles.Add(roles);
                }

                XElement lnTemplateRepositoryRolesNode = element.Element("lnTemplateRepositoryRoles");
                if (lnTemplateRepositoryRolesNode == null)
                    throw new WebServiceModelException("xml node 'lnTemplateRepositoryRoles' not found");
                foreach (XElement item in lnTemplateRepositoryRolesNode.Elements("item"))
                {
                    RepositoryRoles roles = new RepositoryRoles();
                    roles.FromXML(item);
                    LNTemplateRepositoryRoles.Add(roles);
                }
            }
            catch (WebServiceModelException)
            {
                // The missing-node errors raised above pass through unchanged, keeping their own
                // message, instead of being wrapped again by the general handler below.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure inside the parse, such as a child FromXML throwing, is wrapped
                // with the same message and the original as inner exception. The null check above
                // is outside the try, so it stays an ArgumentNullException.
                throw new WebServiceModelException(ex.Message, ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");

            // Appends to the given element and never clears it, so calling this twice on one
            // element yields duplicate child nodes.
            XElement identityParamsNode = new XElement("identityParams");
            // Each container node is attached to the parent before it is filled; the order of
            // these blocks is the child order of the written XML.
            element.Add(identityParamsNode);
            IdentityParams.ToXML(identityParamsNode);

            XElement cduRepositoryRolesNode = new XElement("cduRepositoryRoles");
            element.Add(cduRepositoryRolesNode);
            foreach (RepositoryRoles roles in CDURepositoryRoles)
            {
                XElement item = new XElement("item");
                roles.ToXML(item);
                cduRepositoryRolesNode.Add(item);
            }

            XElement fbCodedTemplateRepositoryRolesNode = new XElement("fbCodedTemplateRepositoryRoles");
            element.Add(fbCodedTemplateRepositoryRolesNode);
            foreach (RepositoryRoles roles in FBCodedTemplateRepositoryRoles)
            {
                XElement item = new XElement("item");
                roles.ToXML(item);
                fbCodedTemplateRepositoryRolesNode.Add(item);
            }

            XElement lnTemplateRepositoryRolesNode = new XElement("lnTemplateRepositoryRoles");
            element.Add(lnTemplateRepositoryRolesNode);
            foreach (RepositoryRoles roles in LNTemplateRepositoryRoles)
            {
                XElement item = new XElement("item");
                roles.ToXML(item);
                lnTemplateRepositoryRolesNode.Add(item);
            }
        }

        public override bool Equals(object obj)
        {
            AvailableResources ar = obj as AvailableResources;
            if (ar == null)
                return false;

            // Counts are checked first. The membership loops below can then only turn a true
            // result into false, and each loop is skipped once result is false.
            bool result =
                this.IdentityParams.Equals(ar.IdentityParams) &&
                this.CDURepositoryRoles.Count == ar.CDURepositoryRoles.Count &&
                this.FBCodedTemplateRepositoryRoles.Count == ar.FBCodedTemplateRepositoryRoles.Count &&
                this.LNTemplateRepositoryRoles.Count == ar.LNTemplateRepositoryRoles.Count;

            if (result)
            {
                foreach(RepositoryRoles roles in CDURepositoryRoles)
                {
                    // Contains uses RepositoryRoles.Equals, so matching follows that class's own
                    // equality, and position in the list does not matter.
                    result = ar.CDURepositoryRoles.Contains(roles);
                    if (!result)
                        break;
                }
            }

            if (result)
            {
                foreach (RepositoryRoles roles in FBCodedTemplateRepositoryRoles)
                {
                    result = ar.FBCodedTemplateRepositoryRoles.Contains(roles);
                    if (!result)
                        break;
                }
            }
            
            if (result)
            {
                foreach (RepositoryRoles roles in LNTemplateRepositoryRoles)
                {
                    result = ar.LNTemplateRepositoryRoles.Contains(roles);
                    if (!result)
                        break;
                }
            }

            return result;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
