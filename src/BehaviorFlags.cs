/*
 * Combinable flag set in which only None, the zero value, is named.
 */
namespace Radius.SiriusCAD.Cloud.Common
{
	[System.Flags]
	public enum BehaviorFlags
	{
		None = 0
	}
} // Radius.SiriusCAD.Cloud.Common
