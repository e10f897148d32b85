/*
 * Holds the GUIDs of a command set, an output window pane and an editor factory, each as a string
 * constant and as a parsed Guid, and imports the Win32 SetParent call, which moves a window under
 * a new parent handle.
 */
using System;

namespace com.renrador.plugin
{
    /// <summary>
    /// The GUIDs of the plug-in's command set, output pane and editor factory.
    /// </summary>
    static class GuidList
    {
        public const string guidRenraDor_pluginCmdSetString = "9c5d68b0-bec3-4872-b639-92b0f1ebb16b";
        public const string guidRenraDorOutputWindowPaneString = "a96e7337-5b1b-4706-873c-c11b5b7e99ab";
        public const string guidEditorFactoryString = "0f5809c9-31ad-4c48-ab9a-8d743e07e0d6";

        /// <summary>
        /// Each Guid is parsed from the string constant above it, so the string and Guid forms of
        /// an identifier always name the same value.
        /// </summary>
        public static readonly Guid guidRenraDor_pluginCmdSet = new Guid(guidRenraDor_pluginCmdSetString);
        public static readonly Guid guidRenraDorOutputWindowPane = new Guid(guidRenraDorOutputWindowPaneString);
        public static readonly Guid guidEditorFactory = new Guid(guidEditorFactoryString);
    }

    internal static class Win32Methods
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
