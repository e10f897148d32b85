// Stand-in for RenraDorPro's .NET runtime (JNBShare): the .NET classes that have a Java counterpart, which are
// mapped (converted) when they cross instead of being proxied.
using System;
using System.Collections;

namespace com.renrador.jnbcore.util
{
	public class MappedClasses
	{
		private static readonly string[,] pairs =
		{
			{ "System.DateTime", "java.util.Date" },
			{ "System.Decimal", "java.math.BigDecimal" },
			{ "System.Collections.Hashtable", "java.util.Hashtable" },
			{ "System.Collections.ArrayList", "java.util.ArrayList" },
		};

		public static bool isMappedDotNetClass(string className)
		{
			return find(className, 0);
		}

		public static bool isMappedJavaClass(string className)
		{
			return find(className, 1);
		}

		private static bool find(string className, int side)
		{
			for (int i = 0; i < pairs.GetLength(0); i++)
			{
				if (pairs[i, side] == className)
				{
					return true;
				}
			}
			return false;
		}
	}
}
