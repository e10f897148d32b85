namespace com.renrador.plugin {
    using System.Diagnostics;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), 
     DebuggerNonUserCodeAttribute()]
	internal class Resources {
	
        private static global::System.Resources.ResourceManager resourceMan;
	
        private static global::System.Globalization.CultureInfo resourceCulture;
	
        internal Resources() {
	}

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	    internal static global::System.Resources.ResourceManager ResourceManager {
		get {
		    if ((resourceMan == null)) {
			global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("com.renrador.plugin.Resources", typeof(Resources).Assembly);
			resourceMan = temp;
		    }
		    return resourceMan;
		}
	    }

	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	    internal static global::System.Globalization.CultureInfo Culture {
		get {
		    return resourceCulture;
		}
		set {
		    resourceCulture = value;
		}
	    }

	internal static string _201 {
	    get {
		return ResourceManager.GetString("201", resourceCulture);
	    }
	}

	internal static string _202 {
	    get {
		return ResourceManager.GetString("202", resourceCulture);
	    }
	}

	internal static string _203 {
	    get {
		return ResourceManager.GetString("203", resourceCulture);
	    }
	}

	internal static string _204 {
	    get {
		return ResourceManager.GetString("204", resourceCulture);
	    }
	}

	internal static string _206 {
	    get {
		return ResourceManager.GetString("206", resourceCulture);
	    }
	}

	internal static string Application {
	    get {
		return ResourceManager.GetString("Application", resourceCulture);
	    }
	}

	internal static string ApplicationIcon {
	    get {
		return ResourceManager.GetString("ApplicationIcon", resourceCulture);
	    }
	}

	internal static string ApplicationIconDescription {
	    get {
		return ResourceManager.GetString("ApplicationIconDescription", resourceCulture);
	    }
	}

	internal static string AssemblyName {
	    get {
		return ResourceManager.GetString("AssemblyName", resourceCulture);
	    }
	}

	internal static string AssemblyNameDescription {
	    get {
		return ResourceManager.GetString("AssemblyNameDescription", resourceCulture);
	    }
	}

	internal static string BadSaveFlags {
	    get {
		return ResourceManager.GetString("BadSaveFlags", resourceCulture);
	    }
	}

	internal static string DefaultNamespace {
	    get {
		return ResourceManager.GetString("DefaultNamespace", resourceCulture);
	    }
	}

	internal static string DefaultNamespaceDescription {
	    get {
		return ResourceManager.GetString("DefaultNamespaceDescription", resourceCulture);
	    }
	}

	internal static string EditorFormatString {
	    get {
		return ResourceManager.GetString("EditorFormatString", resourceCulture);
	    }
	}

	internal static string GeneralCaption {
	    get {
		return ResourceManager.GetString("GeneralCaption", resourceCulture);
	    }
	}

	internal static string NullFilename {
	    get {
		return ResourceManager.GetString("NullFilename", resourceCulture);
	    }
	}

	internal static string OutputFile {
	    get {
		return ResourceManager.GetString("OutputFile", resourceCulture);
	    }
	}

	internal static string OutputFileDescription {
	    get {
		return ResourceManager.GetString("OutputFileDescription", resourceCulture);
	    }
	}

	internal static string OutputType {
	    get {
		return ResourceManager.GetString("OutputType", resourceCulture);
	    }
	}

	internal static string OutputTypeDescription {
	    get {
		return ResourceManager.GetString("OutputTypeDescription", resourceCulture);
	    }
	}

	internal static string OutsideEditorFileChange {
	    get {
		return ResourceManager.GetString("OutsideEditorFileChange", resourceCulture);
	    }
	}

	internal static string Project {
	    get {
		return ResourceManager.GetString("Project", resourceCulture);
	    }
	}

	internal static string ProjectFile {
	    get {
		return ResourceManager.GetString("ProjectFile", resourceCulture);
	    }
	}

	internal static string ProjectFileDescription {
	    get {
		return ResourceManager.GetString("ProjectFileDescription", resourceCulture);
	    }
	}

	internal static string ProjectFolder {
	    get {
		return ResourceManager.GetString("ProjectFolder", resourceCulture);
	    }
	}

	internal static string ProjectFolderDescription {
	    get {
		return ResourceManager.GetString("ProjectFolderDescription", resourceCulture);
	    }
	}

	internal static System.Drawing.Icon projectIcon {
	    get {
		object obj = ResourceManager.GetObject("projectIcon", resourceCulture);
		return ((System.Drawing.Icon)(obj));
	    }
	}

	internal static string SCCError {
	    get {
		return ResourceManager.GetString("SCCError", resourceCulture);
	    }
	}

	internal static string StartupObject {
	    get {
		return ResourceManager.GetString("StartupObject", resourceCulture);
	    }
	}

	internal static string StartupObjectDescription {
	    get {
		return ResourceManager.GetString("StartupObjectDescription", resourceCulture);
	    }
	}

	internal static string TargetPlatform {
	    get {
		return ResourceManager.GetString("TargetPlatform", resourceCulture);
	    }
	}

	internal static string TargetPlatformDescription {
	    get {
		return ResourceManager.GetString("TargetPlatformDescription", resourceCulture);
	    }
	}

	internal static string TargetPlatformLocation {
	    get {
		return ResourceManager.GetString("TargetPlatformLocation", resourceCulture);
	    }
	}

	internal static string TargetPlatformLocationDescription {
	    get {
		return ResourceManager.GetString("TargetPlatformLocationDescription", resourceCulture);
	    }
	}

	internal static string UnknownFileFormat {
	    get {
		return ResourceManager.GetString("UnknownFileFormat", resourceCulture);
	    }
	}
    }
}
