// Stand-in for RenraDorPro's GUI (jnbproxyGui): starting and stopping the Java side for the editor, and the Visual
// Studio theme colours it is drawn in.
using System;
using System.Drawing;

namespace com.renrador.jnbproxyGui
{
	/// <summary>
	/// Starts and stops the Java side for the editor. The Java side is not rebuilt: this stand-in starts none, so
	/// stopping has nothing to stop.
	/// </summary>
	public class JavaStarter
	{
		private static JavaStarter instance = new JavaStarter();

		public static JavaStarter Instance
		{
			get { return instance; }
		}

		public void javaStop()
		{
		}
	}

	/// <summary>
	/// The colours of the Visual Studio theme. The theme service is part of Visual Studio, which is not rebuilt: the
	/// system colours stand in for the theme's.
	/// </summary>
	public class EnvironmentHelper
	{
		public EnvironmentHelper(Type uiShellType, IServiceProvider serviceProvider, Delegate setColor)
		{
		}

		public void GetThemeColors(out Color windowColor, out Color backColor, out Color textColor)
		{
			windowColor = SystemColors.Window;
			backColor = SystemColors.Control;
			textColor = SystemColors.ControlText;
		}
	}
}
