using System;
using System.Windows;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using com.renrador.jnbcore;

using com.renrador.embedding;

namespace com.renrador.embedding
{
	/// <summary>
	/// <p>This class, named JavaWPFControl, allows users to embed Java AWT or Eclipse SWT components in the WPF environment.
	/// You can add SWT and AWT components to your WPF project, and interact with'em basically how you'd expect.  Place a JavaWPFControl containing
	/// the Java component in your project and it'll render just like it should.</p>
	/// <p> The constructor takes three parameters: </p>
	/// <br><CODE>theComponent</CODE> -- the Java component who's to be brought into the WPF design surface.  It can be either a SWT or an AWT component.  This object can be retrieved how it normally would be (look up AWT in JBuilder for a JTextPane, and the link to a valid Java object will appear in the .NET project)
	/// <br><CODE>width</CODE> -- integer value for how wide we'd like it to be
	/// <br><CODE>height</CODE> -- integer value for how tall we'd like it to be
	/// <p>Why exactly do we need to pass in these parameters?  It would be nice to size it dynamically to fit what it gets embedded in.  For now, don't be surprised that you have to pass in width and height manually.
	/// <p>A typical instance of this class is the following call: <CODE>  Dim c As New JavaWPFControl(myJCalendar.Panel, 200, 200)</CODE>
	/// which would be an instance of a RenraDord JCalendar, inflated to 200 pixels wide, by 200 pixels tall.</p>
	/// <p>By adding the JavaWPFControl to the WPF project, as you can see here (note that jCalendar1 is an AWT component being read through RenraDorPro)</p>
	/// <p><IMG src="../../doc/images/CalendarWPF.gif">
	/// <p>you'll see the JavaWPFControl work its formatting magic!</p>
	/// <p>How does this baby work?  This control extends the WindowsFormsHost.  That allows us to treat the Java Component as any other, truth
	/// told -- there's no Java-specific logic here.
	/// </p>
	/// </summary>

	public class JavaWPFControl : System.Windows.Forms.Integration.WindowsFormsHost
	{
		public JavaWPFControl(Object theComponent, Int32 width, Int32 height)
		{
			// The size is set before validation, but an invalid component still aborts
			// construction.
			this.Width = width;
			this.Height = height;

			// This check runs before JavaControl is constructed, so a non-Java object never
			// reaches it.
			if (!isAWTorSWTComponent(theComponent)) {
				throw new System.InvalidOperationException(Messages.getMessage(Messages.JAVACONTROL_1));
			}

			Child = new JavaControl(theComponent, width, height);
		}

		/*
		 * The idea behind this function is to make sure that if you try to jam some kind of non-java component into
		 * this method, we throw a sanity exception on you...
		 */
		
		private static bool isAWTorSWTComponent(Object theComponent) {
			System.Type swtType;
			System.Type awtType;
			
			// Either lookup may yield null; one available framework is enough to continue.
			awtType = com.renrador.jnbcore.ArgConverter.getType("java.awt.Component");
			swtType = com.renrador.jnbcore.ArgConverter.getType("org.eclipse.swt.widgets.Control");
			// This throws only when neither AWT nor SWT is known, joining two messages with a
			// space.
			if (awtType == null && swtType == null) {
				throw new System.InvalidOperationException(Messages.getMessage(Messages.JAVACONTROL_2)+" "+Messages.getMessage(Messages.JAVACONTROL_3));
			}
        
			if (awtType != null) {
				// IsInstanceOfType returns false for null, so a null component falls through and
				// fails the check.
				if (awtType.IsInstanceOfType(theComponent)) {
					return true;
				}
			}
			if (swtType != null) {
				if (swtType.IsInstanceOfType(theComponent)) {
					return true;
				}
			}
			// A false result makes the constructor throw with the JAVACONTROL_1 message.
			return false;
		}
	}
}
