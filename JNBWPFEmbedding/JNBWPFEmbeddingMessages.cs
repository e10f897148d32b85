namespace com.renrador.jnbcore
{
	using System;
	using System.Reflection;
	using System.Resources;
	
	/// <summary>
	/// This class gives us easy access to the .NET resource file that we use to store export messages.
	/// </summary>
	internal class Messages
	{
		/// <summary>
		/// The base name must match the embedded resource's full name in this assembly, or every
		/// lookup throws MissingManifestResourceException.
		/// </summary>
		private static ResourceManager messages = 
			new ResourceManager("JNBWPFEmbedding.JNBWPFEmbeddingMessages", Assembly.GetExecutingAssembly());

		/// <summary>
		/// Each value equals its name and is the key looked up in the resource file.
		/// </summary>
		public const string JAVACONTROL_1	=	"JAVACONTROL_1";
		public const string JAVACONTROL_2	=	"JAVACONTROL_2";
		public const string JAVACONTROL_3	=	"JAVACONTROL_3";


		// make the default constructor private, since we don't want anyone to create an instance of this
		// class
		private Messages() {}

		/// <summary>
		/// Retrieves a message under a specified message name from the resource file.
		/// </summary>
		/// <param name="messageName">Name of the message to retrieve.</param>
		/// <returns>Retrieved message.</returns>
		public static String getMessage(String messageName)
		{
			// GetString returns null for a key that the resource file lacks.
			return messages.GetString(messageName);
		}
	}
}
