/*
 * Plain container of unsigned settings, a byte array, and login and password strings, with no
 * parsing, serialization or equality logic; every property starts at its type default.
 */
namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    public class GuardKeyBurnData
    {
        public uint PrivateWR { get; set; }
        public uint PrivateMST { get; set; }
        public byte[] Mask { get; set; }
        public uint RdProtect { get; set; }
        public uint WrProtect { get; set; }
        public uint NumFunc { get; set; }
        public uint TableLMS { get; set; }
        public uint GlobalFlags { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
