/*
 * Plain data holder for a key id with login and password.
 */
namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class GuardKeyParams
    {
        public uint Id { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
