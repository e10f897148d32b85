/*
 * Stores a ReferenceValueOptions setting for each class name in the inherited referenceValueInfo
 * map. The class info is built from the Java side or the .NET side depending on the proxy
 * direction. Reports are written to standard output.
 */
using System;

using com.renrador.jnbcore;
using com.renrador.jnbcore.util;

using com.renrador.jnbcore.ldproxy.sd;


namespace com.renrador.jnbproxy
{
	public class ConsoleReferenceValueData : ReferenceValueData
	{
		private ProxyDirectionType direction;
		private System.AppDomain appDomain;

		/// <exclude/>
		public ConsoleReferenceValueData(ProxyDirectionType pdt)
		{
			direction = pdt;
		}

		/// <exclude/>
		public ConsoleReferenceValueData(ProxyDirectionType pdt, System.AppDomain dotNetAssembliesAppDomain)
		{
			direction = pdt;
			appDomain = dotNetAssembliesAppDomain;
		}

		protected override void report(String reportString)
		{
			com.renrador.jnbcore.StandardIO.Out.WriteLine(reportString);
		}

		/// <exclude/>
		public void addData(String className, ReferenceValueOptions rvo)
		{
			IClassInfo ici;
			// Any direction other than JAVA_TO_DOTNET builds .NET class info. When the
			// one-argument constructor was used, appDomain is null here.
			if (direction == ProxyDirectionType.JAVA_TO_DOTNET)
				ici = ClassInfoFactory.createClassInfo(CIOrigination.CI_JAVA, className, appDomain);
			else
				ici = ClassInfoFactory.createClassInfo(CIOrigination.CI_DOTNET, className, appDomain);

			com.renrador.jnbcore.InternedClassInfo icii = ici.intern();
			icii.referenceOrValue = rvo;
			// A repeated class name replaces the earlier entry.
			referenceValueInfo[className] = icii;
		}
	}
}
