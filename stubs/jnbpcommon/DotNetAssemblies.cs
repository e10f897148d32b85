// Stand-in for RenraDorPro's proxy-generation library (jnbpcommon): the .NET assemblies whose classes are proxied,
// loaded in their own AppDomain, where the reflection over them runs.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using com.renrador.jnbcore;

namespace com.renrador.jnbproxy
{
	/// <summary>
	/// Made in the assemblies' AppDomain: loads the assemblies there and answers questions about their classes.
	/// </summary>
	public class DotNetAssemblies : MarshalByRefObject
	{
		/// <summary>The assemblies loaded in this AppDomain.</summary>
		private static ArrayList assemblies = new ArrayList();

		public void loadAssemblies(string[] assemblyList)
		{
			if (assemblyList == null)
			{
				return;
			}
			foreach (string path in assemblyList)
			{
				if (path == null)
				{
					throw new ArgumentNullException("assemblyList");
				}
				if (!File.Exists(path))
				{
					throw new FileNotFoundException("Could not find assembly " + path, path);
				}
				assemblies.Add(Assembly.LoadFrom(Path.GetFullPath(path)));
			}
		}

		/// <summary>
		/// A class of the loaded assemblies with its supporting classes: its superclasses and interfaces, and when
		/// asked for, the classes its public and protected members use with theirs.
		/// </summary>
		public string[] classAndSupportingClasses(string className, bool withMemberClasses)
		{
			Type type = null;
			foreach (Assembly assembly in assemblies)
			{
				type = type ?? assembly.GetType(className);
			}
			if (type == null)
			{
				throw new ClassNotFoundException(className);
			}

			ArrayList classes = new ArrayList();
			addWithSuperclasses(type, classes);
			if (withMemberClasses)
			{
				foreach (string memberClass in new DotNetClassInfo(type).memberClasses())
				{
					addWithSuperclasses(findType(memberClass), classes);
				}
			}
			return (string[])classes.ToArray(typeof(string));
		}

		private static void addWithSuperclasses(Type type, ArrayList classes)
		{
			for (type = DotNetClassInfo.proxiedType(type); type != null && !classes.Contains(type.FullName);
				type = DotNetClassInfo.proxiedType(type.BaseType))
			{
				classes.Add(type.FullName);
				foreach (Type anInterface in type.GetInterfaces())
				{
					addWithSuperclasses(DotNetClassInfo.proxiedType(anInterface), classes);
				}
			}
		}

		public DotNetClassInfo getClassInfo(string className)
		{
			return new DotNetClassInfo(findType(className));
		}

		/// <summary>
		/// A class of the loaded assemblies, or of those they brought into this AppDomain.
		/// </summary>
		private static Type findType(string className)
		{
			Type type = ArgConverter.getType(className);
			if (type == null)
			{
				throw new ClassNotFoundException(className);
			}
			return type;
		}
	}
}
