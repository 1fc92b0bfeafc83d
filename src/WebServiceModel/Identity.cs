/*
 * Represents an identity that belongs to a company, with a role dictionary keyed by integer,
 * flags, an optional guard key id and a record version. Its kind is derived from which of
 * Employee, Account and License are set. FromXML reads the attributes, rebuilds Roles from
 * roles/item children using each item's key attribute, and fills each nested object only when its
 * child node exists. ToXML writes the same names plus a computed identityKind attribute, which
 * FromXML does not read back. Equals compares all fields, and compares nested objects with their
 * own Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class Identity
    {
        /// <summary>
        /// Keys come from each item's key attribute. A key repeated in the XML makes Dictionary.Add
        /// throw, and FromXML wraps that error.
        /// </summary>
        public Dictionary<int, IdentityRoles> Roles { get; private set; } = new Dictionary<int, IdentityRoles>();

        public int? Id { get; set; }
        public int CompanyId { get; set; }
        /// <summary>
        /// Derived, not stored. Employee and Account set with License null gives Employee. Only
        /// License set gives License. Any other mix, such as all three null or Employee without
        /// Account, gives Unknown.
        /// </summary>
        public IdentityKind IdentityKind
        {
            get
            {
                if (Employee != null && Account != null && License == null)
                    return IdentityKind.Employee;
                if (Employee == null && Account == null && License != null)
                    return IdentityKind.License;
                return IdentityKind.Unknown;
            }
        }

        public BehaviorFlags BehaviorFlags { get; set; }
        public Employee Employee { get; set; }
        public Account Account { get; set; }
        public License License { get; set; }

        /// <summary>
        /// Null means no guard key; ToXML then omits the guardKeyId attribute.
        /// </summary>
        public uint? GuardKeyId { get; set; }
        public int? RecVersion { get; set; }

        public Identity()
        {
        }

        public void FromXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            try
            {
                this.Id = (int?)element.Attribute("id");
                // companyId is required; the int cast throws when the attribute is absent.
                this.CompanyId = (int)element.Attribute("companyId");
                this.BehaviorFlags = (BehaviorFlags)Enum.Parse(typeof(BehaviorFlags), element.Attribute("behaviorFlags").Value, true);

                // Roles is rebuilt from scratch on every parse, unlike the nested objects below.
                this.Roles.Clear();
                foreach (XElement item in element.Element("roles").Elements("item"))
                {
                    IdentityRoles roles = new IdentityRoles();
                    roles.FromXML(item);
                    this.Roles.Add((int)item.Attribute("key"), roles);
                }

                // An existing Employee, Account or License is reused and refilled. A missing child
                // node leaves the property as it was, so parsing into a reused instance can keep a
                // nested object that the XML does not contain.
                if (element.Element("employee") != null)
                {
                    if (Employee == null)
                        Employee = new Employee();
                    Employee.FromXML(element.Element("employee"));
                }

                if (element.Element("account") != null)
                {
                    if (Account == null)
                        Account = new Account();
                    Account.FromXML(element.Element("account"));
                }

                if (element.Element("license") != null)
                {
                    if (License == null)
                        License = new License();
                    License.FromXML(element.Element("license"));
                }

                // The uint? cast gives null when the attribute is missing, matching ToXML, which
                // writes guardKeyId only when it has a value.
                this.GuardKeyId = (uint?)element.Attribute("guardKeyId");
                this.RecVersion = (int?)element.Attribute("recVersion");
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Identity FromXML parse error", ex);
            }
        }

        public void ToXML(XElement element)
        {
            if (element == null) throw new ArgumentNullException("element");

            XElement rolesNode = new XElement("roles");
            foreach(var kvp in this.Roles)
            {
                XElement roleNode = new XElement("item");
                roleNode.Add(new XAttribute("key", kvp.Key));
                kvp.Value.ToXML(roleNode);
                rolesNode.Add(roleNode);
            }

            if (Id.HasValue)
                element.Add(new XAttribute("id", Id));
            element.Add(new XAttribute("companyId", this.CompanyId));
            // Only written. FromXML ignores this attribute because the kind follows from which
            // nested objects are present.
            element.Add(new XAttribute("identityKind", this.IdentityKind));
            element.Add(new XAttribute("behaviorFlags", this.BehaviorFlags));
            element.Add(rolesNode);

            if (this.Employee != null)
            {
                XElement empNode = new XElement("employee");
                this.Employee.ToXML(empNode);
                element.Add(empNode);
            }

            if (this.Account != null)
            {
                XElement accNode = new XElement("account");
                this.Account.ToXML(accNode);
                element.Add(accNode);
            }

            if (this.License != null)
            {
                XElement licNode = new XElement("license");
                this.License.ToXML(licNode);
                element.Add(licNode);
            }

            if (this.GuardKeyId.HasValue)
                element.Add(new XAttribute("guardKeyId", GuardKeyId));
            if (RecVersion != null)
                element.Add(new XAttribute("recVersion", this.RecVersion));
        }

        public override bool Equals(object obj)
        {
            Identity idc = obj as Identity;
            if (idc == null)
                return false;

            if (!this.Id.Equals(idc.Id))
                return false;
            if (!this.CompanyId.Equals(idc.CompanyId))
                return false;
            if (!this.BehaviorFlags.Equals(idc.BehaviorFlags))
                return false;
            if (Roles.Count != idc.Roles.Count)
                return false;
            // With equal counts, Except leaves nothing only if every key/value pair here also
            // occurs in the other dictionary. Pairs compare by key and by the IdentityRoles value.
            if (Roles.Except(idc.Roles).Any())
                return false;

            // Two nulls match, and one null with one set object does not. Two set objects are
            // compared with their own Equals.
            if (!((this.Employee == null && idc.Employee == null) || (this.Employee != null && idc.Employee != null && this.Employee.Equals(idc.Employee))))
                return false;
            if (!((this.Account == null && idc.Account == null) || (this.Account != null && idc.Account != null && this.Account.Equals(idc.Account))))
                return false;
            if (!((this.License == null && idc.License == null) || (this.License != null && idc.License != null && this.License.Equals(idc.License))))
                return false;
            if (!this.GuardKeyId.Equals(idc.GuardKeyId))
                return false;
            if (!RecVersion.Equals(idc.RecVersion))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
