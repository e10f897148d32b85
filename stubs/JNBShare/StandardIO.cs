// Stand-in for RenraDorPro's .NET runtime (JNBShare): the writers that the tools print through.
using System;
using System.IO;

namespace com.renrador.jnbcore
{
	/// <summary>
	/// The writers for standard output and error; the console unless a host (the plug-in) sets its own.
	/// </summary>
	public class StandardIO
	{
		private static TextWriter outWriter = Console.Out;
		private static TextWriter errorWriter = Console.Error;

		public static TextWriter Out
		{
			get { return outWriter; }
			set { outWriter = value; }
		}

		public static TextWriter Error
		{
			get { return errorWriter; }
			set { errorWriter = value; }
		}
	}
}
