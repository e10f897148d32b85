/*
 * Options page whose control shows a fixed label pointing users to the Register button on another
 * options page. RegisterOptionsPage builds a new RegisterOptionsControl each time its window is
 * requested and links it back to the page through the OptionsPage setter.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using com.renrador.jnbproxy.proxym;

namespace com.renrador.plugin {
    public class RegisterOptionsControl : System.Windows.Forms.UserControl {
	/// <summary>
	/// Obtained from ProxyMFactory by name each time a control is constructed.
	/// </summary>
	private com.renrador.jnbproxy.proxym.ProxyManager proxyManager = com.renrador.jnbproxy.proxym.ProxyMFactory.getInstance("PProxyManager");
	RegisterOptionsPage optionsPage;

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label label1;

	public RegisterOptionsPage OptionsPage {
	    set {
		optionsPage = value;
	    }
	}

	public RegisterOptionsControl() {
	    // Only builds the label; no registration state is read here.
	    InitializeComponent();
	}

	private string baseString() {
	    string res = (this.proxyManager.getInfo());
	    if (this.proxyManager.isTime()) {
		res = res + "\r\n";
		if (this.proxyManager.isTrial())
		{
		    res = res + "To register this RenraDor product, please send the registration key to RenraDor to receive an activation key.  You may do this when you purchase a license from RenraDor at www.vendor.example or sales@vendor.example, or you may do it after purchasing a license by visiting http://www.vendor.example/swreg.htm."; 
		}
	    }
	    else if (!this.proxyManager.checkProxy())
	    {
		res = res + "invalid key";
	    }
	    else
	    {
		res = res + "Thank you for registering this RenraDor product!";
	    }
	
	    return res;
	}

	/// <summary>
	/// Disposes designer components only when called from Dispose rather than from a finalizer,
	/// then lets the base control release the rest.
	/// </summary>
	protected override void Dispose(bool disposing) {
	    if (disposing && (components != null)) {
		components.Dispose();
	    }
	    base.Dispose(disposing);
	}

	private void InitializeComponent() {
	    this.label1 = new System.Windows.Forms.Label();
	    this.SuspendLayout();
	    // 
	    // label1
	    // 
	    this.label1.Location = new Point(33, 28);
	    this.label1.Name = "label1";
	    this.label1.Size = new Size(326, 57);
	    this.label1.TabIndex = 0;
	    this.label1.Text = "To register RenraDorPro, view the registration information, or toggle between SE and EE functionality, please use the Register button on the RenraDorPro About options page.";
	    // 
	    // RegisterOptionsControl
	    // 
	    this.AutoScaleDimensions = new SizeF(6F, 13F);
	    this.AutoScaleMode = AutoScaleMode.Font;
	    this.Controls.Add(this.label1);
	    this.Name = "RegisterOptionsControl";
	    this.Size = new Size(403, 263);
	    this.ResumeLayout(false);
	}
    }
}

namespace com.renrador.plugin {
    /// <summary>
    /// RegisterOptionsPage
    /// </summary>
    [System.Runtime.InteropServices.Guid("3B9E6D51-7A2C-4E08-8F14-C6A95D3E2B70")]
    public class RegisterOptionsPage : DialogPage {
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	protected override IWin32Window Window {
	    get {
		// No control is cached, so each request for the window returns a new instance placed at
		// the top-left corner.
		RegisterOptionsControl registerOptionsControl = new RegisterOptionsControl();
		registerOptionsControl.Location = new Point(0, 0);
		registerOptionsControl.OptionsPage = this;
		return registerOptionsControl;
	    }
	}
    }
}
