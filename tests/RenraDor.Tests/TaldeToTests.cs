/*
 * Tests drive the TaldeTo client transport sink end to end: a helper configures a sink provider
 * with a JVM path, classpath and JVM options, then creates a sink for a sharedmem URL. One test
 * sends a request stream through ProcessMessage and expects the same bytes back; the other builds
 * the sink with a JVM path that cannot exist in a separate AppDomain and passes the exception type
 * name back through domain data.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Text;
using TaldeTo;
using Xunit;

namespace RenraDor.Tests
{
    public class TaldeToTests
    {
        /// <summary>
        /// Each call uses a fresh provider and properties table, so tests share no sink state.
        /// </summary>
        private static IClientChannelSink makeSink(string jvmLocation)
        {
            Hashtable properties = new Hashtable();
            properties["JvmLocation"] = jvmLocation;
            properties["Classpath"] = "app.jar";
            properties["JvmOptions"] = new ArrayList { "-Xmx64m" };
            TaldeToClientTransportSinkProvider provider = new TaldeToClientTransportSinkProvider(0);
            provider.Properties = properties;
            return provider.CreateSink(null, "sharedmem://test", null);
        }

        [Fact]
        public void RequestComesBackThroughProcessMessage()
        {
            // GetTempFileName creates an empty file, so the JVM path given to the sink exists.
            string jvm = Path.GetTempFileName();
            IClientChannelSink sink = makeSink(jvm);
            byte[] request = Encoding.UTF8.GetBytes("a request the formatter wrote");

            ITransportHeaders responseHeaders;
            Stream responseStream;
            sink.ProcessMessage(null, new TransportHeaders(), new MemoryStream(request), out responseHeaders, out responseStream);

            Assert.NotNull(responseHeaders);
            // Asking for one byte more than was sent means the arrays match only if the response
            // holds exactly the request bytes and ends there.
            Assert.Equal(request, new BinaryReader(responseStream).ReadBytes(request.Length + 1));
        }

        [Fact]
        public void NoJvmFileEndsInSharedMemoryException()
        {
            // The JVM is one a process: start it in an AppDomain of its own.
            AppDomain domain = AppDomain.CreateDomain("noJvm", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack runs the static method inside the new domain; only the string stored
                // with SetData crosses back.
                domain.DoCallBack(makeSinkWithoutJvm);
                Assert.Equal(typeof(SharedMemoryException).FullName, domain.GetData("thrown"));
            }
            finally
            {
                // Unloading in finally discards the domain even when the assertion fails.
                AppDomain.Unload(domain);
            }
        }

        private static void makeSinkWithoutJvm()
        {
            try
            {
                // The folder under the temp path is not created, so no file exists at this JVM
                // path.
                makeSink(Path.Combine(Path.GetTempPath(), "no-such-jvm", "libjvm.so"));
            }
            catch (Exception e)
            {
                // Only the type's full name is stored; if nothing is thrown, GetData returns null
                // and the assertion fails.
                AppDomain.CurrentDomain.SetData("thrown", e.GetType().FullName);
            }
        }
    }
}
