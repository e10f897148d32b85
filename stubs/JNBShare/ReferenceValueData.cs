// Stand-in for RenraDorPro's .NET runtime (JNBShare): the reference/value settings of the classes being proxied.
using System;
using System.Collections;
using com.renrador.jnbcore.util;

namespace com.renrador.jnbcore
{
	/// <summary>
	/// How instances of a proxied class cross between Java and .NET.
	/// </summary>
	public enum ReferenceValueOptions
	{
		REF,
		FULL_VALUE,
		JSERIALIZED,
		MAPPED
	}

	/// <summary>
	/// What the reference/value settings need to know of a class.
	/// </summary>
	[Serializable]
	public class InternedClassInfo
	{
		public string className;
		public bool isInterface;
		public bool isAbstract;
		public ReferenceValueOptions referenceOrValue = ReferenceValueOptions.REF;
	}
}

namespace com.renrador.jnbcore.ldproxy.sd
{
	/// <summary>
	/// The reference/value settings of the classes being proxied, by class name.
	/// </summary>
	public abstract class ReferenceValueData
	{
		protected Hashtable referenceValueInfo = new Hashtable();

		protected abstract void report(String reportString);

		/// <summary>
		/// Checks a .NET class's setting: an interface or abstract class can't be passed by value, and a mapped
		/// class must have a Java counterpart. A setting that can't hold is reported and falls back to reference.
		/// </summary>
		public void dotNetValidate(String className)
		{
			InternedClassInfo info = (InternedClassInfo)referenceValueInfo[className];
			if (info == null || info.referenceOrValue == ReferenceValueOptions.REF)
			{
				return;
			}
			if (info.isInterface || info.isAbstract)
			{
				report(className + " is an interface or abstract class and cannot be passed by value; it will be passed by reference.");
				info.referenceOrValue = ReferenceValueOptions.REF;
			}
			else if (info.referenceOrValue == ReferenceValueOptions.MAPPED && !MappedClasses.isMappedDotNetClass(className))
			{
				report(className + " has no Java counterpart and cannot be mapped; it will be passed by reference.");
				info.referenceOrValue = ReferenceValueOptions.REF;
			}
		}

		public ReferenceValueOptions refOrValue(String className)
		{
			InternedClassInfo info = (InternedClassInfo)referenceValueInfo[className];
			return info == null ? ReferenceValueOptions.REF : info.referenceOrValue;
		}
	}
}
