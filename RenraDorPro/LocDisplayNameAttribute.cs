using System;
using System.Text;
using System.ComponentModel;


namespace com.renrador.plugin {
    /// <summary>
    /// LocDisplayName Attribute. This attribute allows the localization of the string shown in 
    /// the Property Windows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class |
    AttributeTargets.Property |
    AttributeTargets.Field,
    Inherited = false, AllowMultiple = false)]

    internal sealed class LocDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute {

	private string name;

	public LocDisplayNameAttribute(string name) : base() {
	    this.name = name;
	}

	/// <summary>
	/// Looked up on every read. A key with no resource string shows the key itself rather than
	/// null.
	/// </summary>
	public override string DisplayName {
	    get {
		string s = SR.GetString(this.name);
		if (s == null) {
		    return this.name;
		}
		return s;
	    }
	}
    }
}
