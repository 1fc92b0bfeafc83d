namespace Radius.SiriusCAD.Cloud.Common.WebServiceModel
{
    /// <summary>
    /// A company's public level, carried by name or number; the code names no member.
    /// </summary>
    public enum PublicLevel
    {
    }
}
