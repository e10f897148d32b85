/*
 * Project property page that shows the project file name and folder read-only and lets the user
 * pick a target platform. BindProperties loads the stored TargetPlatform name into a field. The
 * TargetPlatform setter changes that field and marks the page dirty. ApplyChanges writes the enum
 * name back to the project and clears the dirty flag.
 */
namespace com.renrador.plugin {
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Package;
    using System.IO;
    using Microsoft;

    [ComVisible(true), Guid("DC25C0B0-7DE6-4ac2-9EBC-433E59BAC4D6")]
    public class GeneralPropertyPage : SettingsPage {

	/// <summary>
	/// Stays v4 when the project has no TargetPlatform value or has an empty one.
	/// </summary>
	PlatformType targetPlatform = PlatformType.v4;

	public GeneralPropertyPage() {
	    this.Name = SR.GetString("GeneralCaption");
	}
     
	public override string GetClassName() {
	    return this.GetType().FullName;
	}

	protected override void BindProperties() {
	    if (this.ProjectMgr == null) {
		return;
	    }

	    String s = this.ProjectMgr.GetProjectProperty("TargetPlatform", false);

	    if (s != null && s.Length > 0) {
		// Enum.Parse needs an exact member name and throws on any other text.
		targetPlatform = (PlatformType)Enum.Parse(typeof(PlatformType), s);
	    }
	}

	protected override int ApplyChanges() {
	    if (this.ProjectMgr == null) {
		return Microsoft.VisualStudio.VSConstants.E_INVALIDARG;
	    }
	    // Stored as the enum member name, the same form BindProperties parses back.
	    this.ProjectMgr.SetProjectProperty("TargetPlatform", targetPlatform.ToString());
	    this.IsDirty = false;
	    return Microsoft.VisualStudio.VSConstants.S_OK;
	}

	[
	 SRCategoryAttribute("Project"),
	     LocDisplayName("ProjectFile"),
	     SRDescription("ProjectFileDescription")
	     ]
	    public string ProjectFile {
		get { return Path.GetFileName(this.ProjectMgr.ProjectFile); }
	    }

	[
	 SRCategoryAttribute("Project"),
	     LocDisplayName("ProjectFolder"),
	     SRDescription("ProjectFolderDescription")
	     ]
	    public string ProjectFolder {
		get { return Path.GetDirectoryName(this.ProjectMgr.ProjectFolder); }
	    }
	
	[
	 SRCategoryAttribute("Project"),
	     LocDisplayName("TargetPlatform"),
	     SRDescription("TargetPlatformDescription")
	     ]
	    public PlatformType TargetPlatform {
	    
	    get {
		return this.targetPlatform;
	    }
	    set {
		this.targetPlatform = value;
		// Marking the page dirty is what lets the settings page call ApplyChanges for this edit.
		this.IsDirty = true;
	    }
	}
    }
}
