/*
 * Plain data holder for a key id, two name strings, a sign string, an optional license id and
 * several boolean flags, with no logic.
 */
using System;

namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class GuardKeyUtilKeyDBInfo
    {
        public UInt32 Id { get; set; }
        public bool Exists { get; set; }
        public string Sign { get; set; }
        public int? LicenseId { get; set; }
        public bool Owned { get; set; }
        public string LicenseOwner { get; set; }
        public bool Gived { get; set; }
        public string EmployeeName { get; set; }
    }
}
