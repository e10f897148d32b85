// Stand-in for RenraDorPro's Windows Forms control that shows a Java AWT or SWT component (JNBShare). The Java
// component and its window are a host that is not rebuilt: this control keeps the component and takes the given size.
using System;
using System.Windows.Forms;

namespace com.renrador.embedding
{
	public class JavaControl : Control
	{
		private Object component;

		public JavaControl(Object component, int width, int height)
		{
			this.component = component;
			Size = new System.Drawing.Size(width, height);
		}
	}
}
