using System;
using System.Reflection;

namespace Telsalin.Data
{
    /// Handler for assembly aliasing
    public class TelsalinDataAssemblyLoader
    {
	/// <summary>
	/// Set before the attempt so that a failed load is tried only once; later calls return the
	/// cached null.
	/// </summary>
	private static int tried = 0;
	private static Assembly assembly = null;

	internal static Assembly Load()
	{
		AssemblyName loaderName = null;
		AssemblyName telsalinDataName = null;

		// lazy, don't try to load it every time, if we fail...
		if (0 == tried)
		{
			tried = 1;
			try
			{
				loaderName = Assembly.GetExecutingAssembly().GetName();
				telsalinDataName = new AssemblyName();
				telsalinDataName.Name = "dyalogdata4.5";
				// Asks for the same version as this assembly so that the pair match.
				telsalinDataName.Version = loaderName.Version;

				// Any failure is swallowed and leaves the result null, so callers must check for
				// null.
				assembly = Assembly.Load(telsalinDataName);
			}
			catch (Exception)
			{
			}
		}
		return(assembly);
	}
    }
}
