// Stand-in for RenraDorPro's .NET runtime (JNBShare): the remoting configuration of the connection to the Java side.
// Shared memory hands its settings to TaldeTo's sink provider; tcp and http keep the host and port, where the Java side
// is reached when it accepts a TCP connection.
using System;
using System.Collections;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using TaldeTo;

namespace com.renrador.jnbshare
{
	/// <summary>
	/// How the .NET side reaches the Java side.
	/// </summary>
	public enum JavaScheme
	{
		TCP,
		HTTP,
		SHAREDMEM,
		LocalJVM = SHAREDMEM
	}

	/// <summary>
	/// Configures, once a process, how the .NET side reaches the Java side.
	/// </summary>
	public class JNBRemotingConfiguration
	{
		/// <summary>The entry class that the in-process JVM starts.</summary>
		private const string JAVA_ENTRY = "com.renrador.jnbcore.JNBMain";

		private static bool configured = false;
		private static JavaScheme scheme;
		private static string host;
		private static int port;
		private static TaldeToClientTransportSinkProvider sinkProvider;

		public static void specifyRemotingConfiguration(JavaScheme scheme, string jvmLocation, string jnbcoreLocation, string bcelLocation, string classpath)
		{
			specifyRemotingConfiguration(scheme, jvmLocation, jnbcoreLocation, bcelLocation, classpath, null);
		}

		public static void specifyRemotingConfiguration(JavaScheme scheme, string jvmLocation, string jnbcoreLocation, string bcelLocation, string classpath, string[] jvmOptions)
		{
			checkNotConfigured();
			Hashtable properties = new Hashtable();
			properties["JvmLocation"] = jvmLocation;
			properties["JnbcoreLocation"] = jnbcoreLocation;
			properties["BcelLocation"] = bcelLocation;
			properties["PropertiesLocation"] = null;
			properties["Classpath"] = classpath;
			properties["JvmOptions"] = new ArrayList(jvmOptions ?? new string[0]);
			properties["JavaEntry"] = JAVA_ENTRY;

			sinkProvider = new TaldeToClientTransportSinkProvider(0);
			sinkProvider.Properties = properties;
			JNBRemotingConfiguration.scheme = scheme;
			configured = true;
		}

		public static void specifyRemotingConfiguration(JavaScheme scheme, string host, int port, bool useSSL,
			string[] sslSettings, string certificateLocation, string certificatePassword, string serverName)
		{
			checkNotConfigured();
			JNBRemotingConfiguration.scheme = scheme;
			JNBRemotingConfiguration.host = host;
			JNBRemotingConfiguration.port = port;
			configured = true;
		}

		private static void checkNotConfigured()
		{
			if (configured)
			{
				throw new RemotingException("The remoting configuration has already been specified in this process.");
			}
		}

		/// <summary>
		/// Makes the transport sink to the Java side: over shared memory that starts the JVM; null for tcp and http,
		/// or when nothing is configured.
		/// </summary>
		internal static IClientChannelSink createSink()
		{
			if (!configured || scheme != JavaScheme.SHAREDMEM)
			{
				return null;
			}
			return sinkProvider.CreateSink(null, "sharedmem://" + JAVA_ENTRY, null);
		}

		/// <summary>
		/// Whether the Java side is reached over tcp or http.
		/// </summary>
		internal static bool isOverNetwork()
		{
			return configured && scheme != JavaScheme.SHAREDMEM;
		}

		/// <summary>
		/// Whether the Java side accepts a TCP connection at the configured host and port.
		/// </summary>
		internal static bool acceptsConnection()
		{
			try
			{
				using (TcpClient client = new TcpClient(host, port))
				{
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}
	}
}
