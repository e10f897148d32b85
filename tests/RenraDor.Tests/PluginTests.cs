/*
 * Tests exercise the plug-in's WinForms controls and helpers outside Visual Studio, each building
 * its object directly and checking results through public members or the values Visual Studio
 * interfaces return. The nested pane class records output text in memory so that writer output can
 * be compared as a string. The options test clears the per-user registry key first and then relies
 * on the order save, change in memory, reset to show that only saved values come back. The nested
 * project subclass makes the node's protected command query callable so that command routing can
 * be checked without a running shell.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using com.renrador.jnbproxy.proxym;
using com.renrador.jnbproxyGui;
using com.renrador.plugin;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using Xunit;

namespace RenraDor.Tests
{
    /// <summary>
    /// The plug-in's WinForms controls and helpers, which run outside Visual Studio.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// Implements the output pane interface with every member returning S_OK; only
        /// OutputString, OutputStringThreadSafe and Clear act, on the Text buffer.
        /// </summary>
        private class TestPane : IVsOutputWindowPane
        {
            public StringBuilder Text = new StringBuilder();
            public int OutputString(string pszOutputString) { Text.Append(pszOutputString); return VSConstants.S_OK; }
            public int Activate() { return VSConstants.S_OK; }
            public int Hide() { return VSConstants.S_OK; }
            public int Clear() { Text.Clear(); return VSConstants.S_OK; }
            public int FlushToTaskList() { return VSConstants.S_OK; }
            public int OutputTaskItemString(string a, VSTASKPRIORITY b, VSTASKCATEGORY c, string d, int e, string f, uint g, string h) { return VSConstants.S_OK; }
            public int OutputTaskItemStringEx(string a, VSTASKPRIORITY b, VSTASKCATEGORY c, string d, int e, string f, uint g, string h, string i) { return VSConstants.S_OK; }
            public int GetName(ref string pbstrPaneName) { return VSConstants.S_OK; }
            public int SetName(string pszPaneName) { return VSConstants.S_OK; }
            /// <summary>
            /// Routes thread-safe output into the same buffer, so text written either way lands in
            /// one place.
            /// </summary>
            public int OutputStringThreadSafe(string pszOutputString) { return OutputString(pszOutputString); }
        }

        [Fact]
        public void OutputPaneWriterWritesToItsPane()
        {
            TestPane pane = new TestPane();
            OutputPaneWriter writer = new OutputPaneWriter(pane);
            writer.Write("a");
            writer.WriteLine("{0}-{1}", 1, 2);
            writer.Write(new[] { 'x', 'y', 'z' }, 1, 2);
            writer.WriteLine((object)null);
            // Traced: "a", then "1-2" plus "\n", then the two chars from index 1 ("yz"), then the
            // null object, which the writer is expected to render as "null" followed by "\n".
            Assert.Equal("a1-2\nyznull\n", pane.Text.ToString());
        }

        [Fact]
        public void ProxyGenerationOptionsComeBackAfterReset()
        {
            // With throwOnMissing false, the delete succeeds whether or not the key exists, so the
            // run starts from defaults.
            Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\RENRADOR\\JNBRIDGEPRO\\V8.0", false);
            JNBProxyOptions.reset();
            Assert.Equal(FilesOrFolder.CHOOSE_FOLDER, JNBProxyOptions.Instance.FilesOrFolderChoice);
            using (ProxyGenerationOptionsControl control = new ProxyGenerationOptionsControl())
            {
                // A new control reads its initial choice from the shared options instance.
                Assert.Equal(FilesOrFolder.CHOOSE_FOLDER, control.FilesOrFolderChoice);
            }

            JNBProxyOptions.Instance.FilesOrFolderChoice = FilesOrFolder.CHOOSE_FILES;
            JNBProxyOptions.Instance.AskAboutLongOperations = false;
            JNBProxyOptions.Instance.save();
            // This change is never saved, so the reset below must discard it and bring back
            // CHOOSE_FILES.
            JNBProxyOptions.Instance.FilesOrFolderChoice = FilesOrFolder.ALWAYS_ASK;
            JNBProxyOptions.reset();
            Assert.Equal(FilesOrFolder.CHOOSE_FILES, JNBProxyOptions.Instance.FilesOrFolderChoice);
            Assert.False(JNBProxyOptions.Instance.AskAboutLongOperations);

            using (ProxyGenerationOptionsControl control = new ProxyGenerationOptionsControl())
            {
                Assert.Equal(FilesOrFolder.CHOOSE_FILES, control.FilesOrFolderChoice);
                Assert.False(control.AskAboutLongOperations);
            }
        }

        [Fact]
        public void EditorFactoryRefusesWhatItCannotOpen()
        {
            // CreateEditorInstance and MapLogicalView are called below with this factory built
            // from null.
            EditorFactory factory = new EditorFactory(null);
            IntPtr view, data;
            string caption;
            Guid cmdUI;
            int flags;
            // Create flags of 0 lack CEF_OPENFILE, which yields E_INVALIDARG before anything else
            // is checked.
            Assert.Equal(VSConstants.E_INVALIDARG, factory.CreateEditorInstance(0, "a.jnb", null, null, 0, IntPtr.Zero,
                out view, out data, out caption, out cmdUI, out flags));
            // A non-zero existing document data pointer is answered with VS_E_INCOMPATIBLEDOCDATA.
            Assert.Equal(VSConstants.VS_E_INCOMPATIBLEDOCDATA, factory.CreateEditorInstance(VSConstants.CEF_OPENFILE, "a.jnb", null, null, 0,
                new IntPtr(1), out view, out data, out caption, out cmdUI, out flags));
            // The editor opens only with a licence, which is refused.
            Assert.Equal(VSConstants.E_FAIL, factory.CreateEditorInstance(VSConstants.CEF_OPENFILE, "a.jnb", null, null, 0, IntPtr.Zero,
                out view, out data, out caption, out cmdUI, out flags));

            string physicalView;
            Guid primary = VSConstants.LOGVIEWID_Primary, code = VSConstants.LOGVIEWID_Code;
            // Only the primary logical view maps; the code view gets E_NOTIMPL.
            Assert.Equal(VSConstants.S_OK, factory.MapLogicalView(ref primary, out physicalView));
            Assert.Equal(VSConstants.E_NOTIMPL, factory.MapLogicalView(ref code, out physicalView));
        }

        /// <summary>
        /// Subclasses the project only to expose its protected QueryStatusOnNode as a public
        /// method.
        /// </summary>
        private class ProjectCommands : RenraDorProject
        {
            public ProjectCommands() : base(null) { }
            public int QueryStatus(Guid group, uint cmd, ref QueryStatusResult result)
            {
                // The node's native pointer is passed as IntPtr.Zero.
                return QueryStatusOnNode(group, cmd, IntPtr.Zero, ref result);
            }
        }

        [Fact]
        public void ProjectNodeLeavesOtherStandardCommandsToTheProjectSystem()
        {
            ProjectCommands project = new ProjectCommands();
            QueryStatusResult result = QueryStatusResult.NOTSUPPORTED;
            // Copy is answered by the project node itself with S_OK; the value written to result
            // is not checked.
            Assert.Equal(VSConstants.S_OK, project.QueryStatus(VSConstants.GUID_VSStandardCommandSet97, (uint)VSConstants.VSStd97CmdID.Copy, ref result));
            // The project system (here its stand-in, which supports no command) answers for the rest.
            Assert.Equal(OleConstants.OLECMDERR_E_NOTSUPPORTED, project.QueryStatus(VSConstants.GUID_VSStandardCommandSet97, (uint)VSConstants.VSStd97CmdID.Properties, ref result));
            // A command from the VSStd2K group is also passed on and comes back unsupported.
            Assert.Equal(OleConstants.OLECMDERR_E_NOTSUPPORTED, project.QueryStatus(VSConstants.VSStd2K, (uint)VSConstants.VSStd2KCmdID.PROJSETTINGS, ref result));
        }

        [Fact]
        public void AboutPageShowsTheLicenceInformationWithoutEvaluationWarning()
        {
            using (AboutOptionsControl control = new AboutOptionsControl())
            {
                // The about text is expected to begin with the info string from the proxy manager,
                // and may carry more after it.
                Assert.StartsWith(ProxyMFactory.getInstance("PProxyManager").getInfo(), control.Controls["aboutText"].Text);
                // An empty evaluation warning is what the test expects for a licensed install.
                Assert.Equal("", control.Controls["evalWarning"].Text);
            }
        }

        [Fact]
        public void GeneralPropertyPageIsLocalizedFromTheResources()
        {
            GeneralPropertyPage page = new GeneralPropertyPage();
            // The page name is expected to be the plain English "General".
            Assert.Equal("General", page.Name);

            // TypeDescriptor reads the property's attributes, so display name, category and
            // description show what the page supplies for ProjectFile.
            PropertyDescriptor projectFile = TypeDescriptor.GetProperties(page)["ProjectFile"];
            Assert.Equal("Project File", projectFile.DisplayName);
            Assert.Equal("Project", projectFile.Category);
            Assert.StartsWith("The name of the file containing", projectFile.Description);
        }
    }
}
