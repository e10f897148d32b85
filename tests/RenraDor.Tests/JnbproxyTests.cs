/*
 * Runs jnbproxy.exe under mono as a child process, exactly as a user would, and checks its
 * combined console output against the exe's own localized messages and the jars it writes. The
 * Demo classes live in this test assembly, which is handed to the tool with /al. Each test works
 * in a fresh random temp directory: classFile writes the class list there, run starts the tool,
 * and jarEntry reads back one proxy. compile and append build the inputs for the error-path and
 * Java-side tests.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Microsoft.CSharp;
using Xunit;

namespace Demo
{
    /// <summary>A .NET class to make Java proxies of.</summary>
    public class Widget : IDisposable
    {
        /// <summary>
        /// WritesAJarWithAProxyPerClass expects this value after " = " in the Size field line of
        /// the Widget proxy.
        /// </summary>
        public const int Size = 3;

        /// <summary>
        /// This parameter and Name are the only members of type string, so they are how
        /// System.String gets into the expected supporting classes.
        /// </summary>
        public Widget(string name)
        {
        }

        public string Name { get; set; }

        /// <summary>
        /// Returning Part is how Demo.Part is reached as a supporting class; the expected proxy
        /// line is "method public Demo.Part GetPart(System.Int32 index)".
        /// </summary>
        public Part GetPart(int index)
        {
            return new Part();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Has no members, so its proxy holds only the declaration and the reference/value line.
    /// </summary>
    public class Part
    {
    }
}

namespace RenraDor.Tests
{
    /// <summary>
    /// Runs jnbproxy.exe under Mono as its users do, on files that the test writes.
    /// </summary>
    public class JnbproxyTests
    {
        /// <summary>
        /// The tests expect jnbproxy.exe to be copied next to the test assembly.
        /// </summary>
        private static readonly string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "jnbproxy.exe");
        /// <summary>
        /// The test assembly itself, which carries the Demo classes.
        /// </summary>
        private static readonly string demo = typeof(Demo.Widget).Assembly.Location;
        /// <summary>
        /// Expected texts come from the exe's own resources, so the tests do not depend on the
        /// wording of any message.
        /// </summary>
        private static readonly ResourceManager messages = new ResourceManager("jnbproxy.jnbproxyMessages", Assembly.LoadFrom(exe));
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own directory.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// For example, message(37, "No.Such.Class") formats resource JNBPROXY_37 with that name as
        /// {0}.
        /// </summary>
        private static string message(int n, params object[] args)
        {
            return String.Format(messages.GetString("JNBPROXY_" + n), args);
        }

        /// <summary>
        /// Always the same file name, so a second call overwrites the first;
        /// ErrorPathsReportTheirCause relies on this when it rewrites the list.
        /// </summary>
        private string classFile(string text)
        {
            string path = Path.Combine(dir, "classes.txt");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Each argument is wrapped in double quotes. Stdout is read to the end and then stderr, so
        /// the result is stdout followed by stderr, and Contains checks match a message in either
        /// stream.
        /// </summary>
        private static string run(params string[] args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + String.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process process = Process.Start(psi))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000), output);
                return output;
            }
        }

        /// <summary>
        /// The name uses '/' separators, as in "Demo/Widget.class"; an absent entry fails the test
        /// and names the jar.
        /// </summary>
        private string jarEntry(string jar, string name)
        {
            using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(dir, jar)))
            {
                ZipArchiveEntry entry = archive.GetEntry(name);
                Assert.True(entry != null, name + " is not in " + jar);
                return new StreamReader(entry.Open()).ReadToEnd();
            }
        }

        [Fact]
        public void AnyRunButTheJavaToNetClassFileRunIsRefusedTheLicence()
        {
            // The Java-to-.NET direction, with the class named on the command line.
            string output = run("/pd", "n2j", "/cp", "app.jar", "java.lang.String");
            Assert.Contains(message(1), output);
            Assert.Contains(message(2), output);
            Assert.DoesNotContain(message(59), output);

            string classes = classFile("Demo.Widget\n");
            // Each set breaks the option rules in one way: a repeated /pd, /n followed by another
            // option instead of its value, and a class given both in the /cf file and on the
            // command line.
            foreach (string[] args in new[] {
                new[] { "/pd", "j2n", "/pd", "n2j", "/cf", classes, "/al", demo, "/ls" },
                new[] { "/n", "/pd", "j2n", "/cf", classes },
                new[] { "/cf", classes, "Demo.Widget", "/pd", "j2n" } })
            {
                output = run(args);
                Assert.Contains(message(58) + " Option /", output);
                Assert.DoesNotContain(message(59), output);
            }
        }

        [Fact]
        public void HelpPrintsTheUsageInOrder()
        {
            string output = run("/pd", "j2n", "/cf", classFile("Demo.Widget"), "/help");
            int at = 0;
            // Each search starts where the previous message was found, so a message that appears
            // earlier than the one before it fails the test.
            foreach (int n in new[] { 6, 7, 8, 9, 10, 11, 12, 63, 13, 14, 15, 16, 60, 17, 19, 20, 21, 22, 23, 30, 24, 25, 26, 27, 28, 29, 31, 32, 33 })
            {
                at = output.IndexOf(message(n), at, StringComparison.Ordinal);
                Assert.True(at >= 0, "JNBPROXY_" + n + " missing or out of order in:\n" + output);
            }
        }

        [Fact]
        public void ListsClassesWithTheirSupportingClasses()
        {
            // One class that exists and one that does not; the second must be reported by name
            // with message 37.
            string classes = classFile("Demo.Widget\nNo.Such.Class\n");
            string output = run("/pd", "j2n", "/cf", classes, "/al", demo, "/ls");
            Assert.Contains(message(42), output);
            Assert.Contains(message(37, "No.Such.Class"), output);
            foreach (string name in new[] { "Demo.Widget", "System.Object", "System.IDisposable", "Demo.Part", "System.String" })
            {
                // The trailing newline makes each name match only as the end of a line, not as a
                // prefix of a longer name.
                Assert.Contains(name + Environment.NewLine, output);
            }

            // With /ns the interface is still listed but Demo.Part, reached only through GetPart,
            // is not.
            output = run("/pd", "j2n", "/cf", classes, "/al", demo, "/ns", "/ls");
            Assert.Contains("System.IDisposable" + Environment.NewLine, output);
            Assert.DoesNotContain("Demo.Part" + Environment.NewLine, output);
        }

        [Fact]
        public void WritesAJarWithAProxyPerClass()
        {
            // The class list gives each class options after its name ("f t" and "m"); the proxies
            // below expect FULL_VALUE with thread-true and REF.
            string output = run("/pd", "j2n", "/cf", classFile("Demo.Widget f t\nDemo.Part m\n"), "/al", demo, "/nj", "/d", dir, "/n", "Proxies");
            Assert.Contains(message(41, "Demo.Part"), output);

            string widget = jarEntry("Proxies.jar", "Demo/Widget.class");
            Assert.StartsWith("class Demo.Widget extends System.Object implements System.IDisposable\nFULL_VALUE thread-true\n", widget);
            Assert.Contains("method public Demo.Part GetPart(System.Int32 index)", widget);
            Assert.Contains("field public static final System.Int32 Size = 3", widget);
            Assert.Contains("property public System.String Name get set", widget);
            Assert.StartsWith("class Demo.Part extends System.Object\nREF\n", jarEntry("Proxies.jar", "Demo/Part.class"));
            // Called only to assert that the supporting interface got its own entry.
            jarEntry("Proxies.jar", "System/IDisposable.class");
        }

        [Fact]
        public void SharedMemoryStartsTheJvmThroughTheSink()
        {
            string classes = classFile("Demo.Widget r\n");
            // An empty file is enough: only the jar written by the first run is checked.
            string jvm = Path.Combine(dir, "libjvm.so");
            File.WriteAllText(jvm, "");
            run("/pd", "j2n", "/cf", classes, "/al", demo, "/pro", "sm", "/jvm", jvm, "/d", dir, "/n", "Shared");
            Assert.StartsWith("class Demo.Widget", jarEntry("Shared.jar", "Demo/Widget.class"));

            // A /jvm path that does not exist must produce message 48 and no jar.
            string output = run("/pd", "j2n", "/cf", classes, "/al", demo, "/pro", "sm", "/jvm", Path.Combine(dir, "no-jvm"), "/d", dir, "/n", "None");
            Assert.Contains(message(48), output);
            Assert.False(File.Exists(Path.Combine(dir, "None.jar")));
        }

        [Fact]
        public void ErrorPathsReportTheirCause()
        {
            string classes = classFile("Demo.Widget\n");
            Assert.Contains(message(58) + " Unknown option /bogus.", run("/pd", "j2n", "/cf", classes, "/bogus"));
            Assert.Contains(message(58) + " Option /d needs a value.", run("/pd", "j2n", "/cf", classes, "/d"));

            // Ends with /java so that append can add the Java executable as its value: a missing
            // file gives message 46, and /bin/true gives message 49.
            string[] javaSide = { "/pd", "j2n", "/cf", classes, "/al", demo, "/d", dir, "/n", "P", "/cp", "app.jar", "/jp", Path.Combine(dir, "jnbcore.jar"), "/bp", "bcel.jar", "/java" };
            Assert.Contains(message(46, "/"), run(append(javaSide, Path.Combine(dir, "no-java"))));
            Assert.Contains(message(49), run(append(javaSide, "/bin/true")));

            // Ans.User's method takes a class of B.dll, which is gone: that class is reported once, the others go on
            string b = compile("B", "namespace Dep { public class Thing {} }");
            // A.dll references B.dll; deleting B.dll makes Ans.User's parameter type unresolvable,
            // while Ans.Plain does not depend on B.
            string a = compile("A", "namespace Ans { public class User { public void Use(Dep.Thing t) {} } public class Plain { public int Count() { return 1; } } }", b);
            File.Delete(b);
            // Ans.User is listed twice to check that it is reported only once in the list.
            classes = classFile("Ans.User\nAns.Plain\nAns.User\n");
            string missing = "B, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null";
            string output = run("/pd", "j2n", "/cf", classes, "/al", a, "/ls");
            Assert.Contains(message(39, "Ans.User", missing), output);
            // Ans.Plain followed directly by System.Object shows that Ans.User is left out of the
            // list.
            Assert.Contains(message(42) + Environment.NewLine + "Ans.Plain" + Environment.NewLine + "System.Object" + Environment.NewLine, output);
            output = run("/pd", "j2n", "/cf", classes, "/al", a, "/nj", "/d", dir, "/n", "P1");
            Assert.Contains(message(55) + Environment.NewLine + message(40, "Ans.User", missing), output);
            Assert.Equal(2, Regex.Matches(output, Regex.Escape(message(40, "Ans.User", missing))).Count);    // when met, and in the list
            jarEntry("P1.jar", "Ans/Plain.class");
        }

        private string compile(string name, string source, params string[] references)
        {
            // CompilerResults.Errors also holds warnings, so a warning fails this helper as well.
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(references, Path.Combine(dir, name + ".dll")), source);
            Assert.Empty(results.Errors);
            return results.PathToAssembly;
        }

        [Fact]
        public void OverTcpTheJavaSideIsReadyWhenItsPortAcceptsAConnection()
        {
            string java = Path.Combine(dir, "java");
            // A fake java that never listens and exits after 4 seconds; the test's own listener
            // plays its port.
            File.WriteAllText(java, "#!/bin/sh\nsleep 4\n");
            Process.Start("chmod", "+x \"" + java + "\"").WaitForExit();
            // Port 0 lets the system pick a free port, which is then passed with /port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            string[] args = { "/pd", "j2n", "/cf", classFile("Demo.Widget\n"), "/al", demo, "/d", dir, "/n", "P", "/pro", "b", "/host", "localhost",
                "/port", port, "/cp", "app.jar", "/jp", Path.Combine(dir, "jnbcore.jar"), "/bp", "bcel.jar", "/java", java };
            try
            {
                run(args);
                Assert.StartsWith("class Demo.Widget", jarEntry("P.jar", "Demo/Widget.class"));
            }
            finally
            {
                listener.Stop();
            }
            // Removes the first jar so that the check below sees whether the second run wrote one
            // after the listener was stopped.
            File.Delete(Path.Combine(dir, "P.jar"));
            Assert.Contains(message(49), run(args));
            Assert.False(File.Exists(Path.Combine(dir, "P.jar")));
        }

        /// <summary>
        /// For example, the 17 javaSide arguments plus a path give 18, with the path as the value
        /// of /java.
        /// </summary>
        private static string[] append(string[] args, string last)
        {
            string[] all = new string[args.Length + 1];
            args.CopyTo(all, 0);
            all[args.Length] = last;
            return all;
        }
    }
}
