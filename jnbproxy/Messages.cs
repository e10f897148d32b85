/*
 * Looks up message text by key from the jnbproxy.jnbproxyMessages resources embedded in the
 * executing assembly. A caller passes one of the JNBPROXY_n constants to getMessage and gets back
 * the string for the current UI culture. Those constants and the getMessage method are the whole
 * working surface. The class keeps a single static ResourceManager, shared by every call, and has
 * nothing to set up before the first lookup.
 */
using System;
using System.Resources;
using System.Reflection;

namespace com.renrador.jnbcore
{
	/// <summary>
	/// Holds only constants and static members. The private constructor below keeps it from being
	/// instantiated.
	/// </summary>
	internal class Messages
	{

		/// <summary>
		/// The value of each constant equals its own name, so the constant can be passed straight
		/// to getMessage as the resource key. The resources must hold an entry under exactly that
		/// name.
		/// </summary>
		public const System.String JNBPROXY_1 = "JNBPROXY_1";
		public const System.String JNBPROXY_2 = "JNBPROXY_2";
		public const System.String JNBPROXY_3 = "JNBPROXY_3";
		public const System.String JNBPROXY_4 = "JNBPROXY_4";
		public const System.String JNBPROXY_5 = "JNBPROXY_5";
		public const System.String JNBPROXY_6 = "JNBPROXY_6";
		public const System.String JNBPROXY_7 = "JNBPROXY_7";
		public const System.String JNBPROXY_8 = "JNBPROXY_8";
		public const System.String JNBPROXY_9 = "JNBPROXY_9";
		public const System.String JNBPROXY_10 = "JNBPROXY_10";
		public const System.String JNBPROXY_11 = "JNBPROXY_11";
		public const System.String JNBPROXY_12 = "JNBPROXY_12";
		public const System.String JNBPROXY_13 = "JNBPROXY_13";
		public const System.String JNBPROXY_14 = "JNBPROXY_14";
		public const System.String JNBPROXY_15 = "JNBPROXY_15";
		public const System.String JNBPROXY_16 = "JNBPROXY_16";
		public const System.String JNBPROXY_17 = "JNBPROXY_17";
		public const System.String JNBPROXY_18 = "JNBPROXY_18";
		public const System.String JNBPROXY_19 = "JNBPROXY_19";
		public const System.String JNBPROXY_20 = "JNBPROXY_20";
		public const System.String JNBPROXY_21 = "JNBPROXY_21";
		public const System.String JNBPROXY_22 = "JNBPROXY_22";
		public const System.String JNBPROXY_23 = "JNBPROXY_23";
		public const System.String JNBPROXY_24 = "JNBPROXY_24";
		public const System.String JNBPROXY_25 = "JNBPROXY_25";
		public const System.String JNBPROXY_26 = "JNBPROXY_26";
		public const System.String JNBPROXY_27 = "JNBPROXY_27";
		public const System.String JNBPROXY_28 = "JNBPROXY_28";
		public const System.String JNBPROXY_29 = "JNBPROXY_29";
		public const System.String JNBPROXY_30 = "JNBPROXY_30";
		public const System.String JNBPROXY_31 = "JNBPROXY_31";
		public const System.String JNBPROXY_32 = "JNBPROXY_32";
		public const System.String JNBPROXY_33 = "JNBPROXY_33";
		public const System.String JNBPROXY_35 = "JNBPROXY_35";
		public const System.String JNBPROXY_36 = "JNBPROXY_36";
		public const System.String JNBPROXY_37 = "JNBPROXY_37";
		public const System.String JNBPROXY_38 = "JNBPROXY_38";
		public const System.String JNBPROXY_39 = "JNBPROXY_39";
		public const System.String JNBPROXY_40 = "JNBPROXY_40";
		public const System.String JNBPROXY_41 = "JNBPROXY_41";
		public const System.String JNBPROXY_42 = "JNBPROXY_42";
		public const System.String JNBPROXY_43 = "JNBPROXY_43";
		public const System.String JNBPROXY_44 = "JNBPROXY_44";
		public const System.String JNBPROXY_45 = "JNBPROXY_45";
		public const System.String JNBPROXY_46 = "JNBPROXY_46";
		public const System.String JNBPROXY_47 = "JNBPROXY_47";
		public const System.String JNBPROXY_48 = "JNBPROXY_48";
		public const System.String JNBPROXY_49 = "JNBPROXY_49";
		public const System.String JNBPROXY_50 = "JNBPROXY_50";
		public const System.String JNBPROXY_51 = "JNBPROXY_51";
		public const System.String JNBPROXY_52 = "JNBPROXY_52";
		public const System.String JNBPROXY_53 = "JNBPROXY_53";
		public const System.String JNBPROXY_54 = "JNBPROXY_54";
		public const System.String JNBPROXY_55 = "JNBPROXY_55";
		public const System.String JNBPROXY_56 = "JNBPROXY_56";
		public const System.String JNBPROXY_57 = "JNBPROXY_57";
		public const System.String JNBPROXY_58 = "JNBPROXY_58";
		public const System.String JNBPROXY_59 = "JNBPROXY_59";
		public const System.String JNBPROXY_60 = "JNBPROXY_60";
		public const System.String JNBPROXY_61 = "JNBPROXY_61";
		public const System.String JNBPROXY_62 = "JNBPROXY_62";
		public const System.String JNBPROXY_63 = "JNBPROXY_63";

		/// <summary>
		/// Get the string with the particular name.
		/// </summary>
		/// <returns>The string named according to <paramref name="messageName"/>
		/// </returns>
		public static String getMessage(String messageName)
		{
			// GetString with no culture argument uses the current UI culture and falls back to the
			// neutral resources. It returns null for a key that no culture defines. It throws
			// ArgumentNullException for a null name, and MissingManifestResourceException if no
			// resource set can be located at all.
			return messages.GetString(messageName);
		}


		/// <summary>
		/// The base name must match the name under which the resources are embedded in the
		/// assembly. If it does not, every getMessage call fails instead of returning text. The
		/// field is initialized before any static member of the class is first used, so getMessage
		/// never sees it unset.
		/// </summary>
		static System.Resources.ResourceManager messages = new System.Resources.ResourceManager
			("jnbproxy.jnbproxyMessages", System.Reflection.Assembly.GetExecutingAssembly());

		/// <summary>
		/// Private constructor to ensure there are no instances.
		/// </summary>
		private Messages()
		{
		}
	}
}
