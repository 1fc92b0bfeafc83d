/*
 * Shared XML namespaces for building and querying SCL documents: the IEC 61850 SCL namespace, the
 * XML Schema instance namespace, and the ra namespace.
 */
using System.Xml.Linq;

namespace Radius.SiriusCAD.Cloud.Common
{
	public static class SclNs
	{
		public static XNamespace scl = "http://www.iec.ch/61850/2003/SCL";
		public static XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
		public static XNamespace ra = "www.mivetia.ru/s4";
	}
} // Radius.SiriusCAD.Cloud.Common
