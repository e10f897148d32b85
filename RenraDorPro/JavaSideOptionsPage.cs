/*
 * Shows and applies, on a Visual Studio options page, the Java side the plug-in starts: the JVM
 * library path, the two jar paths and the heap setting. JavaSideOptionsControl fills its four text
 * boxes from the JavaOptions2 singleton when it is built and again through reset.
 * JavaSideOptionsPage builds a new control on each Window read. On Apply it copies the four
 * strings into the singleton exactly as typed, without checks, and saves them. On Cancel it resets
 * the singleton and reloads the control.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using com.renrador.jnbproxyGui;

namespace com.renrador.plugin {
    /// <summary>
    /// The Java side that the plug-in starts: the JVM library, the jnbcore and bcel jar files, the Java heap size.
    /// </summary>
    public class JavaSideOptionsControl : UserControl {
	JavaSideOptionsPage optionsPage;

	private TextBox jvmDll = new TextBox();
	private TextBox jnbcoreFile = new TextBox();
	private TextBox bcelFile = new TextBox();
	private TextBox javaMem = new TextBox();

	public JavaSideOptionsPage OptionsPage {
	    set {
		optionsPage = value;
	    }
	}

	private JavaOptions2 javaOptions = JavaOptions2.Instance;

	public JavaSideOptionsControl() {
	    InitializeComponent();
	    reset();
	}

	internal string JvmDll {
	    get {
		return jvmDll.Text;
	    }
	}

	internal string JnbcoreFile {
	    get {
		return jnbcoreFile.Text;
	    }
	}

	internal string BcelFile {
	    get {
		return bcelFile.Text;
	    }
	}

	internal string JavaMem {
	    get {
		return javaMem.Text;
	    }
	}

	internal void reset() {
	    jvmDll.Text = javaOptions.JvmDll;
	    jnbcoreFile.Text = javaOptions.JnbcoreFile;
	    bcelFile.Text = javaOptions.BcelFile;
	    javaMem.Text = javaOptions.JavaMem;
	}

	/// <summary>
	/// Lays out one label and box per row, 26 pixels apart from y = 10, so the rows start at 10,
	/// 36, 62 and 88. Each label sits 3 pixels lower than its box so its text lines up with the
	/// box's text.
	/// </summary>
	private void InitializeComponent() {
	    this.SuspendLayout();
	    int y = 10;
	    foreach (object[] row in new object[][] {
		    new object[] { "JVM library (jvm.dll):", jvmDll },
		    new object[] { "jnbcore.jar:", jnbcoreFile },
		    new object[] { "bcel.jar:", bcelFile },
		    new object[] { "Java heap (-Xmx):", javaMem } }) {
		Label label = new Label();
		label.Location = new Point(3, y + 3);
		label.Size = new Size(120, 17);
		label.Text = (string)row[0];
		TextBox box = (TextBox)row[1];
		box.Location = new Point(125, y);
		box.Size = new Size(320, 20);
		this.Controls.Add(label);
		this.Controls.Add(box);
		y += 26;
	    }
	    this.AutoScaleDimensions = new SizeF(6F, 13F);
	    this.AutoScaleMode = AutoScaleMode.Font;
	    this.Name = "JavaSideOptionsControl";
	    this.Size = new Size(461, 210);
	    this.ResumeLayout(false);
	    this.PerformLayout();
	}
    }

    [Guid("8E1F4B27-6C3D-4A95-B7E2-93D05A6C1B48")]
    public class JavaSideOptionsPage : DialogPage {
	/// <summary>
	/// page is the control from the most recent Window read; OnApply reads and resets this control.
	/// </summary>
	JavaSideOptionsControl page;

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	protected override IWin32Window Window {
	    get {
		this.page = new JavaSideOptionsControl();
		this.page.Location = new Point(0, 0);
		this.page.OptionsPage = this;
		return page;
	    }
	}

	protected override void OnApply(PageApplyEventArgs e) {
	    if (e.ApplyBehavior == ApplyKind.Cancel) {
		// The singleton is reset first, so the control's reset then reloads whatever that leaves
		// in the singleton.
		JavaOptions2.reset();
		this.page.reset();
	    } else if (e.ApplyBehavior == ApplyKind.Apply) {
		JavaOptions2 javaOptions = JavaOptions2.Instance;
		javaOptions.JvmDll = this.page.JvmDll;
		javaOptions.JnbcoreFile = this.page.JnbcoreFile;
		javaOptions.BcelFile = this.page.BcelFile;
		javaOptions.JavaMem = this.page.JavaMem;
		javaOptions.save();
	    }
	    base.OnApply(e);
	}
    }
}
