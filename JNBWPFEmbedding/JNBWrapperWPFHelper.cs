using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace JNBTest
{
	/// <summary>
	/// This is the part of JNBWrapperWPF that's packaged in the RenraDor assembly.
	/// The basic idea behind the split between this class and JNBWrapperWPF is to localize the dependencies
	/// on UI libraries and frameworks (in this case, WPF).  This way, users who use Windows Forms but don't
	/// need WPF will not require it.
	/// </summary>
	public class JNBWrapperWPFHelper
	{
		[DllImport("user32", EntryPoint = "ShowWindow")]
		private static extern int ShowWindow(IntPtr hWnd,int nCmdShow);

		/* support functions */
		private delegate void WPFInitialize();
		private delegate void wpfResize(double width, double height);
		
		/* WPF related state */
		private System.Windows.Controls.Control theWPFControl;
		private ElementHost theElementHost;
		private Panel theWinFormsControl;
		private double wpfElementHeight;
		private double wpfElementWidth;

		/* support constants */
		const Int32 SW_SHOWNORMAL = 1;
		const Int32 SW_SHOW = 5;
	
		/*
		 * This function is called from JNBWrapperWPF
		 * It's implemented here in order to allow the code *in* this assembly (JNBWrapperWPFHelper) to implement WPF functionality
		 * This way, WPF is only necessary here (in the Helper, which is called by JNBWrapperWinForms [which calls JNBWrapperWPF]), and not in JNBWrapperWPF
		 * We return a Panel that contains an ElementHost that contains the WPF user control passed in as a parameter
		 */
		public Panel getTheWinFormsControl()
		{
			return theWinFormsControl;
		}

		/*
		 * c is the WPF user control (otherwise known as the guest control)
		 */
		public JNBWrapperWPFHelper(object c)
		{
			// The cast throws InvalidCastException unless c is a WPF Control, before any host is
			// built.
			theWPFControl = (System.Windows.Controls.Control) c;

			/* 
			 * display an elementhost to which we will add the child, the WPF guest user control
			 * why are we using Invoke here?  Why do we need to make sure that the main thread handles precisely this part of the code?
			 * because we're going to call some Win32 code -- namely, the handle creation.  We might otherwise encounter a situation in which we
			 * call Win32 code from a different thread...
			 */
			theWPFControl.Dispatcher.Invoke
				(
				 new WPFInitialize(WPFInitializeProc)
				 );
		}
		
		/*
		 * why in a single proc?  why didn't we incorporate this code into the constructor?  because it has to be
		 * called via Invoke, which operates on methods, rather than constructors
		 */
		private void WPFInitializeProc()
		{
			wpfElementHeight = theWPFControl.Height;
			wpfElementWidth = theWPFControl.Width;
			
			theElementHost = new ElementHost();
			theElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
			
			// The host's handle is created before the WPF child is attached.
			IntPtr hWindow = theElementHost.Handle; // if we don't do this, we throw an exception--force the window handle to be created
			theElementHost.Child = theWPFControl;

			Panel p = new Panel();
			// The element host is wrapped in a plain Panel because callers receive it as a Panel.
			p.Controls.Add(theElementHost);

			theWinFormsControl = p;
		}

		public void resize(double width, double height)
		{
			// Invoke runs the resize on the host's owning thread and blocks until it finishes.
			if (theElementHost != null)
				theElementHost.Invoke(new wpfResize(wpfResizeProc), new Object[]{width, height});
		}
		
		private void wpfResizeProc(double width, double height)
		{
			wpfElementHeight = height;
			wpfElementWidth = width;

			// Sizes are truncated toward zero, so a width of 200.7 becomes 200 pixels.
			theWinFormsControl.Height = (int) height;
			theWinFormsControl.Width = (int) width;
			theElementHost.Height = (int) height;
			theElementHost.Width = (int) width;
		}
	
		public void RunnerProcHelper()
		{
			// This applies the size captured at initialization or by the last resize.
			if (theElementHost != null) {
				/* we need to do this here because we don't learn about the size of the WPF control---which is only available
				   after it's added as a child within a given container---until after some creation/showing has been done
				*/
				theWinFormsControl.Height = (int) wpfElementHeight;
				theWinFormsControl.Width = (int) wpfElementWidth;

				// The host's control is created before it is shown.
				theElementHost.CreateControl();
				theElementHost.Show();

				/* we may need this, because of the way that the foster child is nested... */
				ShowWindow(theElementHost.Handle,SW_SHOWNORMAL);
			}
		}
	}
}
