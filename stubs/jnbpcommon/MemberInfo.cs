// Stand-in for RenraDorPro's proxy-generation library (jnbpcommon): the public and protected members of a .NET
// class, read by reflection, as the proxy generator adds them to a proxy.
using System;
using System.Collections;
using System.Reflection;

namespace com.renrador.jnbproxy
{
	[Serializable]
	public abstract class JNBMemberInfo
	{
		public bool isPublic;
		public bool isProtected;
		public bool isGeneratable = true;
		public bool isVarArgs;
		public string[] modifiers;
		public int numClassGenericParams;
		public ArrayList bridgeTargets;

		/// <summary>The classes (not primitives) that the member's signature uses.</summary>
		internal ArrayList referencedClasses = new ArrayList();

		protected string description;

		protected JNBMemberInfo(int numClassGenericParams)
		{
			this.numClassGenericParams = numClassGenericParams;
		}

		protected void setAccess(MethodBase method, params string[] more)
		{
			isPublic = method.IsPublic;
			isProtected = method.IsFamily || method.IsFamilyOrAssembly;
			ArrayList list = new ArrayList();
			list.Add(isPublic ? "public" : "protected");
			if (method.IsStatic) list.Add("static");
			if (method.IsAbstract) list.Add("abstract");
			if (method.IsFinal) list.Add("final");
			list.AddRange(more);
			modifiers = (string[])list.ToArray(typeof(string));
		}

		/// <summary>
		/// The name of a type in the member's signature; records the class it uses.
		/// </summary>
		protected string typeName(Type type)
		{
			if (type.IsPointer)
			{
				isGeneratable = false;
			}
			Type proxied = DotNetClassInfo.proxiedType(type);
			if (proxied != null && !proxied.IsPrimitive && proxied != typeof(void) && !referencedClasses.Contains(proxied.FullName))
			{
				referencedClasses.Add(proxied.FullName);
			}
			return type.ToString().TrimEnd('&');
		}

		protected string parameters(ParameterInfo[] parameterInfos, out string[] paramClasses, out string[] paramNames)
		{
			paramClasses = new string[parameterInfos.Length];
			paramNames = new string[parameterInfos.Length];
			string[] declarations = new string[parameterInfos.Length];
			for (int i = 0; i < parameterInfos.Length; i++)
			{
				paramClasses[i] = typeName(parameterInfos[i].ParameterType);
				paramNames[i] = parameterInfos[i].Name;
				declarations[i] = paramClasses[i] + " " + paramNames[i];
			}
			isVarArgs = parameterInfos.Length > 0 && parameterInfos[parameterInfos.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
			return "(" + String.Join(", ", declarations) + ")";
		}

		/// <summary>
		/// Whether every class the member uses is among the given classes.
		/// </summary>
		public bool refersToExistingClasses(Hashtable classes)
		{
			foreach (string referenced in referencedClasses)
			{
				if (!classes.ContainsKey(referenced))
				{
					return false;
				}
			}
			return true;
		}

		public override string ToString()
		{
			return description;
		}
	}

	[Serializable]
	public class JNBConstructorInfo : JNBMemberInfo
	{
		public string[] paramClasses;
		public string[] paramNames;

		internal JNBConstructorInfo(ConstructorInfo constructor, int numClassGenericParams) : base(numClassGenericParams)
		{
			setAccess(constructor);
			description = constructor.DeclaringType.FullName + parameters(constructor.GetParameters(), out paramClasses, out paramNames);
		}
	}

	[Serializable]
	public class JNBMethodInfo : JNBMemberInfo
	{
		public string methodName;
		public string[] paramClasses;
		public string[] paramNames;
		public string returnClass;
		public bool isSpecialName;
		public bool[] RefOrOutParams;

		internal JNBMethodInfo(MethodInfo method, int numClassGenericParams) : base(numClassGenericParams)
		{
			setAccess(method);
			methodName = method.Name;
			returnClass = typeName(method.ReturnType);
			isSpecialName = method.IsSpecialName;
			isGeneratable = isGeneratable && !method.IsGenericMethodDefinition;
			ParameterInfo[] parameterInfos = method.GetParameters();
			RefOrOutParams = new bool[parameterInfos.Length];
			for (int i = 0; i < parameterInfos.Length; i++)
			{
				RefOrOutParams[i] = parameterInfos[i].ParameterType.IsByRef;
			}
			description = returnClass + " " + method.DeclaringType.FullName + "." + methodName + parameters(parameterInfos, out paramClasses, out paramNames);
		}

		public bool HasRefOrOutParams
		{
			get { return Array.IndexOf(RefOrOutParams, true) != -1; }
		}
	}

	[Serializable]
	public class JNBFieldInfo : JNBMemberInfo
	{
		public string fieldName;
		public string className;
		public object val;

		internal JNBFieldInfo(FieldInfo field, int numClassGenericParams) : base(numClassGenericParams)
		{
			isPublic = field.IsPublic;
			isProtected = field.IsFamily || field.IsFamilyOrAssembly;
			ArrayList list = new ArrayList();
			list.Add(isPublic ? "public" : "protected");
			if (field.IsStatic) list.Add("static");
			if (field.IsInitOnly || field.IsLiteral) list.Add("final");
			modifiers = (string[])list.ToArray(typeof(string));
			fieldName = field.Name;
			className = typeName(field.FieldType);
			val = field.IsLiteral ? field.GetRawConstantValue() : null;
			description = className + " " + field.DeclaringType.FullName + "." + fieldName;
		}
	}

	[Serializable]
	public class JNBPropertyInfo : JNBMemberInfo
	{
		public string propertyName;
		public string propertyType;
		public bool hasGetMethod;
		public bool hasSetMethod;
		public string[] indexerClasses;
		public string[] indexerNames;

		internal JNBPropertyInfo(PropertyInfo property, int numClassGenericParams) : base(numClassGenericParams)
		{
			MethodInfo getter = visibleAccessor(property.GetGetMethod(true));
			MethodInfo setter = visibleAccessor(property.GetSetMethod(true));
			hasGetMethod = getter != null;
			hasSetMethod = setter != null;
			if (getter != null || setter != null)
			{
				setAccess(getter ?? setter);
			}
			propertyName = property.Name;
			propertyType = typeName(property.PropertyType);
			description = propertyType + " " + property.DeclaringType.FullName + "." + propertyName
				+ parameters(property.GetIndexParameters(), out indexerClasses, out indexerNames);
		}

		private static MethodInfo visibleAccessor(MethodInfo accessor)
		{
			return accessor != null && (accessor.IsPublic || accessor.IsFamily || accessor.IsFamilyOrAssembly) ? accessor : null;
		}
	}

	[Serializable]
	public class JNBEventInfo : JNBMemberInfo
	{
		public string eventName;
		public string eventType;
		public bool hasAddMethod;
		public bool hasRemoveMethod;

		internal JNBEventInfo(EventInfo anEvent, int numClassGenericParams) : base(numClassGenericParams)
		{
			MethodInfo adder = anEvent.GetAddMethod(true);
			setAccess(adder ?? anEvent.GetRemoveMethod(true));
			hasAddMethod = adder != null;
			hasRemoveMethod = anEvent.GetRemoveMethod(true) != null;
			eventName = anEvent.Name;
			eventType = typeName(anEvent.EventHandlerType);
			description = eventType + " " + anEvent.DeclaringType.FullName + "." + eventName;
		}
	}
}
