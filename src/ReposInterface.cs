/*
 * Repository interface kind in which only Unknown, the zero default, is named.
 */
namespace Radius.SiriusCAD.Cloud.Common
{
	public enum ReposInterface
	{
		Unknown = 0
	}
} // Radius.SiriusCAD.Cloud.Common
