// Stand-in for RenraDorPro's Java proxy emitter (jnbpcommon). Writing Java bytecode would outgrow its callers: the
// jar is a zip with one entry per proxy, named after its class, holding the proxy's declaration (kind, name,
// superclass, interfaces, reference/value) and one line per member that was added.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using com.renrador.jnbcore;

namespace com.renrador.jnbproxy
{
	public class ProxyJarFile
	{
		private string path;
		private ArrayList proxies = new ArrayList();

		public ProxyJarFile(string path, bool is50Targeted, bool isTrial)
		{
			this.path = path;
		}

		public JavaProxyClass addInterface(string className, string[] interfaces, string[] nestedClasses, int interfaceFlags,
			int refOrValue, bool is50Targeted, bool isFinal, bool threadTrue)
		{
			return add(new JavaProxyClass("interface " + className + extendsList(" extends ", interfaces), refOrValue, threadTrue, className));
		}

		public JavaProxyClass addClass(string className, string superclassName, string[] interfaces, string[] nestedClasses,
			string[] superclassChain, int interfaceFlags, bool isAbstract, bool isDelegate, int refOrValue, bool is50Targeted,
			bool isFinal, bool isEnum, string[] enumNames, bool threadTrue)
		{
			string kind = isEnum ? "enum " : isDelegate ? "delegate class " : (isAbstract ? "abstract " : "") + (isFinal ? "final " : "") + "class ";
			string declaration = kind + className + (superclassName == null ? "" : " extends " + superclassName) + extendsList(" implements ", interfaces);
			JavaProxyClass proxy = add(new JavaProxyClass(declaration, refOrValue, threadTrue, className));
			if (isEnum)
			{
				proxy.addLine("enum values " + String.Join(", ", enumNames));
			}
			return proxy;
		}

		private JavaProxyClass add(JavaProxyClass proxy)
		{
			proxies.Add(proxy);
			return proxy;
		}

		private static string extendsList(string keyword, string[] names)
		{
			return names.Length == 0 ? "" : keyword + String.Join(", ", names);
		}

		/// <summary>
		/// Writes the jar.
		/// </summary>
		public void close()
		{
			using (ZipArchive jar = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
			{
				foreach (JavaProxyClass proxy in proxies)
				{
					ZipArchiveEntry entry = jar.CreateEntry(proxy.EntryName);
					using (StreamWriter writer = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
					{
						writer.Write(proxy.Text);
					}
				}
			}
		}
	}

	/// <summary>
	/// One proxy: its declaration and a line per member added.
	/// </summary>
	public class JavaProxyClass
	{
		private StringBuilder text = new StringBuilder();
		private string className;

		internal JavaProxyClass(string declaration, int refOrValue, bool threadTrue, string className)
		{
			this.className = className;
			addLine(declaration);
			addLine(((ReferenceValueOptions)refOrValue).ToString() + (threadTrue ? " thread-true" : ""));
		}

		internal string EntryName
		{
			get { return className.Replace('.', '/').Replace('+', '$') + ".class"; }
		}

		internal string Text
		{
			get { return text.ToString(); }
		}

		internal void addLine(string line)
		{
			text.Append(line).Append('\n');
		}

		private static string signature(string[] paramClasses, string[] paramNames, bool isVarArgs)
		{
			string[] declarations = new string[paramClasses.Length];
			for (int i = 0; i < paramClasses.Length; i++)
			{
				declarations[i] = paramClasses[i] + (isVarArgs && i == paramClasses.Length - 1 ? "..." : "") + " " + paramNames[i];
			}
			return "(" + String.Join(", ", declarations) + ")";
		}

		public bool addConstructor(string[] paramClasses, string[] paramNames)
		{
			return addConstructor(paramClasses, paramNames, false, true, true);
		}

		public bool addConstructor(string[] paramClasses, string[] paramNames, bool isVarArgs, bool refersToExistingClasses, bool isPublic)
		{
			addLine("constructor " + (isPublic ? "public" : "protected") + signature(paramClasses, paramNames, isVarArgs));
			return true;
		}

		public bool addMethod(string[] modifiers, string methodName, string[] paramClasses, string[] paramNames, string returnClass,
			bool isVarArgs, bool refersToExistingClasses, bool isPublic, bool hasRefOrOutParams, bool[] refOrOutParams)
		{
			addLine("method " + String.Join(" ", modifiers) + " " + returnClass + " " + methodName + signature(paramClasses, paramNames, isVarArgs));
			return true;
		}

		public void addBridgeMethod(string methodName, string[] paramClasses, string[] paramNames, string returnClass, string target,
			bool isVarArgs, bool hasRefOrOutParams, bool[] refOrOutParams)
		{
			addLine("bridge " + returnClass + " " + methodName + signature(paramClasses, paramNames, isVarArgs) + " to " + target);
		}

		public bool addField(string fieldName, string className, string[] modifiers, object val, int numClassGenericParams)
		{
			addLine("field " + String.Join(" ", modifiers) + " " + className + " " + fieldName + (val == null ? "" : " = " + val));
			return true;
		}

		public bool addProperty(string[] modifiers, string propertyName, string propertyType, bool hasGetMethod, bool hasSetMethod,
			string[] indexerClasses, string[] indexerNames, int numClassGenericParams, bool isVarArgs, bool refersToExistingClasses)
		{
			string indexer = indexerClasses.Length == 0 ? "" : signature(indexerClasses, indexerNames, isVarArgs);
			addLine("property " + String.Join(" ", modifiers) + " " + propertyType + " " + propertyName + indexer
				+ (hasGetMethod ? " get" : "") + (hasSetMethod ? " set" : ""));
			return true;
		}

		public bool addEvent(string[] modifiers, string eventName, string eventType, bool hasAddMethod, bool hasRemoveMethod, int numClassGenericParams)
		{
			addLine("event " + String.Join(" ", modifiers) + " " + eventType + " " + eventName);
			return true;
		}
	}

	/// <summary>
	/// Reports the members that the generator could not add.
	/// </summary>
	public class NotGeneratedInfo
	{
		public static void show(ArrayList badMembers)
		{
			if (badMembers.Count == 0)
			{
				return;
			}
			StandardIO.Out.WriteLine("The following members could not be generated:");
			foreach (object member in badMembers)
			{
				StandardIO.Out.WriteLine("  " + member);
			}
		}
	}
}
