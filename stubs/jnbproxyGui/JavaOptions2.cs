// Stand-in for RenraDorPro's GUI (jnbproxyGui): the user's Java-side and proxy-generation settings, kept in the
// registry like the plug-in's own JNBProxyOptions.
using System;
using Microsoft.Win32;
using com.renrador.jnbcore;
using com.renrador.jnbshare;

namespace com.renrador.jnbproxyGui
{
	/// <summary>
	/// What a folder dropped on the classpath or assembly list adds.
	/// </summary>
	public enum FilesOrFolder
	{
		ALWAYS_ASK,
		CHOOSE_FILES,
		CHOOSE_FOLDER,
		FOLDERS = CHOOSE_FOLDER
	}

	/// <summary>
	/// The Java-side and proxy-generation settings of the current user.
	/// </summary>
	public class JavaOptions2
	{
		private const string KEYNAME = "SOFTWARE\\RENRADOR\\JNBRIDGEPRO\\V8.0";

		private static JavaOptions2 instance = new JavaOptions2();

		public static JavaOptions2 Instance
		{
			get { return instance; }
		}

		private JavaOptions2()
		{
			resetInstance();
		}

		public static void reset()
		{
			instance.resetInstance();
		}

		public JavaScheme Protocol { get; set; }
		public string RemoteHost { get; set; }
		public int RemotePort { get; set; }
		public string JvmDll { get; set; }
		public string JnbcoreFile { get; set; }
		public string BcelFile { get; set; }
		public string JavaMem { get; set; }
		public bool Is50Targeted { get; set; }
		public bool MapEnums { get; set; }

		private void resetInstance()
		{
			Protocol = (JavaScheme)Enum.Parse(typeof(JavaScheme), lookup("Protocol", JavaScheme.SHAREDMEM.ToString()));
			RemoteHost = lookup("RemoteHost", "localhost");
			RemotePort = Int32.Parse(lookup("RemotePort", "0"));
			JvmDll = lookup("JvmDll", "");
			JnbcoreFile = lookup("JnbcoreFile", "");
			BcelFile = lookup("BcelFile", "");
			JavaMem = lookup("JavaMem", "");
			Is50Targeted = Boolean.Parse(lookup("Is50Targeted", "false"));
			MapEnums = Boolean.Parse(lookup("MapEnums", "false"));
		}

		/// <summary>
		/// Saves the settings in the registry.
		/// </summary>
		public void save()
		{
			RegistryHelper.checkMigration();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEYNAME))
			{
				key.SetValue("Protocol", Protocol.ToString());
				key.SetValue("RemoteHost", RemoteHost);
				key.SetValue("RemotePort", RemotePort.ToString());
				key.SetValue("JvmDll", JvmDll);
				key.SetValue("JnbcoreFile", JnbcoreFile);
				key.SetValue("BcelFile", BcelFile);
				key.SetValue("JavaMem", JavaMem);
				key.SetValue("Is50Targeted", Is50Targeted.ToString());
				key.SetValue("MapEnums", MapEnums.ToString());
			}
		}

		private static string lookup(string valueName, string defaultValue)
		{
			RegistryHelper.checkMigration();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEYNAME))
			{
				object value = key == null ? null : key.GetValue(valueName);
				return value == null ? defaultValue : value.ToString();
			}
		}
	}
}
