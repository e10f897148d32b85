// Stand-in for RenraDorPro's proxy-generation library (jnbpcommon): the set of classes to proxy, each listed class
// with its supporting classes. .NET classes are read from the loaded assemblies; the Java-class tree would ask the
// Java side, which is not rebuilt, so ClassTree is a plain stand-in that keeps the names it is given.
using System;
using System.Collections;

namespace com.renrador.jnbproxy
{
	public interface IClassTree
	{
		/// <summary>Adds a class and its supporting classes; with the member classes when withMemberClasses.</summary>
		void addClass(string className, bool withMemberClasses);

		/// <summary>The names of every class added, in the order they came.</summary>
		string[] printSupportingClasses();
	}

	public class ClassTreeFactory
	{
		public static IClassTree createClassTree(CIOrigination origination, AppDomain appDomain)
		{
			if (origination == CIOrigination.CI_JAVA)
			{
				return new ClassTree();
			}
			return new DotNetClassTree(appDomain);
		}
	}

	/// <summary>
	/// The .NET classes to proxy, found in the assemblies loaded in their AppDomain.
	/// </summary>
	internal class DotNetClassTree : IClassTree
	{
		private ArrayList classes = new ArrayList();
		private AppDomain appDomain;

		internal DotNetClassTree(AppDomain appDomain)
		{
			this.appDomain = appDomain;
		}

		public void addClass(string className, bool withMemberClasses)
		{
			foreach (string found in ClassInfoFactory.dotNetAssemblies(appDomain).classAndSupportingClasses(className, withMemberClasses))
			{
				if (!classes.Contains(found))
				{
					classes.Add(found);
				}
			}
		}

		public string[] printSupportingClasses()
		{
			return (string[])classes.ToArray(typeof(string));
		}
	}

	/// <summary>
	/// The Java classes to proxy. The Java side is not rebuilt: a plain stand-in that keeps the names it is given.
	/// </summary>
	public class ClassTree : IClassTree
	{
		private ArrayList classes = new ArrayList();

		public void addClass(string className, bool withMemberClasses)
		{
			if (!classes.Contains(className))
			{
				classes.Add(className);
			}
		}

		public string[] printSupportingClasses()
		{
			return (string[])classes.ToArray(typeof(string));
		}
	}
}
