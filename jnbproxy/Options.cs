/*
 * Parses a proxy generator command line into a table of options. The constructor reads arguments
 * until the first one not starting with a slash, which is where class names begin. Flags are
 * stored with an empty value and valued options with the argument after them. Repeats, unknown
 * options, missing values and options after a class name throw OptionsException, and /pd and /pro
 * are then checked. The properties read the table and supply defaults where an option is absent.
 */
using System;
using System.Collections;

using com.renrador.jnbcore;
using com.renrador.jnbshare;

namespace com.renrador.jnbproxy
{
	/// <summary>
	/// Thrown when the command line can't be understood; the message gives the reason.
	/// </summary>
	internal class OptionsException : ApplicationException
	{
		public OptionsException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// The options of a proxy generator run, read from its command line.
	/// </summary>
	internal class Options
	{
		/// <summary>
		/// Maps option name to value. Flags map to the empty string, so isSet, not value, tells
		/// whether a flag was given.
		/// </summary>
		private Hashtable values = new Hashtable();
		/// <summary>
		/// Index of the first argument not starting with '/', or -1 when there is none.
		/// </summary>
		private int firstNonoptionArg = -1;
		private bool emptyCmdLine;

		/// <summary>The options that stand alone.</summary>
		private static readonly string[] flags = { "/help", "/ls", "/ns", "/nj", "/j5", "/app", "/v", "/me" };

		/// <summary>The options that take a value.</summary>
		private static readonly string[] valued = { "/cf", "/pd", "/al", "/d", "/n", "/cp", "/jp", "/bp", "/pp", "/java", "/jvm",
			"/mem", "/pro", "/host", "/port", "/wd", "/vn", "/ks" };

		public Options(string[] args)
		{
			// True only for zero arguments; a line made only of options is not empty.
			emptyCmdLine = args.Length == 0;
			for (int i = 0; i < args.Length; i++)
			{
				string arg = args[i];
				// Matching is exact and case-sensitive, so "/HELP" starts with a slash but ends up
				// as an unknown option.
				if (!arg.StartsWith("/"))
				{
					firstNonoptionArg = i;
					break;
				}
				// A second "/v", or a second "/cf" even with a different value, is rejected here.
				if (isSet(arg))
				{
					throw new OptionsException("Option " + arg + " is given twice.");
				}
				if (Array.IndexOf(flags, arg) != -1)
				{
					values[arg] = "";
				}
				else if (Array.IndexOf(valued, arg) != -1)
				{
					if (i + 1 >= args.Length)
					{
						throw new OptionsException("Option " + arg + " needs a value.");
					}
					// Only a known option name is refused as a value. "/cf /d x" fails here, but
					// "/d /tmp" takes "/tmp" as the directory.
					if (isOption(args[i + 1]))
					{
						throw new OptionsException("Option " + arg + " needs a value, not the option " + args[i + 1] + ".");
					}
					// The increment skips the value, so the loop resumes at the argument after it.
					values[arg] = args[++i];
				}
				else
				{
					throw new OptionsException("Unknown option " + arg + ".");
				}
			}
			// Runs only once a class name has been found and starts just after it. For "/v A /n
			// B", firstNonoptionArg is 1 and "/n" at index 2 throws. An unknown "/x" there is not
			// caught.
			for (int i = firstNonoptionArg + 1; firstNonoptionArg != -1 && i < args.Length; i++)
			{
				if (isOption(args[i]))
				{
					throw new OptionsException("Option " + args[i] + " comes after the first class name; options come before the classes.");
				}
			}

			string direction = value("/pd");
			if (direction != null && direction != "n2j" && direction != "j2n")
			{
				throw new OptionsException("The proxy direction (/pd) must be n2j or j2n, not " + direction + ".");
			}
			string protocol = value("/pro");
			if (protocol != null && protocol != "b" && protocol != "h" && protocol != "sm")
			{
				throw new OptionsException("The protocol (/pro) must be b, h or sm, not " + protocol + ".");
			}
		}

