/*
 * Registers an options dialog page, identified by its Guid, whose window is an
 * AboutOptionsControl. Each read of Window builds a new control at the origin and gives it a
 * reference back to this page. The page stores no settings of its own, so applying it only defers
 * to the base class.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using System.Windows.Forms;
using BSTR=System.IntPtr;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;


namespace com.renrador.plugin
{
	/// <summary>
	/// AboutOptionsPage
	/// </summary>
	[Guid("C69C6887-F083-4ae8-9843-CF21433EBA1A")]
	public class AboutOptionsPage : DialogPage
	{
		#region fields
		private System.ComponentModel.IContainer components;
		#endregion

		#region properties
		/// <summary>
		/// Hidden from property browsing and from designer serialization, so the window is never
		/// treated as a setting.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		override protected IWin32Window Window
		{
			get
			{
				// No caching: each get returns a fresh control.
				AboutOptionsControl aboutOptionsControl = new AboutOptionsControl();
				aboutOptionsControl.Location = new System.Drawing.Point(0, 0);
				aboutOptionsControl.OptionsPage = this;
				return aboutOptionsControl;
			}	
		}
		#endregion

		#region methods
		protected override void OnApply(DialogPage.PageApplyEventArgs e)
		{
			base.OnApply (e);
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
