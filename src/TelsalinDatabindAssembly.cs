/*
 * Builds one dynamic assembly in the current AppDomain when the class is first used. The assembly
 * can run but cannot be saved, and every GetAssembly call returns that same builder.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

public class TelsalinDatabindAssembly
{
        static private AssemblyBuilder _assembly;

	public static AssemblyBuilder GetAssembly()
	{
	    return(_assembly);
	}

	static TelsalinDatabindAssembly()
	{
		AssemblyName aname = new AssemblyName();
		aname.Name = "Telsalin APL Databinding Assembly";

		_assembly = AppDomain.CurrentDomain.DefineDynamicAssembly
			(	aname,
				AssemblyBuilderAccess.Run
			);
        }
}
