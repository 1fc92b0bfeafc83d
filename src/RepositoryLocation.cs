/*
 * Repository location value in which only Unknown, the zero default, is named.
 */
namespace Radius.SiriusCAD.Cloud.Common
{
	public enum RepositoryLocation
	{
		Unknown = 0
	}
} // Radius.SiriusCAD.Cloud.Common
