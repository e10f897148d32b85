// Stand-in for RenraDorPro's .NET proxy emitter (jnbpcommon), which builds an assembly of .NET proxies for Java
// classes. It runs only behind the licence check, and emitting the proxies would outgrow its callers: a plain
// stand-in that takes the run's settings and reports no missing, enterprise-only or conflicting classes.
using System;
using System.Collections;
using com.renrador.jnbcore.ldproxy.sd;

namespace com.renrador.jnbproxy
{
	public class ProxyAssembly
	{
		public ProxyAssembly(string[] classes, ReferenceValueData referenceValueData, Hashtable threadTrue, string assemblyName,
			string directory, bool append, bool verbose, bool noSupportingClasses, string versionNumber, int signingAction,
			string keyFile, bool mapEnums, string[] references, string[] resources)
		{
		}

		public ArrayList MissingClasses
		{
			get { return new ArrayList(); }
		}

		public ArrayList EEClasses
		{
			get { return new ArrayList(); }
		}

		public ArrayList ConflictClasses
		{
			get { return new ArrayList(); }
		}
	}
}
