/*
 * Tools-options page for proxy generation settings held in two shared option objects, JavaOptions2
 * and JNBProxyOptions. In reset, the control copies their current values into check boxes and
 * radio buttons, and it exposes the checked states as properties. The page creates a fresh control
 * whenever Visual Studio asks for its window. On Apply it writes the control's values into the
 * option objects and saves both; on Cancel it resets them and reloads the control.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using com.renrador.jnbproxyGui;
using com.renrador;


namespace com.renrador.plugin {
    public class ProxyGenerationOptionsControl : UserControl {
	ProxyGenerationOptionsPage optionsPage;

	private System.ComponentModel.IContainer components;
	private CheckBox tigerCompatible;
	private CheckBox askAboutLong;
	private CheckBox mapEnums;
	private Label label1;
	private RadioButton chooseFilesRadioButton;
	private GroupBox groupBox1;
	private RadioButton chooseFolderRadioButton;
	private RadioButton alwaysAskRadioButton;

	public ProxyGenerationOptionsPage OptionsPage {
	    set {
		optionsPage = value;
	    }
	}

	/// <summary>
	/// Taken from the Instance properties once, when the control is constructed; reset reads from
	/// these fields.
	/// </summary>
	private JavaOptions2 javaOptions = JavaOptions2.Instance;

	private JNBProxyOptions jnbproxyOptions = JNBProxyOptions.Instance;

	public ProxyGenerationOptionsControl() {
	    // reset must follow InitializeComponent because it sets Checked on controls created there.
	    InitializeComponent();
	    reset();
	}

	/// <summary>
	/// The check box behind this is disabled and hidden, so its state comes only from reset and is
	/// written back unchanged on Apply.
	/// </summary>
	internal bool Is50Targeted {
	    get {
		return tigerCompatible.Checked;
	    }
	}

	internal bool MapEnums {
	    get {
		return mapEnums.Checked;
	    }
	}

	internal bool AskAboutLongOperations {
	    get {
		return askAboutLong.Checked;
	    }
	}

	/// <summary>
	/// Falls through to CHOOSE_FOLDER whenever neither of the other two buttons is checked.
	/// </summary>
	internal FilesOrFolder FilesOrFolderChoice {
	    get {
		if (alwaysAskRadioButton.Checked) {
		    return FilesOrFolder.ALWAYS_ASK;
		} else if (chooseFilesRadioButton.Checked) {
		    return FilesOrFolder.CHOOSE_FILES;
		} else {
		    return FilesOrFolder.CHOOSE_FOLDER;
		}
	    }
	    set {
		switch (value) {
		case FilesOrFolder.ALWAYS_ASK:
		    alwaysAskRadioButton.Checked = true;
		    chooseFilesRadioButton.Checked = false;
		    chooseFolderRadioButton.Checked = false;
		    break;
		case FilesOrFolder.CHOOSE_FILES:
		    alwaysAskRadioButton.Checked = false;
		    chooseFilesRadioButton.Checked = true;
		    chooseFolderRadioButton.Checked = false;
		    break;
		case FilesOrFolder.CHOOSE_FOLDER:
		    alwaysAskRadioButton.Checked = false;
		    chooseFilesRadioButton.Checked = false;
		    chooseFolderRadioButton.Checked = true;
		    break;
		default:
		    // Any value outside the three named members throws, so reset fails on such a stored
		    // choice.
		    throw new NotSupportedException("silly value: " + value.ToString());
		}
	    }
	}

	internal void reset() {
	    tigerCompatible.Checked = javaOptions.Is50Targeted;
	    mapEnums.Checked = javaOptions.MapEnums;
	    askAboutLong.Checked = jnbproxyOptions.AskAboutLongOperations;
	    this.FilesOrFolderChoice = jnbproxyOptions.FilesOrFolderChoice;
	}

	protected override void Dispose(bool disposing) {
	    if (disposing && (components != null)) {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	private void InitializeComponent() {
	    this.tigerCompatible = new CheckBox();
	    this.askAboutLong = new CheckBox();
	    this.mapEnums = new CheckBox();
	    this.label1 = new Label();
	    this.chooseFilesRadioButton = new RadioButton();
	    this.groupBox1 = new GroupBox();
	    this.chooseFolderRadioButton = new RadioButton();
	    this.alwaysAskRadioButton = new RadioButton();
	    this.groupBox1.SuspendLayout();
	    this.SuspendLayout();
	    // 
	    // tigerCompatible
	    // 
	    this.tigerCompatible.AutoSize = true;
	    this.tigerCompatible.Enabled = false;
	    this.tigerCompatible.Location = new Point(3, 10);
	    this.tigerCompatible.Name = "tigerCompatible";
	    this.tigerCompatible.Size = new Size(336, 17);
	    this.tigerCompatible.TabIndex = 1;
	    this.tigerCompatible.Text = "Generate J2SE 5.0-targeted proxies (applies to Java-to-.NET only)";
	    this.tigerCompatible.UseVisualStyleBackColor = true;
	    this.tigerCompatible.Visible = false;
	    // 
	    // askAboutLong
	    // 
	    this.askAboutLong.AutoSize = true;
	    this.askAboutLong.Location = new Point(3, 54);
	    this.askAboutLong.Name = "askAboutLong";
	    this.askAboutLong.Size = new Size(329, 17);
	    this.askAboutLong.TabIndex = 2;
	    this.askAboutLong.Text = "Confirm whether time-consuming operations should be performed";
	    this.askAboutLong.UseVisualStyleBackColor = true;
	    // 
	    // mapEnums
	    // 
	    this.mapEnums.AutoSize = true;
	    this.mapEnums.Location = new Point(3, 32);
	    this.mapEnums.Name = "mapEnums";
	    this.mapEnums.Size = new Size(323, 17);
	    this.mapEnums.TabIndex = 3;
	    this.mapEnums.Text = "Map Java enums to .NET enums (applies to .NET-to-Java only)";
	    this.mapEnums.UseVisualStyleBackColor = true;
	    // 
	    // label1
	    // 
	    this.label1.Location = new Point(-2, 20);
	    this.label1.Name = "label1";
	    this.label1.Size = new Size(342, 26);
	    this.label1.TabIndex = 3;
	    this.label1.Text = "When dragging a folder onto Edit classpath/\r\nassembly list, what should happen?";
	    // 
	    // chooseFilesRadioButton
	    // 
	    this.chooseFilesRadioButton.AutoSize = true;
	    this.chooseFilesRadioButton.Location = new Point(5, 89);
	    this.chooseFilesRadioButton.Name = "chooseFilesRadioButton";
	    this.chooseFilesRadioButton.Size = new Size(215, 17);
	    this.chooseFilesRadioButton.TabIndex = 2;
	    this.chooseFilesRadioButton.Text = "Add folder contents (jar files or dlls/exes)";
	    this.chooseFilesRadioButton.UseVisualStyleBackColor = true;
	    // 
	    // groupBox1
	    // 
	    this.groupBox1.Controls.Add(this.label1);
	    this.groupBox1.Controls.Add(this.chooseFilesRadioButton);
	    this.groupBox1.Controls.Add(this.chooseFolderRadioButton);
	    this.groupBox1.Controls.Add(this.alwaysAskRadioButton);
	    this.groupBox1.Location = new Point(2, 78);
	    this.groupBox1.Name = "groupBox1";
	    this.groupBox1.Size = new Size(255, 110);
	    this.groupBox1.TabIndex = 5;
	    this.groupBox1.TabStop = false;
	    this.groupBox1.Text = "Folder drag-and-drop";
	    // 
	    // chooseFolderRadioButton
	    // 
	    this.chooseFolderRadioButton.AutoSize = true;
	    this.chooseFolderRadioButton.Location = new Point(5, 69);
	    this.chooseFolderRadioButton.Name = "chooseFolderRadioButton";
	    this.chooseFolderRadioButton.Size = new Size(183, 17);
	    this.chooseFolderRadioButton.TabIndex = 1;
	    this.chooseFolderRadioButton.Text = "Only include folder, not contents, ";
	    this.chooseFolderRadioButton.UseVisualStyleBackColor = true;
	    // 
	    // alwaysAskRadioButton
	    // 
	    this.alwaysAskRadioButton.AutoSize = true;
	    this.alwaysAskRadioButton.Checked = true;
	    this.alwaysAskRadioButton.Location = new Point(5, 49);
	    this.alwaysAskRadioButton.Name = "alwaysAskRadioButton";
	    this.alwaysAskRadioButton.Size = new Size(78, 17);
	    this.alwaysAskRadioButton.TabIndex = 0;
	    this.alwaysAskRadioButton.TabStop = true;
	    this.alwaysAskRadioButton.Text = "Always ask";
	    this.alwaysAskRadioButton.UseVisualStyleBackColor = true;
	    // 
	    // ProxyGenerationOptionsControl
	    // 
	    this.AutoScaleDimensions = new SizeF(6F, 13F);
	    this.AutoScaleMode = AutoScaleMode.Font;
	    this.Controls.Add(this.groupBox1);
	    this.Controls.Add(this.mapEnums);
	    this.Controls.Add(this.askAboutLong);
	    this.Controls.Add(this.tigerCompatible);
	    this.Name = "ProxyGenerationOptionsControl";
	    this.Size = new Size(461, 210);
	    this.groupBox1.ResumeLayout(false);
	    this.groupBox1.PerformLayout();
	    this.ResumeLayout(false);
	    this.PerformLayout();
	}
    }

    [Guid("2F547749-8146-4395-9DA1-823CC4B66D5F")]
	public class ProxyGenerationOptionsPage : DialogPage {
	ProxyGenerationOptionsControl page;
	private System.ComponentModel.IContainer components;

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	protected override IWin32Window Window {
	    get {
		// A new control is built on every access and replaces the previous one in page; OnApply
		// acts on whichever control was built last.
		this.page = new ProxyGenerationOptionsControl();
		this.page.Location = new Point(0, 0);
		this.page.OptionsPage = this;
		return page;
	    }
	}

	protected override void OnApply(PageApplyEventArgs e) {
	    // Cancel discards edits: the option objects are reset and the control then reruns its own
	    // reset.
	    if (e.ApplyBehavior == ApplyKind.Cancel) {
		JNBProxyOptions.reset();
		JavaOptions2.reset();
		this.page.reset();
	    } else if (e.ApplyBehavior == ApplyKind.Apply) {
		JavaOptions2 javaOptions = JavaOptions2.Instance;
		javaOptions.Is50Targeted = this.page.Is50Targeted;
		javaOptions.MapEnums = this.page.MapEnums;
		
		JNBProxyOptions jnbproxyOptions = JNBProxyOptions.Instance;
		jnbproxyOptions.AskAboutLongOperations = this.page.AskAboutLongOperations;
		jnbproxyOptions.FilesOrFolderChoice = this.page.FilesOrFolderChoice;

		// Both objects are filled before either is saved.
		javaOptions.save();
		jnbproxyOptions.save();
	    }		

	    base.OnApply(e);
	}

	protected override void OnActivate(CancelEventArgs e) {
	    base.OnActivate(e);
	}

	protected override void OnDeactivate(CancelEventArgs e) {
	    base.OnDeactivate(e);
	}

	protected override void Dispose(bool disposing) {
	    if (disposing && (components != null)) {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	private void InitializeComponent() {
	    this.components = new System.ComponentModel.Container();
	}
    }
}
