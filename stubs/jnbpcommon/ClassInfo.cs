// Stand-in for RenraDorPro's proxy-generation library (jnbpcommon): what the generator knows of a class. .NET classes
// are read by reflection; Java classes would come from the Java side, which is not rebuilt, so ClassInfo is a plain
// stand-in that knows only the name.
using System;
using System.Collections;
using System.Reflection;
using com.renrador.jnbcore;
using com.renrador.jnbcore.util;

namespace com.renrador.jnbproxy
{
	public interface IClassInfo
	{
		string className { get; }
		string superclassName { get; }
		string[] superclassChain { get; }
		string[] interfaces { get; }
		string[] nestedClasses { get; }
		int interfaceFlags { get; }
		bool isInterface { get; }
		bool isAbstract { get; }
		bool isFinal { get; }
		bool isDelegate { get; }
		bool isEnum { get; }
		string[] enumNames { get; }
		JNBConstructorInfo[] constructors { get; }
		JNBMethodInfo[] methods { get; }
		JNBFieldInfo[] fields { get; }
		JNBPropertyInfo[] properties { get; }
		JNBEventInfo[] events { get; }

		InternedClassInfo intern();
	}

	public class ClassInfoFactory
	{
		public static IClassInfo createClassInfo(CIOrigination origination, string className, AppDomain appDomain)
		{
			return createClassInfo(origination, className, null, appDomain);
		}

		public static IClassInfo createClassInfo(CIOrigination origination, string className, string[] classes, AppDomain appDomain)
		{
			if (origination == CIOrigination.CI_JAVA)
			{
				return new ClassInfo(className);
			}
			return dotNetAssemblies(appDomain).getClassInfo(className);
		}

		internal static DotNetAssemblies dotNetAssemblies(AppDomain appDomain)
		{
			return (DotNetAssemblies)appDomain.CreateInstanceAndUnwrap("jnbpcommon", typeof(DotNetAssemblies).FullName);
		}
	}

	/// <summary>
	/// A .NET class, read by reflection in the assemblies' AppDomain.
	/// </summary>
	[Serializable]
	public class DotNetClassInfo : IClassInfo
	{
		private const BindingFlags DECLARED = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
			| BindingFlags.Static | BindingFlags.DeclaredOnly;

		public string className { get; private set; }
		public string superclassName { get; private set; }
		public string[] superclassChain { get; private set; }
		public string[] interfaces { get; private set; }
		public string[] nestedClasses { get; private set; }
		public int interfaceFlags { get; private set; }
		public bool isInterface { get; private set; }
		public bool isAbstract { get; private set; }
		public bool isFinal { get; private set; }
		public bool isDelegate { get; private set; }
		public bool isEnum { get; private set; }
		public string[] enumNames { get; private set; }
		public JNBConstructorInfo[] constructors { get; private set; }
		public JNBMethodInfo[] methods { get; private set; }
		public JNBFieldInfo[] fields { get; private set; }
		public JNBPropertyInfo[] properties { get; private set; }
		public JNBEventInfo[] events { get; private set; }

		internal DotNetClassInfo(Type type)
		{
			className = type.FullName;
			isInterface = type.IsInterface;
			isAbstract = type.IsAbstract && !type.IsInterface;
			isFinal = type.IsSealed;
			isDelegate = type.IsSubclassOf(typeof(MulticastDelegate));
			isEnum = type.IsEnum;
			enumNames = isEnum ? Enum.GetNames(type) : new string[0];
			interfaceFlags = (int)type.Attributes;

			ArrayList chain = new ArrayList();
			for (Type super = proxiedType(type.BaseType); super != null; super = proxiedType(super.BaseType))
			{
				chain.Add(super.FullName);
			}
			superclassChain = (string[])chain.ToArray(typeof(string));
			superclassName = chain.Count == 0 ? null : superclassChain[0];

			ArrayList declaredInterfaces = new ArrayList();
			foreach (Type anInterface in type.GetInterfaces())
			{
				if (type.BaseType == null || !anInterface.IsAssignableFrom(type.BaseType))
				{
					declaredInterfaces.Add(proxiedType(anInterface).FullName);
				}
			}
			interfaces = (string[])declaredInterfaces.ToArray(typeof(string));

			ArrayList nested = new ArrayList();
			foreach (Type nestedType in type.GetNestedTypes(BindingFlags.Public))
			{
				nested.Add(nestedType.FullName);
			}
			nestedClasses = (string[])nested.ToArray(typeof(string));

			int numClassGenericParams = type.IsGenericTypeDefinition ? type.GetGenericArguments().Length : 0;
			constructors = (JNBConstructorInfo[])visible(type.GetConstructors(DECLARED), typeof(JNBConstructorInfo), numClassGenericParams);
			methods = (JNBMethodInfo[])visible(type.GetMethods(DECLARED), typeof(JNBMethodInfo), numClassGenericParams);
			fields = (JNBFieldInfo[])visible(type.GetFields(DECLARED), typeof(JNBFieldInfo), numClassGenericParams);
			properties = (JNBPropertyInfo[])visible(type.GetProperties(DECLARED), typeof(JNBPropertyInfo), numClassGenericParams);
			events = (JNBEventInfo[])visible(type.GetEvents(DECLARED), typeof(JNBEventInfo), numClassGenericParams);
		}

