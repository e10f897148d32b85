// Stand-in for RenraDorPro's .NET runtime (JNBShare): moving the user's settings to the current version's registry key.
using System;
using Microsoft.Win32;

namespace com.renrador.jnbcore
{
	public class RegistryHelper
	{
		private const string CURRENT_KEY = "SOFTWARE\\RENRADOR\\JNBRIDGEPRO\\V8.0";
		private const string PREVIOUS_KEY = "SOFTWARE\\RENRADOR\\JNBRIDGEPRO\\V7.0";

		/// <summary>
		/// When the current version has no settings yet, copies the previous version's settings to it.
		/// </summary>
		public static void checkMigration()
		{
			using (RegistryKey current = Registry.CurrentUser.OpenSubKey(CURRENT_KEY))
			{
				if (current != null)
				{
					return;
				}
			}
			using (RegistryKey previous = Registry.CurrentUser.OpenSubKey(PREVIOUS_KEY))
			{
				if (previous == null)
				{
					return;
				}
				using (RegistryKey current = Registry.CurrentUser.CreateSubKey(CURRENT_KEY))
				{
					foreach (string name in previous.GetValueNames())
					{
						current.SetValue(name, previous.GetValue(name));
					}
				}
			}
		}
	}
}
