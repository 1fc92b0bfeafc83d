using System;

namespace Radius.SiriusCAD.Cloud.Common.Example
{
	/// <summary>
	/// Loads the CDU manifest named by the first argument and prints what was read.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			try
			{
				Console.WriteLine(CDUInfo.FromFile(args[0]));
				return 0;
			}
			catch (RepositoryException exc)
			{
				Console.WriteLine(exc.Message);
				return 1;
			}
		}
	}
}
