// Stand-in for RenraDorPro's .NET runtime (JNBShare): process-wide helpers (the class-file run flag, the bitness
// check, the error log).
using System;
using System.IO;

namespace com.renrador.jnbcore
{
	/// <summary>
	/// Set when the proxy generator runs on a class file from Java to .NET.
	/// </summary>
	public class AFlag
	{
		public static bool flag = false;
	}

	public class X64Check
	{
		public static bool Is64Bit()
		{
			return IntPtr.Size == 8;
		}
	}

	/// <summary>
	/// Writes the details of an unexpected exception to the error log.
	/// </summary>
	public class ErrorLogger
	{
		private static string logFile = Path.Combine(Path.GetTempPath(), "renradorpro-error.log");

		public static void logException(Exception e)
		{
			File.AppendAllText(logFile, DateTime.Now + Environment.NewLine + e + Environment.NewLine + Environment.NewLine);
		}

		public static string LogMessage
		{
			get { return "Error generating proxies. The details were written to " + logFile; }
		}
	}
}
