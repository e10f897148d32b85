// Stand-in for RenraDorPro's .NET runtime (JNBShare): the connection to the Java side. Over shared memory it makes
// TaldeTo's sink (which starts the JVM) and checks that a request comes back through it; over tcp and http it checks
// that the configured host and port accept a connection; with no remoting configured it is ready at once.
using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Threading;
using com.renrador.jnbshare;

namespace com.renrador.jnbcore
{
	/// <summary>
	/// Thrown when the connection to the Java side cannot be made.
	/// </summary>
	public class JavaSideInitializationException : ApplicationException
	{
		public JavaSideInitializationException(string message, Exception cause) : base(message, cause)
		{
		}
	}

	/// <summary>
	/// The connection to the Java side.
	/// </summary>
	public class JavaSide
	{
		private static JavaSide instance = null;

		private IClientChannelSink sink;

		private JavaSide(IClientChannelSink sink)
		{
			this.sink = sink;
		}

		public static JavaSide getInstance()
		{
			if (instance == null)
			{
				try
				{
					instance = new JavaSide(JNBRemotingConfiguration.createSink());
				}
				catch (Exception e)
				{
					throw new JavaSideInitializationException(e.Message, e);
				}
			}
			return instance;
		}

		/// <summary>
		/// Waits until the Java side answers, trying numTries times sleepInterval milliseconds apart.
		/// </summary>
		public bool waitUntilReady(int sleepInterval, int numTries)
		{
			if (sink == null && !JNBRemotingConfiguration.isOverNetwork())
			{
				return true;
			}
			for (int i = 0; i < numTries; i++)
			{
				if (ping())
				{
					return true;
				}
				Thread.Sleep(sleepInterval);
			}
			return false;
		}

		private bool ping()
		{
			if (sink == null)
			{
				return JNBRemotingConfiguration.acceptsConnection();
			}
			byte[] request = Encoding.UTF8.GetBytes("ping");
			ITransportHeaders responseHeaders;
			Stream responseStream;
			sink.ProcessMessage(null, new TransportHeaders(), new MemoryStream(request), out responseHeaders, out responseStream);
			byte[] reply = new byte[request.Length + 1];
			int length = responseStream.Read(reply, 0, reply.Length);
			return length == request.Length && Encoding.UTF8.GetString(reply, 0, length) == "ping";
		}

		/// <summary>
		/// Closes the connection, which shuts the Java side down.
		/// </summary>
		public void close()
		{
			IDisposable disposable = sink as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			instance = null;
		}
	}
}
