/*
 * Runs the command-line proxy generator from start to finish. It checks the proxy manager, parses
 * the options, and builds a class tree of the requested classes. For the j2net direction the tree
 * is built from .NET assemblies loaded into a separate AppDomain, before any Java connection
 * exists. For net2j the tree is built through the Java side once it is connected. Along the way it
 * configures remoting, may launch java.exe, connects through JavaSide, and hands the class list to
 * generateProxies or generateJavaProxies. The refValueMap and threadTrue tables are filled from an
 * optional class file. The launched process's output streams are shared through static fields with
 * two poller threads, which Main stops by setting the halt flags on most of its exit paths.
 */
using com.renrador.jnbshare;
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting;
using System.IO;
using System.Diagnostics;
using System.Threading;
using com.renrador.jnbcore;
using com.renrador.jnbproxy.proxym;

namespace com.renrador.jnbproxy
{
    /// <summary>
    /// This is the main entry point for the proxy generator.  After parsing the options, the proxy
    /// generator will take care of doing the following:
    /// 1) start the Java Side
    /// 2) connect to the Java Side
    /// 3) get information about each class that it needs to proxy
    /// 4) find classes that are related to the classes to be proxied (ie super/sub classes etc.)
    /// 5) write out source code for the proxies
    /// 6) compile that source code
    /// 7) shutdown the Java Side
    /// 
    /// Important: DO NOT REFER to any other assembly other than mscorlib, System, RenraDor.JNBShare, and jnbpcommon
    /// from this class.  The reason for this is that it runs in a separate AppDomain to which those dependencies are
    /// copied to by the setup/build executable.  If you refer to other assemblies, there can be a problem where Fusion
    /// will try to find the dependent assemblies in the wrong place (the main directory) and, if they can't be located
    /// there, it will shutdown the proxy gen process.
    /// </summary>
    public class JNBProxy
    {
        /// <summary>
        /// Passed to JavaSide.waitUntilReady as its interval argument, together with numTries, when
        /// Main checks that the connected Java side is ready.
        /// </summary>
        private static int sleepInterval = 2000;
        /// <summary>
        /// Passed to JavaSide.waitUntilReady as its retry count, together with sleepInterval.
        /// </summary>
        private static int numTries = 6;
        /// <summary>
        /// Standard output of the launched Java process. Main assigns it before pollingThread
        /// starts, because javaOutputPoller reads it on its first loop.
        /// </summary>
        private static StreamReader read = null;
        /// <summary>
        /// Standard error of the launched Java process, assigned in Main before errorPollingThread
        /// starts and read only by javaErrorPoller.
        /// </summary>
        private static StreamReader error = null;
        /// <summary>
        /// Stop flag for javaOutputPoller, checked once per loop pass. Main clears it just before
        /// starting the thread and sets it on its exit paths.
        /// </summary>
        private static bool readHalt = false;
        /// <summary>
        /// Stop flag for javaErrorPoller, handled the same way as readHalt but for the error
        /// stream.
        /// </summary>
        private static bool errorHalt = false;
	    /// <summary>
	    /// Created in Main right after the Java process starts; the finally block of Main aborts
	    /// whichever of the two is still alive.
	    /// </summary>
	    private static Thread pollingThread, errorPollingThread;
        /// <summary>
        /// Walks down InnerException for as long as the current exception is a
        /// TypeInitializationException and returns the first cause that is not one, or null if the
        /// chain ends first. Example: a TypeInitializationException wrapping another one that wraps
        /// an InvalidLicenseException returns the license exception.
        /// </summary>
        private static System.Exception unwindException(TypeInitializationException ex)
        {
            // Starts at the outer exception itself, so a chain made only of
            // TypeInitializationExceptions ends with null rather than the last wrapper.
            System.Exception cause = ex;

            while (cause != null && cause is TypeInitializationException)
            {
                cause = cause.InnerException;
            }
            return cause;
        }
		
        /// <summary>
        /// Characters that separate a class name from its option letters in a class-file line.
        /// Example: "java.util.Date\tf t" splits at the tab into the name "java.util.Date" and the
        /// options "f t".
        /// </summary>
        private static char[] refValSeparators = { ' ', '\t' };

