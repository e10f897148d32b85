// Stand-in for RenraDorPro's .NET runtime (JNBShare): finding the .NET proxy type of a Java class.
using System;
using System.Reflection;

namespace com.renrador.jnbcore
{
	public class ArgConverter
	{
		/// <summary>
		/// The .NET proxy type of a Java class (a proxy has its Java class's full name) among the assemblies loaded
		/// in the current AppDomain; null when none holds one.
		/// </summary>
		public static Type getType(string javaClassName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(javaClassName);
				if (type != null)
				{
					return type;
				}
			}
			return null;
		}
	}
}