		/// <summary>
		/// The public and protected members, each described by an instance of infoType.
		/// </summary>
		private static Array visible(MemberInfo[] members, Type infoType, int numClassGenericParams)
		{
			ArrayList infos = new ArrayList();
			foreach (MemberInfo member in members)
			{
				JNBMemberInfo info;
				try
				{
					info = (JNBMemberInfo)Activator.CreateInstance(infoType, BindingFlags.NonPublic | BindingFlags.Instance,
						null, new object[] { member, numClassGenericParams }, null);
				}
				catch (TargetInvocationException e)
				{
					// the description's own exception (a member's type in a missing assembly) is for the caller to report
					throw e.InnerException;
				}
				if (info.isPublic || info.isProtected)
				{
					infos.Add(info);
				}
			}
			return infos.ToArray(infoType);
		}

		/// <summary>
		/// The classes that the public and protected members use.
		/// </summary>
		internal ArrayList memberClasses()
		{
			ArrayList classes = new ArrayList();
			foreach (JNBMemberInfo[] members in new JNBMemberInfo[][] { constructors, methods, fields, properties, events })
			{
				foreach (JNBMemberInfo member in members)
				{
					foreach (string referenced in member.referencedClasses)
					{
						if (!classes.Contains(referenced))
						{
							classes.Add(referenced);
						}
					}
				}
			}
			return classes;
		}

		/// <summary>
		/// The class that stands for a type in a proxy: the element of an array, pointer or reference, the generic
		/// definition of a constructed generic; null for a generic parameter.
		/// </summary>
		internal static Type proxiedType(Type type)
		{
			while (type != null && type.HasElementType)
			{
				type = type.GetElementType();
			}
			if (type == null || type.IsGenericParameter)
			{
				return null;
			}
			return type.IsGenericType ? type.GetGenericTypeDefinition() : type;
		}

		/// <summary>
		/// Whether a .NET class has a Java counterpart that its instances can be mapped to.
		/// </summary>
		public static bool isMappable(string className)
		{
			return MappedClasses.isMappedDotNetClass(className);
		}

		public InternedClassInfo intern()
		{
			InternedClassInfo interned = new InternedClassInfo();
			interned.className = className;
			interned.isInterface = isInterface;
			interned.isAbstract = isAbstract;
			return interned;
		}
	}

	/// <summary>
	/// A Java class. The Java side is not rebuilt: a plain stand-in that knows only the class's name.
	/// </summary>
	public class ClassInfo : IClassInfo
	{
		public string className { get; private set; }
		public string superclassName { get { return "java.lang.Object"; } }
		public string[] superclassChain { get { return new string[] { superclassName }; } }
		public string[] interfaces { get { return new string[0]; } }
		public string[] nestedClasses { get { return new string[0]; } }
		public int interfaceFlags { get { return 0; } }
		public bool isInterface { get { return false; } }
		public bool isAbstract { get { return false; } }
		public bool isFinal { get { return false; } }
		public bool isDelegate { get { return false; } }
		public bool isEnum { get { return false; } }
		public string[] enumNames { get { return new string[0]; } }
		public JNBConstructorInfo[] constructors { get { return new JNBConstructorInfo[0]; } }
		public JNBMethodInfo[] methods { get { return new JNBMethodInfo[0]; } }
		public JNBFieldInfo[] fields { get { return new JNBFieldInfo[0]; } }
		public JNBPropertyInfo[] properties { get { return new JNBPropertyInfo[0]; } }
		public JNBEventInfo[] events { get { return new JNBEventInfo[0]; } }

		public ClassInfo(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// Whether a Java class has a .NET counterpart that its instances can be mapped to.
		/// </summary>
		public static bool isMappable(string className)
		{
			return MappedClasses.isMappedJavaClass(className);
		}

		public InternedClassInfo intern()
		{
			InternedClassInfo interned = new InternedClassInfo();
			interned.className = className;
			return interned;
		}
	}
}