		/// <summary>
		/// Known names only; unlike the constructor's slash test, an unknown "/x" is not an option
		/// here.
		/// </summary>
		private static bool isOption(string arg)
		{
			return Array.IndexOf(flags, arg) != -1 || Array.IndexOf(valued, arg) != -1;
		}

		private string value(string option)
		{
			return (string)values[option];
		}

		private bool isSet(string option)
		{
			return values.ContainsKey(option);
		}

		public bool Help { get { return isSet("/help"); } }
		public bool EmptyCmdLine { get { return emptyCmdLine; } }
		public int FirstNonoptionArg { get { return firstNonoptionArg; } }
		public string ClassFile { get { return value("/cf"); } }

		public ProxyDirectionType ProxyDirection
		{
			// Anything but "j2n", including an absent /pd, gives net2j.
			get { return "j2n".Equals(value("/pd")) ? ProxyDirectionType.j2net : ProxyDirectionType.net2j; }
		}

		public bool ListSupportClasses { get { return isSet("/ls"); } }
		public bool NoSupportingClasses { get { return isSet("/ns"); } }
		public bool NoJava { get { return isSet("/nj"); } }
		public bool Is50Targeted { get { return isSet("/j5"); } }
		public bool Append { get { return isSet("/app"); } }
		public bool Verbose { get { return isSet("/v"); } }
		public bool MapEnums { get { return isSet("/me"); } }

		public string[] AssemblyList
		{
			// Drops empty pieces, so "a.dll;;b.dll;" gives two names. An empty value gives an
			// empty array, and an absent /al gives null.
			get { return isSet("/al") ? value("/al").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : null; }
		}

		public string Directory { get { return isSet("/d") ? value("/d") : "."; } }
		public string AssemblyName { get { return value("/n"); } }
		public string ClassPath { get { return value("/cp"); } }
		/// <summary>
		/// /jp and /bp default to an empty string, while the other valued options give null when
		/// absent.
		/// </summary>
		public string JnbcorePath { get { return isSet("/jp") ? value("/jp") : ""; } }
		public string BcelPath { get { return isSet("/bp") ? value("/bp") : ""; } }
		public string PropsPath { get { return value("/pp"); } }
		public string JavaPath { get { return value("/java"); } }
		public string Jvm { get { return value("/jvm"); } }
		public string JavaMem { get { return value("/mem"); } }
		public string WorkingDirectory { get { return value("/wd"); } }
		public string VersionNumber { get { return value("/vn"); } }
		public string KeyFile { get { return value("/ks"); } }

		/// <summary>1 when the .NET proxy assembly is to be signed with the key file, else 0.</summary>
		public int SigningAction { get { return isSet("/ks") ? 1 : 0; } }

		public bool HasNoProtocol { get { return !isSet("/pro"); } }

		public JavaScheme Protocol
		{
			get
			{
				// Both "b" and an absent /pro fall to TCP, so HasNoProtocol is what tells them
				// apart.
				switch (value("/pro"))
				{
					case "sm": return JavaScheme.SHAREDMEM;
					case "h": return JavaScheme.HTTP;
					default: return JavaScheme.TCP;
				}
			}
		}

		public string Host { get { return isSet("/host") ? value("/host") : "localhost"; } }

		public int Port
		{
			get
			{
				int port;
				// The port is checked only when this is read, not during parsing. Any value
				// Int32.TryParse accepts is returned unchanged, so "-1" gives -1.
				if (!isSet("/port"))
				{
					throw new OptionsException("The Java side's port (/port) is needed with /pro b or /pro h.");
				}
				if (!Int32.TryParse(value("/port"), out port))
				{
					throw new OptionsException("The port (/port) must be a number, not " + value("/port") + ".");
				}
				return port;
			}
		}
	}
}
