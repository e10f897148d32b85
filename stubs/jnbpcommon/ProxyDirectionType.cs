// Stand-in for RenraDorPro's proxy-generation library (jnbpcommon): the direction of a proxy run and where class
// information comes from.
namespace com.renrador.jnbproxy
{
	/// <summary>
	/// net2j (also JAVA_TO_DOTNET): proxies of Java classes for .NET code; j2net: proxies of .NET classes for Java code.
	/// </summary>
	public enum ProxyDirectionType
	{
		net2j,
		j2net,
		JAVA_TO_DOTNET = net2j
	}

	/// <summary>
	/// Where class information comes from: the Java side (CI_JAVA) or .NET assemblies (CI_DOTNET, also net).
	/// </summary>
	public enum CIOrigination
	{
		CI_JAVA,
		CI_DOTNET,
		net = CI_DOTNET
	}
}
