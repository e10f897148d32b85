// Stand-in for RenraDorPro's .NET runtime (JNBShare): the exceptions that stand for Java-side throwables, and the
// licence and type errors that the tools catch.
using System;
using System.Runtime.Serialization;

namespace com.renrador.jnbcore
{
	/// <summary>
	/// A throwable raised on the Java side, carried to the .NET side (and between AppDomains).
	/// </summary>
	[Serializable]
	public class ObjectExceptionWrapper : ApplicationException
	{
		private string javaExceptionClass;
		private string javaExceptionMessage;
		private string javaStackTrace;

		public ObjectExceptionWrapper(string javaExceptionClass, string javaExceptionMessage, string javaStackTrace)
			: base(javaExceptionMessage)
		{
			this.javaExceptionClass = javaExceptionClass;
			this.javaExceptionMessage = javaExceptionMessage;
			this.javaStackTrace = javaStackTrace;
		}

		protected ObjectExceptionWrapper(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			javaExceptionClass = info.GetString("javaExceptionClass");
			javaExceptionMessage = info.GetString("javaExceptionMessage");
			javaStackTrace = info.GetString("javaStackTrace");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("javaExceptionClass", javaExceptionClass);
			info.AddValue("javaExceptionMessage", javaExceptionMessage);
			info.AddValue("javaStackTrace", javaStackTrace);
		}

		public string JavaExceptionClass
		{
			get { return javaExceptionClass; }
		}

		public string JavaExceptionMessage
		{
			get { return javaExceptionMessage; }
		}

		public string JavaStackTrace
		{
			get { return javaStackTrace; }
		}
	}

	[Serializable]
	public class ClassNotFoundException : ObjectExceptionWrapper
	{
		public ClassNotFoundException(string className)
			: base("java.lang.ClassNotFoundException", className, null)
		{
		}

		protected ClassNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	public class NoClassDefFoundError : ObjectExceptionWrapper
	{
		public NoClassDefFoundError(string className)
			: base("java.lang.NoClassDefFoundError", className, null)
		{
		}
	}

	public class UnsupportedClassVersionError : ObjectExceptionWrapper
	{
		public UnsupportedClassVersionError(string message)
			: base("java.lang.UnsupportedClassVersionError", message, null)
		{
		}
	}

	public class VerifyError : ObjectExceptionWrapper
	{
		public VerifyError(string message)
			: base("java.lang.VerifyError", message, null)
		{
		}
	}

	public class IncompatibleClassChangeError : ObjectExceptionWrapper
	{
		public IncompatibleClassChangeError(string message)
			: base("java.lang.IncompatibleClassChangeError", message, null)
		{
		}
	}

	/// <summary>
	/// Thrown when a type that a class refers to cannot be loaded.
	/// </summary>
	public class MissingTypeException : ApplicationException
	{
		public MissingTypeException(string typeName) : base(typeName)
		{
		}
	}

	/// <summary>
	/// Thrown when no valid licence is installed.
	/// </summary>
	public class InvalidLicenseException : ApplicationException
	{
		public InvalidLicenseException(string message) : base(message)
		{
		}
	}
}
