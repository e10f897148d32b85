/*
 * Shows and applies, on a Visual Studio options page, how the plug-in reaches the Java side.
 * JavaOptionsControl loads its radio buttons, host and port from the JavaOptions2 singleton when
 * it is built and again through reset. JavaOptionsPage builds a new control each time the shell
 * reads its Window. On Apply it copies the control's values into the singleton and saves them. On
 * Cancel it resets the singleton and then reloads the control from it.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using com.renrador.jnbproxyGui;
using com.renrador.jnbshare;

namespace com.renrador.plugin {
    /// <summary>
    /// How the plug-in reaches the Java side: shared memory, or tcp/binary or http to a host and port.
    /// </summary>
    public class JavaOptionsControl : UserControl {
	JavaOptionsPage optionsPage;

	private RadioButton sharedMemRadioButton = new RadioButton();
	private RadioButton tcpRadioButton = new RadioButton();
	private RadioButton httpRadioButton = new RadioButton();
	private TextBox remoteHost = new TextBox();
	private NumericUpDown remotePort = new NumericUpDown();

	public JavaOptionsPage OptionsPage {
	    set {
		optionsPage = value;
	    }
	}

	/// <summary>
	/// Captured once when the control is built; reset reads this reference, not a fresh
	/// JavaOptions2.Instance.
	/// </summary>
	private JavaOptions2 javaOptions = JavaOptions2.Instance;

	public JavaOptionsControl() {
	    InitializeComponent();
	    reset();
	}

	/// <summary>
	/// With neither the tcp nor the http button checked the result is LocalJVM, so shared memory is
	/// also the fallback.
	/// </summary>
	internal JavaScheme Protocol {
	    get {
		if (tcpRadioButton.Checked) {
		    return JavaScheme.TCP;
		} else if (httpRadioButton.Checked) {
		    return JavaScheme.HTTP;
		} else {
		    return JavaScheme.LocalJVM;
		}
	    }
	}

	internal string RemoteHost {
	    get {
		return remoteHost.Text;
	    }
	}

	internal int RemotePort {
	    get {
		// NumericUpDown holds a decimal limited here to 0 through 65535 (Maximum is set in
		// InitializeComponent and Minimum keeps its default of 0), so the cast to int cannot
		// overflow.
		return (int)remotePort.Value;
	    }
	}

	internal void reset() {
	    // LocalJVM and SHAREDMEM are the same enum value, so a stored SHAREDMEM checks the shared
	    // memory button.
	    sharedMemRadioButton.Checked = javaOptions.Protocol == JavaScheme.LocalJVM;
	    tcpRadioButton.Checked = javaOptions.Protocol == JavaScheme.TCP;
	    httpRadioButton.Checked = javaOptions.Protocol == JavaScheme.HTTP;
	    remoteHost.Text = javaOptions.RemoteHost;
	    // A stored port outside 0 through 65535 makes NumericUpDown throw
	    // ArgumentOutOfRangeException here, and the control then fails to build.
	    remotePort.Value = javaOptions.RemotePort;
	}

	private void InitializeComponent() {
	    Label hostLabel = new Label();
	    Label portLabel = new Label();
	    this.SuspendLayout();
	    this.sharedMemRadioButton.AutoSize = true;
	    this.sharedMemRadioButton.Location = new Point(3, 10);
	    this.sharedMemRadioButton.Text = "Shared memory (the JVM runs in the plug-in's process)";
	    this.tcpRadioButton.AutoSize = true;
	    this.tcpRadioButton.Location = new Point(3, 33);
	    this.tcpRadioButton.Text = "TCP/binary";
	    this.httpRadioButton.AutoSize = true;
	    this.httpRadioButton.Location = new Point(3, 56);
	    this.httpRadioButton.Text = "HTTP/SOAP";
	    hostLabel.Location = new Point(20, 85);
	    hostLabel.Size = new Size(80, 17);
	    hostLabel.Text = "Remote host:";
	    this.remoteHost.Location = new Point(105, 82);
	    this.remoteHost.Size = new Size(200, 20);
	    portLabel.Location = new Point(20, 111);
	    portLabel.Size = new Size(80, 17);
	    portLabel.Text = "Remote port:";
	    this.remotePort.Location = new Point(105, 108);
	    this.remotePort.Maximum = 65535;
	    this.AutoScaleDimensions = new SizeF(6F, 13F);
	    this.AutoScaleMode = AutoScaleMode.Font;
	    this.Controls.AddRange(new Control[] { sharedMemRadioButton, tcpRadioButton, httpRadioButton, hostLabel, remoteHost, portLabel, remotePort });
	    this.Name = "JavaOptionsControl";
	    this.Size = new Size(461, 210);
	    this.ResumeLayout(false);
	    this.PerformLayout();
	}
    }

    [Guid("5A7C3E42-0D7B-4F58-9B0B-2E6C7D1A4F31")]
    public class JavaOptionsPage : DialogPage {
	JavaOptionsControl page;

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	protected override IWin32Window Window {
	    get {
		this.page = new JavaOptionsControl();
		this.page.Location = new Point(0, 0);
		this.page.OptionsPage = this;
		return page;
	    }
	}

	protected override void OnApply(PageApplyEventArgs e) {
	    if (e.ApplyBehavior == ApplyKind.Cancel) {
		// The singleton is reset before the control, so that the control's reset then shows
		// whatever state the singleton reset leaves.
		JavaOptions2.reset();
		// page is the control made by the most recent read of Window.
		this.page.reset();
	    } else if (e.ApplyBehavior == ApplyKind.Apply) {
		JavaOptions2 javaOptions = JavaOptions2.Instance;
		javaOptions.Protocol = this.page.Protocol;
		javaOptions.RemoteHost = this.page.RemoteHost;
		javaOptions.RemotePort = this.page.RemotePort;
		javaOptions.save();
	    }
	    // The base call runs for every apply kind, not only for Cancel and Apply.
	    base.OnApply(e);
	}
    }
}
