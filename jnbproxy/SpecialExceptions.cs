/*
 * Declares two parameterless exception types with no added state. Code in this assembly throws and
 * catches them purely by type.
 */
namespace com.renrador.jnbproxy
{
	using System;
	using System.Net.Sockets;

	using com.renrador.jnbcore;
	using com.renrador.jnbcore.util;

	internal class MissingClasspathException: ApplicationException
	{
		public MissingClasspathException(): base()
		{
		}
	}

	internal class MissingPropspathException: ApplicationException
	{
		public MissingPropspathException(): base()
		{
		}
	}
}
