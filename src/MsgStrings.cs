namespace Radius.SiriusCAD.Cloud.Common
{
	/// <summary>
	/// Message texts; InvalidXML takes the failure's details as {0}.
	/// </summary>
	internal static class MsgStrings
	{
		public const string InvalidXML = "Invalid XML{0}";
	}
} // Radius.SiriusCAD.Cloud.Common
