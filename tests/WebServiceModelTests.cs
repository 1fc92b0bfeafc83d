/*
 * Tests the web-service records by writing each one into a fresh record element and reading it
 * back into a new instance. Each round trip compares both the objects and the regenerated XML.
 * Further checks cover nested lists and dictionaries, reparsing into a used instance, the ru
 * fallback for a missing defaultLang, required attributes, nullable and uint-ranged ids, and the
 * exception each failure raises.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Radius.SiriusCAD.Cloud.Common.WebServiceModel;
using Xunit;

namespace Radius.SiriusCAD.Cloud.Common.Tests
{
    public class WebServiceModelTests
    {
        /// <summary>
        /// ToXML into a new element, FromXML into a new instance: the copy is Equals and writes the same XML.
        /// </summary>
        static T RoundTrip<T>(T record) where T : new()
        {
            var element = ToXML(record);
            // The records are reached through dynamic because the only constraint is new(). A type
            // without FromXML or ToXML fails at run time with a binder error, not at compile time.
            var copy = new T();
            ((dynamic)copy).FromXML(element);
            // This relies on each record's own Equals override. The DeepEquals check below also
            // catches attributes that Equals ignores or that are written in a different order.
            Assert.Equal(record, copy);
            var again = ToXML(copy);
            Assert.True(XNode.DeepEquals(element, again), element + " != " + again);
            return copy;
        }

        static XElement ToXML(object record)
        {
            // The element name is arbitrary, since the records write only attributes and children
            // into whatever element they are given.
            var element = new XElement("record");
            ((dynamic)record).ToXML(element);
            return element;
        }

        [Fact]
        public void CompanyRoundTrips()
        {
            // The casts produce values that PublicLevel and BehaviorFlags do not name, so the
            // round trip must carry raw values.
            var company = new Company { Id = 7, PublicLevel = (PublicLevel)1, DefaultLang = "en", QuotaMaxReposCDU = 3, QuotaMaxTotalCDU = 40, BehaviorFlags = (BehaviorFlags)1, RecVersion = 2 };
            company.NameResources.Add(new LocalStringItem { Lang = "en", Value = "Acme" });
            company.NameResources.Add(new LocalStringItem { Lang = "ru", Value = "Акме" });
            company.PropResources.Add(new LocalPropertyItem { Key = (int)Company.PropertyKey.PHONE, Lang = "en", Value = "+1 555" });
            company.PropResources.Add(new LocalPropertyItem { Key = (int)Company.PropertyKey.LEGAL_ADDR, Lang = "ru", Value = "Москва" });
            company.RolesAreas.Add(new RolesArea { Id = 1, Name = "Design" });

            var copy = RoundTrip(company);
            // Changing one key deep in PropResources must break equality, which shows that Company
            // compares list contents item by item.
            copy.PropResources[1].Key = (int)Company.PropertyKey.ACTUAL_ADDR;
            Assert.NotEqual(company, copy);

            // Reparsing replaces the lists, and a missing defaultLang falls back to "ru".
            var element = ToXML(company);
            element.Attribute("defaultLang").Remove();
            copy.FromXML(element);
            // The original is set to the ru fallback so that it matches what FromXML gave the
            // copy.
            company.DefaultLang = "ru";
            Assert.True(copy.Equals(company));
        }

        [Theory]
        [InlineData("publicLevel")]
        [InlineData("quotaMaxReposCDU")]
        public void CompanyWithoutRequiredAttributeThrows(string attribute)
        {
            // A default Company must still write both attributes, or the Remove call below would
            // throw NullReferenceException before the parse is ever tested.
            var element = ToXML(new Company());
            element.Attribute(attribute).Remove();
            var exc = Assert.Throws<ArgumentException>(() => new Company().FromXML(element));
            // A missing attribute is reported only by the generic message, not by naming the
            // attribute.
            Assert.Equal("Company FromXML parse error", exc.Message);
        }

        [Fact]
        public void EmployeeRoundTrips()
        {
            var employee = new Employee { Id = 3, DefaultLang = "en", RecVersion = 1 };
            employee.NickNameResources.Add(new LocalStringItem { Lang = "en", Value = "Ivan" });
            employee.NickNameResources.Add(new LocalStringItem { Lang = "ru", Value = "Иван" });
            employee.PropResources.Add(new LocalPropertyItem { Key = (int)Employee.PropertyKey.SURNAME, Lang = "en", Value = "Petrov" });
            employee.PropResources.Add(new LocalPropertyItem { Key = (int)Employee.PropertyKey.SURNAME, Lang = "ru", Value = "Петров" });

            var copy = RoundTrip(employee);
            // Changing one nickname's language must break equality, so Employee compares its
            // resource lists.
            copy.NickNameResources[1].Lang = "uk";
            Assert.NotEqual(employee, copy);

            var element = ToXML(employee);
            element.Attribute("defaultLang").Remove();
            copy.FromXML(element);
            employee.DefaultLang = "ru";
            Assert.True(copy.Equals(employee));
        }

        [Fact]
        public void AccountRoundTripsWithoutPassword()
        {
            var account = new Account { Id = 5, Login = "ivan", Password = "secret", RecVersion = 4 };
            // ToXML never writes the password.
            Assert.DoesNotContain("secret", ToXML(account).ToString());
            // The equality check inside RoundTrip passes while Password differs, which shows that
            // Account equality leaves Password out.
            Assert.Null(RoundTrip(account).Password);
        }

        [Fact]
        public void IdentityRoundTripsAsEmployeeOrLicense()
        {
            // A GuardKeyId of 4000000000 is above int.MaxValue, so the field has to hold a wider
            // type and write it unchanged.
            var employee = new Identity { Id = 1, CompanyId = 7, Employee = new Employee { Id = 3 }, Account = new Account { Id = 5, Login = "ivan" }, GuardKeyId = 4000000000, RecVersion = 2 };
            // Roles are keyed by number, and each key becomes an item in the roles element.
            employee.Roles.Add(1, new IdentityRoles { Roles = 3 });
            employee.Roles.Add(2, new IdentityRoles { Roles = 4 });
            // The kind is derived from which part is set: an Employee makes it Employee, and a
            // License makes it License.
            Assert.Equal(IdentityKind.Employee, employee.IdentityKind);
            var copy = RoundTrip(employee);
            copy.Roles[2].Roles = 5;
            Assert.NotEqual(employee, copy);
            // Reparsing into the altered copy restores the role mask, so FromXML replaces the
            // existing entries instead of keeping them.
            copy.FromXML(ToXML(employee));
            Assert.Equal(employee, copy);

            var license = new Identity { Id = 2, CompanyId = 7, License = new License { Id = 9, RecVersion = 1 } };
            Assert.Equal(IdentityKind.License, RoundTrip(license).IdentityKind);
            // The kind is written by name, not by number.
            Assert.Equal("License", (string)ToXML(license).Attribute("identityKind"));

            var element = ToXML(employee);
            // Copying a roles item repeats its key, and FromXML rejects the duplicate with
            // ArgumentException.
            element.Element("roles").Add(new XElement(element.Element("roles").Elements("item").First()));
            Assert.Throws<ArgumentException>(() => new Identity().FromXML(element));
        }

        [Fact]
        public void GuardKeyRoundTripsWithinUintRange()
        {
            // uint.MaxValue must survive, and IdentityId is optional when unset.
            RoundTrip(new GuardKey { Id = uint.MaxValue, IdentityId = 1, RecVersion = 3 });
            Assert.Null(RoundTrip(new GuardKey { Id = 12 }).IdentityId);

            // 4294967296 is uint.MaxValue plus one, so the id overflows, and the failure comes
            // wrapped in the generic GuardKey message.
            var exc = Assert.Throws<ArgumentException>(() => new GuardKey().FromXML(new XElement("record", new XAttribute("id", "4294967296"))));
            Assert.Equal("GuardKey FromXML parse error", exc.Message);
        }

        [Fact]
        public void GuardKeyVerifyResultRoundTrips()
        {
            RoundTrip(new GuardKeyVerifyResult { CorrespondsToParams = true, LicIdentityId = 8 });
            Assert.Null(RoundTrip(new GuardKeyVerifyResult()).LicIdentityId);

            // An empty licIdentityId does not count as absent. The empty string cannot be parsed
            // as a number, so FromXML throws.
            var element = new XElement("record", new XAttribute("correspondsToParams", "false"), new XAttribute("licIdentityId", ""));
            Assert.Throws<ArgumentException>(() => new GuardKeyVerifyResult().FromXML(element));
        }

        [Fact]
        public void AvailableResourcesRoundTrip()
        {
            var resources = new AvailableResources { IdentityParams = new IdentityParams { IdentityId = 1, CompanyId = 7 } };
            resources.CDURepositoryRoles.Add(new RepositoryRoles { RepositoryId = Guid.NewGuid(), Roles = 1 });
            resources.FBCodedTemplateRepositoryRoles.Add(new RepositoryRoles { RepositoryId = Guid.NewGuid(), Roles = 2 });
            resources.LNTemplateRepositoryRoles.Add(new RepositoryRoles { RepositoryId = Guid.NewGuid(), Roles = 3 });
            var copy = RoundTrip(resources);
            copy.LNTemplateRepositoryRoles[0].RepositoryId = Guid.NewGuid();
            Assert.NotEqual(resources, copy);
            // Reparsing the original into the altered copy makes them equal again, so the role
            // lists are replaced, not appended to.
            copy.FromXML(ToXML(resources));
            Assert.Equal(resources, copy);

            foreach (var node in new[] { "identityParams", "cduRepositoryRoles", "fbCodedTemplateRepositoryRoles", "lnTemplateRepositoryRoles" })
            {
                var element = ToXML(resources);
                element.Element(node).Remove();
                // Each of the four child elements is required. A missing one raises
                // WebServiceModelException rather than ArgumentException, and the message quotes
                // the missing name.
                var exc = Assert.Throws<WebServiceModelException>(() => new AvailableResources().FromXML(element));
                Assert.Contains("'" + node + "'", exc.Message);
            }
        }
    }
}
