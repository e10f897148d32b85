/*
 * Declares a callback that receives a main, fill and text color.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using com.renrador.jnbshare;
using EnvDTE;
using VSLangProj;
using com.renrador.jnbproxyGui;

namespace com.renrador.plugin
{
    /// <summary>
    /// Any method taking three System.Drawing.Color values in this order can be bound.
    /// </summary>
    public delegate void SetColor(System.Drawing.Color mainColor, System.Drawing.Color fillColor, System.Drawing.Color textColor);
}
