using System;
using System.ComponentModel;

namespace com.renrador.plugin {
    /// <summary>
    /// Reads the plug-in's strings by name.
    /// </summary>
    internal static class SR {
	/// <summary>
	/// Looks the name up under Resources.Culture. ResourceManager returns null when no such
	/// resource exists.
	/// </summary>
	public static string GetString(string name) {
	    return Resources.ResourceManager.GetString(name, Resources.Culture);
	}
    }

    /// <summary>
    /// A property's category, localized through the plug-in's strings.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRCategoryAttribute : CategoryAttribute {
	public SRCategoryAttribute(string category) : base(category) {
	}

	/// <summary>
	/// CategoryAttribute calls this on first use. A null result keeps the category text as given.
	/// </summary>
	protected override string GetLocalizedString(string value) {
	    return SR.GetString(value);
	}
    }

    /// <summary>
    /// A property's description, localized through the plug-in's strings.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDescriptionAttribute : DescriptionAttribute {
	public SRDescriptionAttribute(string description) : base(description) {
	}

	public override string Description {
	    get {
		// Falls back to the raw key when no resource of that name exists, so a missing entry still
		// shows readable text.
		return SR.GetString(DescriptionValue) ?? DescriptionValue;
	    }
	}
    }
}
