/*
 * Plain data holder: two name strings and a boolean flag, no logic.
 */
namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class GuardKeyUtilInfo
    {
        public string EmployeeName { get; set; }
        public string CompanyName { get; set; }
        public bool CanBurnKey { get; set; }
    }
}