        /// <summary>
        /// The main entry point for the proxygen.
        /// </summary>
        /// <param name="args">Represents the command line arguments that
		/// istantiate the various ProxyGen functions.
		/// </param>
        public static void Main(string[] args)
        {
            // Declared outside the try so the catch blocks and the finally block can kill the Java
            // process if it is still running.
            Process javaProcess = null;
            // Maps a class name to the ReferenceValueOptions chosen on its class-file line. It is
            // filled only when a class file is used; classes not in it are registered as REF by
            // generateProxies and generateJavaProxies.
            Hashtable refValueMap = new Hashtable();
            // Maps a class name to whether its class-file line carried a 't'. It is read through
            // isThreadTrue for Java proxies and passed as-is to ProxyAssembly for .NET proxies.
            Hashtable threadTrue = new Hashtable();
            // Keys of load failures already reported, so a class or message that fails repeatedly
            // is printed only once. The whole list is printed again as a summary after generation.
            ArrayList alreadyEncounteredExceptions = new ArrayList();
            try
            {
                // The final list of classes to generate, supporting classes included. It is set by
                // either direction's class-tree step before generation uses it.
                string[] listResults = null;

                // contains is true only when the arguments hold both "/cf" and "/pd j2n". In that
                // case AFlag.flag is set and the two proxy-manager gate checks below are skipped.
                bool isContains = contains(args);
                if (isContains)
                    AFlag.flag = true;

                // Get the options
                Options options;
                AppDomain assembliesAppDomain = null;
                IClassTree assembliesClassTree = null;

                JavaSide javaSide;

                try
                {
                    // These proxy-manager checks run before the options are parsed, so even a help
                    // request has to pass them before any usage text appears.
                    ProxyManager proxyManager = ProxyMFactory.getInstance("PProxyManager");
                    // A failed checkProxy(false) or a false canGenerate ends Main after printing
                    // the messages, unless contains(args) was true.
                    if (!isContains && !proxyManager.checkProxy(false))
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_1"));
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_2"));
                        return;
                    }
                    if (!isContains && !proxyManager.canGenerate())
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_3"));
                        return;
                    }
                    StandardIO.Out.WriteLine(proxyManager.getInfo());
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    // Builds the drive root from the system directory and appends a fixed folder
                    // under it to the printed message. Example: a system directory of
                    // C:\Windows\system32 gives the root C:\.
                    string systemRoot = System.Environment.SystemDirectory;
                    string rootDrive = System.IO.Path.GetPathRoot(systemRoot);
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_4"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_5"));
                    StandardIO.Out.WriteLine(rootDrive + "Documents and Settings\\All Users\\Application Data\\Microsoft\\Crypto\\RSA\\MachineKeys");
                    return;
                }
                catch (TypeInitializationException tie)
                {
                    // Only a failure in ProxyMFactory's static initialization is inspected here;
                    // any other TypeInitializationException is rethrown to the outer catch, which
                    // logs it and kills the process.
                    if (tie.TypeName == "com.renrador.jnbproxy.proxym.ProxyMFactory")
                    {
                        // The cryptographic cause is looked for exactly two levels down (wrapper,
                        // then its inner, then that inner's inner). A cause at any other depth is
                        // rethrown instead.
                        if (tie.InnerException != null && tie.InnerException.InnerException is System.Security.Cryptography.CryptographicException)
                        {
                            string rootDrive = System.IO.Path.GetPathRoot(System.Environment.SystemDirectory);
                            System.Console.WriteLine(Messages.getMessage("JNBPROXY_4") + " " + Messages.getMessage("JNBPROXY_5") + rootDrive + "Documents and Settings\\All Users\\Application Data\\Microsoft\\Crypto\\RSA\\MachineKeys", "Error");
                            return;
                        }
                        else
                        {
                            throw tie;
                        }
                    }
                    else
                    {
                        throw tie;
                    }
                }

                // Parsing may throw OptionsException, which the outer catch reports before killing
                // the Java process and this process.
                options = new Options(args);

                // If we are missing an option, print the helpful usage info
                if (options.Help || options.EmptyCmdLine || (!options.Help && options.ClassFile == null && options.FirstNonoptionArg == -1))
                {
                    StandardIO.Out.WriteLine();
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_6"));
                    StandardIO.Out.WriteLine();
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_7"));
                    StandardIO.Out.WriteLine();
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_8"));
                    StandardIO.Out.WriteLine();
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_9"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_10"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_11"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_12"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_63"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_13"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_14"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_15"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_16"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_60"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_17"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_19"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_20"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_21"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_22"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_23"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_30"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_24"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_25"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_26"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_27"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_28"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_29"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_31"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_32"));
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_33"));
                    return;
                }

                // If we are generating Java proxies, then do certain initialization
                if (options.ProxyDirection == ProxyDirectionType.j2net)
                {
                    // We only want express users to generate Java proxies
                    // if JNBUILDEXPRESS is not defined
                    if (ProxyMFactory.getInstance("PProxyManager").isExpress())
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_35"));
                        return;
                    }

                    // make sure we can delete the jar file (if it exists).  This test
                    // is kind of contrived, but is here to give a more informative
                    // error message to the end user in the case of file write or lock contention.
                    try
                    {
                        // Deleting the existing jar up front turns a locked or read-only file into
                        // an early message instead of a failure after all the work. It is skipped
                        // when only listing support classes or when the directory or assembly name
                        // is absent. File.Delete does not throw for a file that does not exist.
                        if (!options.ListSupportClasses && options.Directory != null && options.AssemblyName != null)
                        {
                            File.Delete(Path.Combine(options.Directory, options.AssemblyName + ".jar"));
                        }
                    }
                    catch (Exception)
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_36"));
                        return;
                    }

                    // setup the assemblies AppDomain
                    assembliesAppDomain = AppDomain.CreateDomain("dotNetAssemblies");
                    // Creates DotNetAssemblies inside the new domain from the jnbpcommon assembly
                    // and returns a proxy to it, so loadAssemblies runs in that domain and the
                    // user assemblies never load into the default one.
                    DotNetAssemblies dotNetAssemblies = (DotNetAssemblies)assembliesAppDomain.CreateInstanceAndUnwrap("jnbpcommon", "com.renrador.jnbproxy.DotNetAssemblies");
                    dotNetAssemblies.loadAssemblies(options.AssemblyList);      // this will check and make sure none of the assemblies are null

                    // setup the assemblies class tree
                    assembliesClassTree = ClassTreeFactory.createClassTree(CIOrigination.net, assembliesAppDomain);
                    // Without a class file, every argument from FirstNonoptionArg to the end is a
                    // class name. Supporting classes are pulled in unless NoSupportingClasses is
                    // set.
                    if (options.ClassFile == null)
                    {
                        for (int i = options.FirstNonoptionArg; i < args.Length; i++)
                        {
                            try
                            {
                                // A failure on one name is reported and the loop moves on to the
                                // next name, so one bad class does not stop the others.
                                assembliesClassTree.addClass(args[i], !options.NoSupportingClasses);
                            }
                            catch (ClassNotFoundException)
                            {
                                // The key checked and stored for this error is the class name
                                // itself.
                                if (!alreadyEncounteredExceptions.Contains(args[i]))
                                {
                                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), args[i]);
                                    alreadyEncounteredExceptions.Add(args[i]);
                                }
                            }
                            catch (UnsupportedClassVersionError uce)
                            {
                                // Version and verify errors are keyed by their message, so two
                                // classes failing with the same message are reported once.
                                if (!alreadyEncounteredExceptions.Contains(uce.Message))
                                {
                                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_38"), uce.Message);
                                    alreadyEncounteredExceptions.Add(uce.Message);
                                }
                            }
                            catch (VerifyError ve)
                            {
                                if (!alreadyEncounteredExceptions.Contains(ve.Message))
                                {
                                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_61"), ve.Message);
                                    alreadyEncounteredExceptions.Add(ve.Message);
                                }
                            }
                            catch (IncompatibleClassChangeError ince)
                            {
                                if (!alreadyEncounteredExceptions.Contains(args[i]))
                                {
                                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_62"), args[i], ince.Message);
                                    alreadyEncounteredExceptions.Add(args[i]);
                                }
                            }
                            catch (MissingTypeException)
                            {
                                if (!alreadyEncounteredExceptions.Contains(args[i]))
                                {
                                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), args[i]);
                                    alreadyEncounteredExceptions.Add(args[i]);
                                }
                            }
                            catch (NoClassDefFoundError noclass)
                            {
                                // Java gives class names with slashes. Example: "org/x/Foo"
                                // becomes "org.x.Foo", so the key and the printed name use dots
                                // like the other entries.
                                string msg = noclass.JavaExceptionMessage.Replace('/', '.');
                                if (!alreadyEncounteredExceptions.Contains(msg))
                                {
                                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), msg);
                                    alreadyEncounteredExceptions.Add(msg);
                                }
                            }
                            catch (FileNotFoundException fnfe)
                            {
                                // The duplicate key is message JNBPROXY_40 formatted with the
                                // class and file, while the printed line uses JNBPROXY_39. The
                                // stored key string is what the final summary shows.
                                if (!alreadyEncounteredExceptions.Contains(String.Format(Messages.getMessage("JNBPROXY_40"), args[i], fnfe.FileName)))
                                {
                                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_39"), args[i], fnfe.FileName);
                                    alreadyEncounteredExceptions.Add(String.Format(Messages.getMessage("JNBPROXY_40"), args[i], fnfe.FileName));
                                }
                            }
                        }
                    }

                    else
                    {
                        // Each line of the class file is trimmed and blank lines are skipped. A
                        // line is a class name, optionally followed by a space or tab and option
                        // letters.
                        StreamReader sr = new StreamReader(File.OpenRead(options.ClassFile));

                        // Read through the class file and proxy base classes listed inside
                        string line = sr.ReadLine();
                        if (line != null)
                            line = line.Trim();
                        while (line != null)
                        {
                            if (line != "")
                            {
                                ReferenceValueOptions refValOption;
                                bool threadTrueOption;

                                // The first space or tab ends the class name; -1 means a bare
                                // name, which gets REF and no thread flag.
                                int refValStart = line.IndexOfAny(refValSeparators);

                                if (refValStart == -1)
                                {
                                    refValOption = ReferenceValueOptions.REF;
                                    threadTrueOption = false;
                                }
                                else
                                {
                                    string currLine = line;
                                    // The line is cut back to just the name, so the maps and
                                    // addClass see the name without its option letters.
                                    line = currLine.Substring(0, refValStart);
                                    string rest = currLine.Substring(refValStart).Trim();


                                    // The letters are tested in the fixed order r, f, m wherever
                                    // they appear, and unknown letters fall back to REF. Example:
                                    // "fr" gives REF because 'r' is tested first. An 'm' counts
                                    // only when DotNetClassInfo.isMappable accepts the name;
                                    // otherwise REF is used and a warning is printed.
                                    if (rest.IndexOf('r') != -1) refValOption = ReferenceValueOptions.REF;
                                    else if (rest.IndexOf('f') != -1) refValOption = ReferenceValueOptions.FULL_VALUE;
                                    else if (rest.IndexOf('m') != -1)
                                    {
                                        if (DotNetClassInfo.isMappable(line))
                                        {
                                            refValOption = ReferenceValueOptions.MAPPED;
                                        }
                                        else
                                        {
                                            refValOption = ReferenceValueOptions.REF;
                                            StandardIO.Out.WriteLine(String.Format(Messages.getMessage("JNBPROXY_41"), line));
                                        }
                                    }
                                    else refValOption = ReferenceValueOptions.REF;

                                    // The 't' letter is independent of the reference/value choice.
                                    // Example: "f t" yields FULL_VALUE and a true thread flag.
                                    if (rest.IndexOf('t') != -1) threadTrueOption = true;
                                    else threadTrueOption = false;
                                }

                                // A class listed twice keeps the options of its last line, because
                                // later writes overwrite the same key.
                                refValueMap[line] = refValOption;
                                threadTrue[line] = threadTrueOption;

                                try
                                {
                                    // Handled like the argument loop, except that
                                    // MissingTypeException here is keyed and printed by its
                                    // message instead of the line's name.
                                    assembliesClassTree.addClass(line, !options.NoSupportingClasses);
                                }
                                catch (ClassNotFoundException)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(line))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), line);
                                        alreadyEncounteredExceptions.Add(line);
                                    }
                                }
                                catch (UnsupportedClassVersionError uce)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(uce.Message))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_38"), uce.Message);
                                        alreadyEncounteredExceptions.Add(uce.Message);
                                    }
                                }
                                catch (IncompatibleClassChangeError ince)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(line))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_62"), line, ince.Message);
                                        alreadyEncounteredExceptions.Add(line);
                                    }
                                }
                                catch (VerifyError ve)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(ve.Message))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_61"), ve.Message);
                                        alreadyEncounteredExceptions.Add(ve.Message);
                                    }
                                }
                                catch (NoClassDefFoundError noclass)
                                {
                                    string msg = noclass.JavaExceptionMessage.Replace('/', '.');
                                    if (!alreadyEncounteredExceptions.Contains(msg))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), msg);
                                        alreadyEncounteredExceptions.Add(msg);
                                    }
                                }

                                catch (MissingTypeException mte)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(mte.Message))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), mte.Message);
                                        alreadyEncounteredExceptions.Add(mte.Message);
                                    }
                                }
                                catch (FileNotFoundException fnfe)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(String.Format(Messages.getMessage("JNBPROXY_40"), line, fnfe.FileName)))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_39"), line, fnfe.FileName);
                                        alreadyEncounteredExceptions.Add(String.Format(Messages.getMessage("JNBPROXY_40"), line, fnfe.FileName));
                                    }
                                }
                            }
                            line = sr.ReadLine();
                            if (line != null)
                                line = line.Trim();
                        }

                        // The reader is closed only after the loop finishes normally.
                        sr.Close();
                    }

                    // Get the list of supporting classes
                    listResults = assembliesClassTree.printSupportingClasses();

                    // When only listing support classes, Main prints the list and stops. Java has
                    // not been started in this direction, so setting the halt flags is all the
                    // cleanup needed.
                    if (options.ListSupportClasses)
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_42"));
                        for (int i = 0; i < listResults.Length; i++)
                        {
                            StandardIO.Out.WriteLine(listResults[i]);
                        }

                        readHalt = true;
                        errorHalt = true;
                        return;
                    }
                }

                // Shared memory loads the JVM from the Jvm option inside this process, so
                // needJavaSide returns false and no java.exe is launched for it.
                if (!options.HasNoProtocol && options.Protocol == JavaScheme.SHAREDMEM)
                {

                    // A 64-bit process cannot load a 32-bit jvm.dll, which is detected by "(x86)"
                    // in the Jvm path. Main stops with a warning instead of failing inside the
                    // remoting setup.
                    if (X64Check.Is64Bit() && options.Jvm != null && options.Jvm.IndexOf("(x86)") != -1)
                    {
                        StandardIO.Out.WriteLine("Warning: The proxy generation tool runs as a 64-bit application on 64-bit systems. If you want to use shared memory when generating proxies, you will need "
                            + "to choose a jvm.dll from a 64-bit Java. If you wish to use tcp/binary communications, you can use a java.exe from either a 32-bit or a 64-bit Java.");
                        return;
                    }
                    try
                    {
                        // A JavaMem value becomes a JVM option. Example: "512m" is passed as
                        // "-Xmx512m".
                        if (options.JavaMem != null && !("".Equals(options.JavaMem)))
                        {
                            JNBRemotingConfiguration.specifyRemotingConfiguration(JavaScheme.SHAREDMEM, options.Jvm, options.JnbcorePath, options.BcelPath, options.ClassPath, new string[] {"-Xmx" + options.JavaMem});
                        }
                        else
                        {
                            JNBRemotingConfiguration.specifyRemotingConfiguration(JavaScheme.SHAREDMEM, options.Jvm, options.JnbcorePath, options.BcelPath, options.ClassPath);
                        }
                    }
                    catch (RemotingException re)
                    {
                        StandardIO.Out.WriteLine(re.Message);
                        return;
                    }
                }
                else if (!options.HasNoProtocol)
                {
                    try
                    {
                        // For tcp or http only the protocol, host and port are given; the
                        // remaining configuration arguments are left false or null.
                        JNBRemotingConfiguration.specifyRemotingConfiguration(options.Protocol, options.Host, options.Port, false, null, null, null, null);
                    }
                    catch (RemotingException re)
                    {
                        StandardIO.Out.WriteLine(re.Message);
                        return;
                    }
                }

                // start the Java Side proccess
                if (needJavaSide(options))
                {
                    string classpath = null;
                    string propsPath = null;
                    string types = null;
                    try
                    {
                        // combinePaths throws MissingClasspathException with no class path, and
                        // getPropsPath throws MissingPropspathException when no properties folder
                        // can be worked out. Both are reported below.
                        classpath = combinePaths(options.JnbcorePath, options.BcelPath, options.ClassPath);
                        // With no protocol given, the Java side is configured by a properties
                        // file; otherwise by "/p" settings for the server type and port on its
                        // command line.
                        if (options.HasNoProtocol)
                        {
                            propsPath = getPropsPath(options.PropsPath, options.JnbcorePath);
                        }
                        else
                        {
                            // Any protocol other than TCP is passed as http. Shared memory never
                            // reaches this point, because needJavaSide is false for it.
                            if (options.Protocol == JavaScheme.TCP)
                                types = "/p javaSide.serverType=tcp";
                            else
                                types = "/p javaSide.serverType=http";

                            try
                            {
                                // Reading Port is wrapped separately because its getter can throw
                                // OptionsException, which is printed here instead of reaching the
                                // outer handler that kills the process.
                                types += " /p javaSide.port=" + options.Port;
                            }
                            catch (OptionsException oe)
                            {
                                StandardIO.Out.WriteLine(oe.Message);
                                return;
                            }
                        }
                    }
                    catch (MissingClasspathException)
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_43"));
                        return;
                    }
                    catch (MissingPropspathException)
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_44"));
                        return;
                    }

                    // Start the Java Side
                    String extraArgs = "";
                    // The same "-Xmx" setting used for shared memory, placed after the class path
                    // and before the main class name.
                    if (options.JavaMem != null && !("".Equals(options.JavaMem)))
                    {
                        extraArgs += " -Xmx" + options.JavaMem;
                    }
                    try
                    {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_45"));
                        ProcessStartInfo psi = new ProcessStartInfo();
                        // Without a JavaPath option, the bare name java.exe is started.
                        if (options.JavaPath != null)
                            psi.FileName = options.JavaPath;
                        else
                            psi.FileName = "java.exe";
                        if (options.HasNoProtocol)
                        {
                            // SSL and its warning are turned off for this run, and
                            // "\jnbcore.properties" is appended to the folder from getPropsPath.
                            psi.Arguments = "-DjavaSide.useSSL=false -DjavaSide.warnNoSSL=false -cp " + classpath + extraArgs + " com.renrador.jnbcore.JNBMain /props \"" + propsPath + "\\jnbcore.properties\"";
                        }
                        else
                        {
                            psi.Arguments = "-DjavaSide.useSSL=false -DjavaSide.warnNoSSL=false -cp " + classpath + extraArgs + " com.renrador.jnbcore.JNBMain " + types;
                        }
                        // UseShellExecute must be false for the output streams to be redirected.
                        // Both streams are redirected so the pollers can relay Java's output
                        // without a console window.
                        psi.UseShellExecute = false;
                        psi.RedirectStandardOutput = true;
                        psi.RedirectStandardError = true;
                        psi.WorkingDirectory = options.WorkingDirectory;
                        psi.CreateNoWindow = true;
                        javaProcess = Process.Start(psi);
                        // The readers are stored and the halt flags cleared before the threads
                        // start, since each poller reads these statics as soon as it runs.
                        read = javaProcess.StandardOutput;
                        error = javaProcess.StandardError;
                        readHalt = false;
                        errorHalt = false;
                        pollingThread = new Thread(javaOutputPoller);
                        pollingThread.Start();
                        errorPollingThread = new Thread(javaErrorPoller);
                        errorPollingThread.Start();
                        // A short pause gives the new JVM time to start before the connection
                        // attempt below.
                        Thread.Sleep(500);
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // A Win32Exception means the executable could not be started; the message
                        // is formatted with the system drive root.
                        string javaDrive = System.IO.Path.GetPathRoot(System.Environment.SystemDirectory + System.IO.Path.DirectorySeparatorChar);
                        StandardIO.Out.WriteLine(String.Format(Messages.getMessage("JNBPROXY_46"), javaDrive));
                        return;
                    }
                    catch (System.InvalidOperationException ioe) {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_47") + " " + ioe.Message);
                        return;
                    }
                }

                // connect to the Java Side
                // If the connection fails, we can't continue
                try
                {
                    // Connects using the remoting configuration set above or the defaults. On
                    // failure, the launched process is killed and the pollers are told to stop.
                    javaSide = JavaSide.getInstance();
                }
                catch (JavaSideInitializationException)
                {
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_48"));

                    if (javaProcess != null && !javaProcess.HasExited)
                    {
                        javaProcess.Kill();
                        javaProcess = null;
                    }
                    readHalt = true;
                    errorHalt = true;
                    return;
                }

                // Make sure the connections is valid and that the Java jvm is running before we
                // try to do anything with the .net assemblies AppDomain
                bool jvmReady = javaSide.waitUntilReady(sleepInterval, numTries);
                // Main stops only when a launched Java process was expected (not NoJava and not
                // shared memory) and either readiness failed or the process is missing or has
                // already exited.
                if (!options.NoJava && (options.HasNoProtocol || options.Protocol != JavaScheme.SHAREDMEM)
                    && (!jvmReady || javaProcess == null || javaProcess.HasExited))
                {
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_49"));

                    readHalt = true;
                    errorHalt = true;
                    return;
                 }

                // Set up the class tree
                if (options.ProxyDirection == ProxyDirectionType.net2j)
                {
                    // Any earlier tree is discarded; in this direction the tree is built through
                    // the now-connected Java side.
                    assembliesClassTree = null;
                    try
                    {
                        assembliesClassTree = new ClassTree();
                        if (options.ClassFile == null)
                        {
                            // Same argument loop as the j2net direction, without the
                            // MissingTypeException and FileNotFoundException handlers.
                            for (int i = options.FirstNonoptionArg; i < args.Length; i++)
                            {
                                try
                                {
                                    assembliesClassTree.addClass(args[i], !options.NoSupportingClasses);
                                }
                                catch (ClassNotFoundException)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(args[i]))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), args[i]);
                                        alreadyEncounteredExceptions.Add(args[i]);
                                    }
                                }
                                catch (NoClassDefFoundError noclass)
                                {
                                    string msg = noclass.JavaExceptionMessage.Replace('/', '.');
                                    if (!alreadyEncounteredExceptions.Contains(msg))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), msg);
                                        alreadyEncounteredExceptions.Add(msg);
                                    }
                                }
                                catch (UnsupportedClassVersionError uce)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(uce.Message))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_38"), uce.Message);
                                        alreadyEncounteredExceptions.Add(uce.Message);
                                    }
                                }
                                catch (IncompatibleClassChangeError ince)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(args[i]))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_62"), args[i], ince.Message);
                                        alreadyEncounteredExceptions.Add(args[i]);
                                    }
                                }
                                catch (VerifyError ve)
                                {
                                    if (!alreadyEncounteredExceptions.Contains(ve.Message))
                                    {
                                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_61"), ve.Message);
                                        alreadyEncounteredExceptions.Add(ve.Message);
                                    }
                                }
                            }
                        }
                        else
                        {
                            StreamReader sr = new StreamReader(File.OpenRead(options.ClassFile));

                            string line = sr.ReadLine();
                            if (line != null)
                                line = line.Trim();
                            while (line != null)
                            {
                                if (line != "")
                                {
                                    // Parsed like the j2net class file, with two differences. A
                                    // 'j' selects JSERIALIZED after r and f are tested and before
                                    // m, and mappability is checked with ClassInfo.isMappable. The
                                    // thread flag is written straight into threadTrue.
                                    ReferenceValueOptions refValOption = ReferenceValueOptions.REF;

                                    int refValStart = line.IndexOfAny(refValSeparators);

                                    if (refValStart == -1)
                                    {
                                        refValOption = ReferenceValueOptions.REF;
                                        threadTrue[line] = false;
                                    }
                                    else
                                    {
                                        string currLine = line;
                                        line = currLine.Substring(0, refValStart);
                                        string rest = currLine.Substring(refValStart).Trim();

                                        if (rest.IndexOf('r') != -1) refValOption = ReferenceValueOptions.REF;
                                        else if (rest.IndexOf('f') != -1) refValOption = ReferenceValueOptions.FULL_VALUE;
                                        else if (rest.IndexOf('j') != -1) refValOption = ReferenceValueOptions.JSERIALIZED;
                                        else if (rest.IndexOf('m') != -1)
                                        {
                                            if (ClassInfo.isMappable(line))
                                            {
                                                refValOption = ReferenceValueOptions.MAPPED;
                                            }
                                            else
                                            {
                                                refValOption = ReferenceValueOptions.REF;
                                                // The name is passed as a format argument here
                                                // rather than through String.Format, with the same
                                                // printed result.
                                                StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_41"), line);
                                            }
                                        }
                                        else refValOption = ReferenceValueOptions.REF;

                                        if (rest.IndexOf('t') != -1) threadTrue[line] = true;
                                        else threadTrue[line] = false;
                                    }

                                    refValueMap[line] = refValOption;

                                    try
                                    {
                                        assembliesClassTree.addClass(line, !options.NoSupportingClasses);
                                    }
                                    catch (ClassNotFoundException)
                                    {
                                        if (!alreadyEncounteredExceptions.Contains(line))
                                        {
                                            StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), line);
                                            alreadyEncounteredExceptions.Add(line);
                                        }
                                    }
                                    catch (NoClassDefFoundError noclass)
                                    {
                                        string msg = noclass.JavaExceptionMessage.Replace('/', '.');
                                        if (!alreadyEncounteredExceptions.Contains(msg))
                                        {
                                            StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_37"), msg);
                                            alreadyEncounteredExceptions.Add(msg);
                                        }
                                    }
                                    catch (UnsupportedClassVersionError uce)
                                    {
                                        if (!alreadyEncounteredExceptions.Contains(uce.Message))
                                        {
                                            StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_38"), uce.Message);
                                            alreadyEncounteredExceptions.Add(uce.Message);
                                        }
                                    }
                                    catch (VerifyError ve)
                                    {
                                        if (!alreadyEncounteredExceptions.Contains(ve.Message))
                                        {
                                            StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_61"), ve.Message);
                                            alreadyEncounteredExceptions.Add(ve.Message);
                                        }
                                    }
                                    catch (IncompatibleClassChangeError ince)
                                    {
                                        if (!alreadyEncounteredExceptions.Contains(line))
                                        {
                                            StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_62"), line, ince.Message);
                                            alreadyEncounteredExceptions.Add(line);
                                        }
                                    }
                                }
                                line = sr.ReadLine();
                                if (line != null)
                                    line = line.Trim();
                            }

                            sr.Close();
                        }

                        // Get the list of supporting classes
                        listResults = assembliesClassTree.printSupportingClasses();

                        // Same list-and-stop behavior as in the j2net direction, but here the Java
                        // side has already been started.
                        if (options.ListSupportClasses)
                        {
                            StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_42"));
                            for (int i = 0; i < listResults.Length; i++)
                            {
                                StandardIO.Out.WriteLine(listResults[i]);
                            }
                            readHalt = true;
                            errorHalt = true;
                            return;
                        }
                    }
                    catch (System.TypeInitializationException tie)
                    {                    
                        // The TypeInitializationException wrappers are unwound so a license
                        // failure deep in the chain shows its own message; any other cause gets
                        // the generic message.
                        System.Exception possibleException = unwindException(tie);
                        // If the exception is a license exception, print out the message associated
                        // with it.  Otherwise print out a generic error message.
                        if (possibleException != null && possibleException is InvalidLicenseException)
                        {
                            StandardIO.Out.WriteLine(possibleException.Message);
                        }
                        else
                        {
                            StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_50"));
                        }

                        readHalt = true;
                        errorHalt = true;
                        return;
                    }
                    catch (System.Net.Sockets.SocketException) {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_51"));
                        readHalt = true;
                        errorHalt = true;
                        return;
                    }
		            catch (System.IO.FileNotFoundException) {
                        StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_52"));
                        javaSide.close();
                        readHalt = true;
                        errorHalt = true;
                        return;
		            }
                }


                // Generate the proxies
                ArrayList missingClasses = null;
                // These stay null in the j2net direction, because generateJavaProxies returns
                // nothing, so those summaries are skipped there.
                ArrayList eeClasses = null;
                ArrayList conflictClasses = null;

                // express users are prohibit from using more than 10 classes as input for proxy generation.
                if(ProxyMFactory.getInstance("PProxyManager").isExpress() && listResults.Length > 10){
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_53"), listResults.Length, 10);
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_54"));
                    return;
                }
                
                if (options.ProxyDirection == ProxyDirectionType.net2j)
                {
                    // The three lists come from ProxyAssembly through GenProxyResult and are
                    // printed below.
                    GenProxyResult result = generateProxies(listResults, options, refValueMap, threadTrue);
                    missingClasses = result.MissingClasses;
                    eeClasses = result.EEClasses;
                    conflictClasses = result.ConflictClasses;
                }
                else
                {
                    generateJavaProxies(listResults, options, assembliesAppDomain, refValueMap, threadTrue);
                }

                // Lists classes whose names clashed with helper classes generated for proxied
                // interfaces.
                if (conflictClasses != null && conflictClasses.Count != 0)
                {
                    StandardIO.Out.WriteLine("There was a problem proxying the following classes because their names conflicted with the names of automatically generated helper classes for proxied interfaces:");
                    for (int i = 0; i < conflictClasses.Count; i++)
                    {
                        StandardIO.Out.WriteLine(conflictClasses[i]);
                    }

                }

                // Reprints every load failure key collected earlier, after the proxies have been
                // written.
                if (alreadyEncounteredExceptions.Count != 0)
                {
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_55"));
                    for (int i = 0; i < alreadyEncounteredExceptions.Count; i++)
                    {
                        StandardIO.Out.WriteLine(alreadyEncounteredExceptions[i]);
                    }
                }

                if (missingClasses != null && missingClasses.Count != 0)
                {
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_56"));
                    for (int i = 0; i < missingClasses.Count; i++)
                    {
                        StandardIO.Out.WriteLine(missingClasses[i]);
                    }
                }

                if (eeClasses != null && eeClasses.Count != 0)
                {
                    StandardIO.Out.WriteLine(Messages.getMessage("JNBPROXY_57"));
                    for (int i = 0; i < eeClasses.Count; i++)
                    {
                        StandardIO.Out.WriteLine(eeClasses[i]);
                    }
                }

                // call a final close on the Java Side.  Closing will
                // automatically shutdown the jvm.
                // stop the Java Side proccess

                if (!options.NoJava)
                {
                    // Closing the Java side ends the JVM. Waiting for the launched process keeps
                    // Main from returning while it is still shutting down. The halt flags are set
                    // only afterwards.
                    javaSide.close();
                    if (javaProcess != null)
                    {
                        javaProcess.WaitForExit();
                    }
                    readHalt = true;
                    errorHalt = true;
                }

            }

            catch (OptionsException oe)
            {
                // Prints the option error, kills the Java process if it is still running, then
                // kills this process.
                System.Console.WriteLine(Messages.getMessage("JNBPROXY_58") + " " + oe.Message);
                if (javaProcess != null && !javaProcess.HasExited)
                {
                    javaProcess.Kill();
                    javaProcess = null;
                }
                try
                {
                    // we have to manually kill the proxy gen application
                    // if we got this exception.  There may be a non-daemon thread
                    // that will not exit otherwise.
                    Process.GetCurrentProcess().Kill();
                }
                catch (System.InvalidOperationException)
                {
                }
            }


            catch (Exception e)
            {
                try
                {
                    // The exception is first given to ErrorLogger. Only if that throws does Main
                    // print the details itself.
                    ErrorLogger.logException(e);
                    System.Console.WriteLine(ErrorLogger.LogMessage);
                }
                catch (Exception)
                {
                    System.Console.WriteLine("Error generating proxies.  For assistance, please send the following data to support@renrador.example:");
                    System.Console.WriteLine();
                    // For an ObjectExceptionWrapper the Java class, message and stack trace are
                    // shown; for other exceptions the .NET type and message. The .NET stack trace
                    // and every inner exception in the chain follow in both cases.
                    if (e is ObjectExceptionWrapper)
                    {
                        ObjectExceptionWrapper oew = (ObjectExceptionWrapper)e;
                        System.Console.WriteLine("Java-side exception: " + oew.JavaExceptionClass);
                        System.Console.WriteLine("Java-side exception message: " + oew.JavaExceptionMessage);
                        System.Console.WriteLine("Java-side stack trace: " + oew.JavaStackTrace);
                    }
                    else
                    {
                        System.Console.WriteLine(".NET exception = " + e.GetType());
                        System.Console.WriteLine(".NET exception message = " + e.Message);
                    }
                    System.Console.WriteLine(".NET-side stack trace = " + e.StackTrace);

                    System.Exception innerException = e.InnerException;
                    while (innerException != null) {
                        System.Console.WriteLine("\t.NET inner exception = " + innerException.GetType());
                        System.Console.WriteLine("\t.NET exception message = " + innerException.Message);
                        System.Console.WriteLine("\t.NET-side inner exception stack trace = " + innerException.StackTrace);
                        System.Console.WriteLine("\t-------------------------------------------");
                        innerException = innerException.InnerException;
                    }
                }
                if (javaProcess != null && !javaProcess.HasExited)
                {
                    javaProcess.Kill();
                    javaProcess = null;
                }

                try
                {
                    // we have to manually kill the proxy gen application
                    // if we got this exception.  There may be a non-daemon thread
                    // that will not exit otherwise.
                    Process.GetCurrentProcess().Kill();
                }
                catch (System.InvalidOperationException)
                {
                }
            }

            finally
            {
                // stop the Java and pollingThread threads.
                try
                {
                    // Runs on every normal return. It kills a Java process that is still running
                    // and aborts any poller still alive, because pollers can be blocked in
                    // ReadLine.
                    if (javaProcess != null && !javaProcess.HasExited)
                    {
                        javaProcess.Kill();
                        javaProcess = null;
                    }
                    if (pollingThread != null && pollingThread.IsAlive)
                        pollingThread.Abort();
                    if (errorPollingThread != null && errorPollingThread.IsAlive)
                        errorPollingThread.Abort();
                }
                catch (System.InvalidOperationException)
                {
                }
            }
        }


       
        /// <summary>
        /// Indicates whether a Java proxy application needs to run.
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        private static bool needJavaSide(Options options)
        {
            // NoJava means a Java side is already running elsewhere, so nothing is launched.
            if (options.NoJava)
                return false;
            // Shared memory hosts the JVM inside this process, so no separate java.exe is needed.
            if (!options.HasNoProtocol && options.Protocol == JavaScheme.SHAREDMEM)
                return false;
            // Listing support classes in a direction other than net2j needs no Java at all.
            if (options.ProxyDirection != ProxyDirectionType.net2j && options.ListSupportClasses)
                return false;
      
            // Every other case, including HasNoProtocol, launches java.exe.
            return true;
        }
 

        /// <summary>
        /// This method polls the Java Side and prints its output to StandardIO.Out.
        /// Java output occurs when exceptions are thrown on the Java Side.
        /// </summary>
        private static void javaOutputPoller()
        {
            // Relays each line of Java's standard output to StandardIO.Out. A null from ReadLine
            // at end of stream is skipped, and the loop keeps polling until readHalt is set.
            while (!readHalt)
            {
                string line = read.ReadLine();
                if (line != null) StandardIO.Out.WriteLine(line);
            }
        }

        /// <summary>
        /// Same as javaOutputPoller, but relays Java's standard error to StandardIO.Error and stops
        /// on errorHalt.
        /// </summary>
        private static void javaErrorPoller()
        {
            while (!errorHalt)
            {
                string line = error.ReadLine();
                if (line != null) StandardIO.Error.WriteLine(line);
            }
        }

        /// <summary>
        /// Carries the three lists from a ProxyAssembly back to Main, which prints each one that is
        /// non-null and non-empty.
        /// </summary>
        internal class GenProxyResult
        {
            private ArrayList missingClasses;
            private ArrayList eeClasses;
            private ArrayList conflictClasses;

            /// <summary>
            /// Stores the lists it is given without copying them.
            /// </summary>
            public GenProxyResult(ArrayList missingClasses, ArrayList eeClasses, ArrayList conflictClasses)
            {
                this.missingClasses = missingClasses;
                this.eeClasses = eeClasses;
                this.conflictClasses = conflictClasses;
            }

            public ArrayList MissingClasses
            {
                get {
                    return missingClasses;
                }
            }
            public ArrayList EEClasses
            {
                get {
                    return eeClasses;
                }
            }
            public ArrayList ConflictClasses
            {
                get {
                    return conflictClasses;
                }
            }
        }

        /// <summary>
        /// Generates .NET proxies from a list of java classes.  The .NET proxies
        /// are stored in a .NET assembly that are specified by the options passed in.
        /// </summary>
        /// <param name="classes"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        private static GenProxyResult generateProxies(string[] classes, Options options, Hashtable refValueMap, Hashtable threadTrue)
        {
            // Registers each class's reference/value option in net2j mode, then builds the .NET
            // proxy assembly from the same class list, the thread flags and the options.
            StandardIO.Out.WriteLine("\r\n" + Messages.getMessage("JNBPROXY_59") + "\r\n");
            // get the ReferenceValueData instance ready
            ConsoleReferenceValueData rvd = new ConsoleReferenceValueData(ProxyDirectionType.net2j);
            // refValueMap holds only classes named in a class file. Classes from arguments or
            // pulled in as supporting classes fall back to REF.
            foreach (string jclass in classes)
            {
                try
                {
                    // A NoClassDefFoundError from addData skips only that class's registration;
                    // the class is still in the array passed to ProxyAssembly.
                    if (refValueMap[jclass] != null)
                    {
                        // means an option was given for this class, so use it
                        rvd.addData(jclass, (ReferenceValueOptions)(refValueMap[jclass]));
                    }
                    else
                    {
                        // use it's global default
                        rvd.addData(jclass, ReferenceValueOptions.REF);
                    }
                }
                catch (NoClassDefFoundError)
                {
                    // do nothing here
                }
            }

            // and now generate the assembly
            ProxyAssembly pa = new ProxyAssembly(classes, rvd, threadTrue,
                                                 options.AssemblyName, options.Directory,
                                                 options.Append, options.Verbose,
                                                 options.NoSupportingClasses,
                                                 options.VersionNumber, options.SigningAction,
                                                 options.KeyFile, options.MapEnums,
                                                 null, null);

            // Hands back ProxyAssembly's missing, EE and conflict lists for Main to print.
            return new GenProxyResult(pa.MissingClasses, pa.EEClasses, pa.ConflictClasses);
        }

        /// <summary>
        /// Indicates whether a class is in a list of classes that should be created in a new AppDomain on the java side (for enterprise proxies). 
        /// </summary>
        /// <param name="threadTrueTable"></param>
        /// <param name="className"></param>
        private static bool isThreadTrue(Hashtable threadTrueTable, string className) {
            // A class absent from the table, for example one named on the command line, counts as
            // false.
            object value = threadTrueTable[className];
            if (value == null)
                return false;
            else
                return (bool)value;
        }


        /// <summary>
        /// Generates java proxies given a list of .NET classes to be proxied.  The Java proxies 
        /// are stored in a Java Archive listed in the options.  On the server side, instances of 
        /// classes in the .NET assembly that was passed in is used to get the proxies.  The 
        /// proxies sent back are used to construct the java proxies.  
        /// </summary>
        /// <param name="classes"></param>
        /// <param name="options"></param>
        private static void generateJavaProxies(string[] classes, Options options, AppDomain dotNetAssembliesAppDomain, Hashtable refValueMap, Hashtable threadTrue)
        {
            // Writes one jar of Java proxies for the given .NET classes. Each class's members are
            // read from the .NET AppDomain, and members that could not be added are reported at
            // the end.
            StandardIO.Out.WriteLine("\r\n" + Messages.getMessage("JNBPROXY_59") + "\r\n");

            ConsoleReferenceValueData rvd;
            // Built with the .NET AppDomain so that the validation and reference/value lookups
            // reflect over the user assemblies loaded there.
            rvd = new ConsoleReferenceValueData(ProxyDirectionType.j2net, dotNetAssembliesAppDomain);
            foreach (string jclass in classes)
            {
                if (refValueMap[jclass] != null)
                {
                    // means an option was given for this class, so use it
                    rvd.addData(jclass, (ReferenceValueOptions)(refValueMap[jclass]));
                }
                else
                {
                    // use it's global default
                    rvd.addData(jclass, ReferenceValueOptions.REF);
                }
            }

            // Create the Java side proxy jar
            ProxyJarFile proxyJar = new ProxyJarFile(Path.Combine(options.Directory, options.AssemblyName + ".jar"), options.Is50Targeted, ProxyMFactory.getInstance("PProxyManager").isTrial());
            // Collects every member that an add call rejected, so NotGeneratedInfo.show can report
            // them once the jar is closed.
            ArrayList badMembers = new ArrayList();

            // Used only as a set of class names (all values are null). refersToExistingClasses
            // checks member signatures against it.
            Hashtable hashedClasses = new Hashtable();
            foreach (String cl in classes)
                hashedClasses[cl] = null;


            // for each java class generate proxy, generate on demand
            for (int jla = 0; jla < classes.Length; jla++)
            {
                // The class is validated before its reference/value option is read, and refVal is
                // read once per class to choose the constructor rule below.
                rvd.dotNetValidate(classes[jla]);
                ReferenceValueOptions refVal = rvd.refOrValue(classes[jla]);

                try
                {
                    // Class info is built with the full class list and the .NET domain, so it can
                    // tell which referenced types are also being proxied.
                    IClassInfo jci = ClassInfoFactory.createClassInfo(CIOrigination.net, classes[jla], classes, dotNetAssembliesAppDomain);

                    // Progress line. Example: the third of 40 classes prints "3/40: Name...".
                    StandardIO.Out.WriteLine("{0}/{1}: {2}...", (jla + 1), classes.Length, classes[jla]);

                    JavaProxyClass jpClass;
                    if (jci.isInterface)
                        jpClass = proxyJar.addInterface(jci.className, jci.interfaces, jci.nestedClasses, jci.interfaceFlags,
                                                        (int)rvd.refOrValue(jci.className), options.Is50Targeted, jci.isFinal, isThreadTrue(threadTrue, classes[jla]));
                    else
                    {
                        jpClass = proxyJar.addClass(jci.className, jci.superclassName, jci.interfaces, jci.nestedClasses, jci.superclassChain,
                                                    jci.interfaceFlags, jci.isAbstract, jci.isDelegate, (int)rvd.refOrValue(jci.className),
                                                    options.Is50Targeted, jci.isFinal, jci.isEnum, jci.enumNames, isThreadTrue(threadTrue, classes[jla]));
                        // Under 5.0 targeting, an enum is complete once addClass has run, so its
                        // fields, methods, properties and events are not added.
                        if (options.Is50Targeted && jci.isEnum) continue;
                    }

                    // For a delegate, only its public or protected "Invoke" method is added; all
                    // its other members are skipped.
                    if (jci.isDelegate)
                    {
                        foreach (JNBMethodInfo om in jci.methods)
                        {
                            if (om.methodName == "Invoke") {

                                if (om.isPublic || om.isProtected)
                                {
                                    if (!(om.isSpecialName)
                                         && om.isGeneratable)
                                    {
                                        // The modifiers are copied into an array one longer, with
                                        // "abstract" added last. Example: {"public"} becomes
                                        // {"public", "abstract"}. This leaves the member info's
                                        // own array unchanged.
                                        int newLength = om.modifiers.Length;
                                        string[] newModifiers = new string[newLength + 1];
                                        om.modifiers.CopyTo(newModifiers, 0);
                                        newModifiers[newLength] = "abstract";
                                        if (!jpClass.addMethod(newModifiers, om.methodName,
                                                           om.paramClasses, om.paramNames,
                                                           om.returnClass, options.Is50Targeted && om.isVarArgs,
                                                           om.refersToExistingClasses(hashedClasses),
                                                           om.isPublic, om.HasRefOrOutParams, om.RefOrOutParams))
                                            badMembers.Add(om);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Add constructors
                        if (refVal != ReferenceValueOptions.REF)
                        {
                            jpClass.addConstructor(new String[] { }, new String[] { });
                        }
                        else {
                            foreach (JNBConstructorInfo oc in jci.constructors)
                            {
                                if (oc.isPublic || oc.isProtected)
                                {
                                    if (oc.isGeneratable)
                                    {
                                        if (!jpClass.addConstructor(oc.paramClasses, oc.paramNames, options.Is50Targeted && oc.isVarArgs,
                                                                oc.refersToExistingClasses(hashedClasses), oc.isPublic))
                                            badMembers.Add(oc);
                                    }
                                }
                            }
                        }
                        // Add Fields
                        foreach (JNBFieldInfo ofd in jci.fields)
                        {
                            // Fields follow the same public-or-protected and generatable filter; a
                            // field rejected by addField is recorded as a bad member.
                            if (ofd.isPublic || ofd.isProtected)
                            {
                                if (ofd.isGeneratable
                                    && !jpClass.addField(ofd.fieldName, ofd.className, ofd.modifiers, ofd.val, ofd.numClassGenericParams))
                                    badMembers.Add(ofd);
                            }
                        }

                        // Add methods
                        foreach (JNBMethodInfo om in jci.methods)
                        {
                            if (om.isPublic || om.isProtected)
                            {
                                // Special-name methods are skipped, so accessors such as those of
                                // properties and events are not added as plain methods; properties
                                // and events have their own passes below.
                                if (!(om.isSpecialName)
                                    && om.isGeneratable)
                                {
                                    if (!jpClass.addMethod(om.modifiers, om.methodName,
                                                        om.paramClasses, om.paramNames,
                                                        om.returnClass, options.Is50Targeted && om.isVarArgs,
                                                        om.refersToExistingClasses(hashedClasses),
                                                        om.isPublic, om.HasRefOrOutParams, om.RefOrOutParams))
                                        badMembers.Add(om);

                                    // One bridge method is added per target after the main method.
                                    // Bridge results are not checked, so they never land in
                                    // badMembers.
                                    if (om.bridgeTargets != null && om.bridgeTargets.Count > 0)
                                    {
                                        foreach (string target in om.bridgeTargets)
                                        {
                                            jpClass.addBridgeMethod(om.methodName,
                                                                    om.paramClasses, om.paramNames,
                                                                    om.returnClass, target, options.Is50Targeted && om.isVarArgs, om.HasRefOrOutParams, om.RefOrOutParams);
                                        }
                                    }
                                }
                            }
                        }

                        // Add properties
                        foreach (JNBPropertyInfo op in jci.properties)
                        {
                            if (op.isPublic || op.isProtected)
                            {
                                if (op.isGeneratable)
                                {
                                    if (!jpClass.addProperty(op.modifiers, op.propertyName,
                                                        op.propertyType, op.hasGetMethod, op.hasSetMethod,
                                                        op.indexerClasses, op.indexerNames, op.numClassGenericParams,
                                                        options.Is50Targeted && op.isVarArgs,
                                                        op.refersToExistingClasses(hashedClasses)))
                                        badMembers.Add(op);

                                    // Only properties with a getter get bridges, named "Get_" plus
                                    // the property name. Example: Count gives "Get_Count", with no
                                    // varargs and no ref or out parameters.
                                    if (op.hasGetMethod && op.bridgeTargets != null && op.bridgeTargets.Count > 0)
                                    {
                                        foreach (string target in op.bridgeTargets)
                                        {
                                            jpClass.addBridgeMethod("Get_" + op.propertyName, op.indexerClasses,
                                                                    op.indexerNames, op.propertyType, target, false, false, null);
                                        }
                                    }
                                }
                            }
                        }

                        // Add events
                        foreach (JNBEventInfo oe in jci.events)
                        {
                            // Unlike the other member kinds, events are filtered only by
                            // visibility; isGeneratable is not consulted.
                            if (oe.isPublic || oe.isProtected)
                            {
                                if (!jpClass.addEvent(oe.modifiers, oe.eventName,
                                                    oe.eventType, oe.hasAddMethod, oe.hasRemoveMethod, oe.numClassGenericParams))
                                    badMembers.Add(oe);
                            }
                        }

                    }
                }
                catch (System.Reflection.TargetInvocationException te)
                {
                    // A class whose info fails with a wrapped MissingTypeException is skipped and
                    // the loop continues; any other invocation failure ends generation.
                    if (!(te.InnerException is MissingTypeException))
                        throw;
                }
            }
            // The jar is closed only after every class is processed, and only then are the
            // rejected members reported.
            proxyJar.close();

            // Print out information about the methods, props and events that
            // could not be generated
            NotGeneratedInfo.show(badMembers);
        }

        /// <summary>
        /// Joins the core, bcel and user class paths with semicolons and wraps the result in one
        /// pair of quotes, after stripping quotes from each part. Example: "a.jar", "b.jar" and
        /// "lib" give "\"a.jar;b.jar;lib\"". A null classPath throws MissingClasspathException.
        /// </summary>
        private static string combinePaths(string jnbcorePath, string bcelPath,
                                               string classPath)
        {
            if (classPath == null) throw new MissingClasspathException();
            char[] quote = { '\"' };
            jnbcorePath = jnbcorePath.Trim(quote);
            classPath = classPath.Trim(quote);
            bcelPath = bcelPath.Trim(quote);
            string leftover = "";
            // If the core or bcel path is empty after trimming, the CLASSPATH environment variable
            // is appended after a semicolon. If that variable is unset, MissingClasspathException
            // is thrown.
            if (jnbcorePath.Length == 0 || bcelPath.Length == 0)
            {
                leftover = System.Environment.GetEnvironmentVariable("CLASSPATH");
                if (leftover == null)
                    throw new MissingClasspathException();
                leftover = leftover.Trim(quote);
                leftover = ";" + leftover;
            }
            return "\"" + jnbcorePath + ";" + bcelPath + ";" + classPath + leftover + "\"";
        }

        /// <summary>
        /// Returns the folder that Main joins with "\jnbcore.properties". An explicit propsPath
        /// wins after its quotes and semicolons are trimmed; otherwise the folder is derived from
        /// jnbcorePath.
        /// </summary>
        private static string getPropsPath(string propsPath, string jnbcorePath)
        {
            string value = null;
            // Semicolons are trimmed along with quotes, so a path like "x;" loses its trailing
            // separator before the checks below.
            char[] quote = { '\"', ';' };
            string jpath = "";
            if (jnbcorePath != null)
                jpath = jnbcorePath.Trim(quote);

            if (propsPath != null)
            {
                propsPath = propsPath.Trim(quote);
                value = propsPath;
            }
            else
            {
                // Deriving needs exactly one core entry: an empty path or one that still contains
                // ';' throws MissingPropspathException.
                if (jpath.Length == 0) throw new MissingPropspathException();
                if (jpath.IndexOf(';') != -1) throw new MissingPropspathException();
                // A path ending in ".jar" or ".JAR" has its last 11 characters removed. Any other
                // path returns the original jnbcorePath, untrimmed.
                if (jpath.EndsWith(".jar") || jpath.EndsWith(".JAR"))
                    value = jpath.Substring(0, jpath.Length - 11);
                else
                    value = jnbcorePath;
            }
            return value;
        }

	    /// <summary>
	    /// Returns true only when some argument equals "/cf" exactly and some "/pd" is immediately
	    /// followed by "j2n". The comparisons are case-sensitive, so "/CF" does not count.
	    /// </summary>
	    private static bool contains(string[] args)
	    {
		    bool hasClassFileFlag = false;
		    bool isJavaToNet = false;
		    foreach (string arg in args)
		    {
			    if("/cf".Equals(arg))
			    {
				    hasClassFileFlag = true;
				    break;
			    }
		    }
		    for (int i = 0; i < args.Length; i++)
		    {
			    // The bounds check keeps a trailing "/pd" with no value from indexing past the end
			    // of args.
			    if ("/pd".Equals(args[i]) && i + 1 < args.Length && "j2n".Equals(args[i + 1]))
			    {
				    isJavaToNet = true;
				    break;
			    }
		    }
		    return hasClassFileFlag & isJavaToNet;
	    }
	}

}
