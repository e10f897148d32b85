/*
 * Registers a Visual Studio package that supplies a custom project type, an editor for one file
 * extension and several option pages, and routes project commands to an editor owned by a file
 * node. In Initialize the package registers the project factory and the editor factory. The
 * project factory creates each project node, hands it the package and sites it with the package's
 * OLE service provider. The project keeps the last file node it created and forwards its own menu
 * commands, plus Find and FindNext, to that node's Editor, while QueryStatusOnNode derives each
 * command's enabled state from the editor's flags. Build notes and proxy output share a lazily
 * created output pane owned by the package, and disposing the package calls
 * JavaStarter.Instance.javaStop.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Package;

using System.ComponentModel.Design;
using System.Globalization;
using System.IO;

using Microsoft.VisualStudio.OLE.Interop;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;

using com.renrador.jnbcore;
using EnvDTE;
using Microsoft.Win32;
using com.renrador.jnbproxyGui;
using EnvDTE80;

using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;


namespace com.renrador.plugin
{
    /// <summary>
    /// These registration attributes are read when the package is registered, not while it runs.
    /// They declare the project factory with its file filter, extension and template folder; the
    /// editor factory for .jnb files at priority 50; the menu resource; and four option pages
    /// grouped under category resource 201, each with its own page resource. Strings such as "#100"
    /// refer to package resources by id. The Guid here identifies the package itself and differs
    /// from the factory's Guid below.
    /// </summary>
    [
     PackageRegistration(UseManagedResourcesOnly = true),
     DefaultRegistryRoot(@"Software\Microsoft\VisualStudio\8.0"),
     InstalledProductRegistration(false, "#100", "#102", "12.0", IconResourceID = 401),
     ProvideLoadKey("Standard", "5.0", "RenraDorPro", "RenraDor, LLC", 106),

     ProvideMenuResource(1000, 1),
     ProvideProjectFactory(typeof(RenraDorProjectFactory),
        "RenraDor",
        "RenraDorPro Project files (*.jnbproj);*.jnbproj",
        "jnbproj",
        "jnbproj",
        @"..\..\Templates\Projects"),
     ProvideEditorExtension(typeof(EditorFactory), ".jnb", 50),
     ProvideObjectAttribute(typeof(GeneralPropertyPage)),
     ProvideOptionPage(typeof(JavaOptionsPage), "RenraDorPro", "Communications mechanism", 201, 202, true),
     ProvideOptionPage(typeof(JavaSideOptionsPage), "RenraDorPro", "Java side", 201, 203, true),
     ProvideOptionPage(typeof(ProxyGenerationOptionsPage), "RenraDorPro", "Proxy generation", 201, 204, true),
     ProvideOptionPage(typeof(AboutOptionsPage), "RenraDorPro", "About", 201, 206, true),
     Guid("2DF6D609-9511-4e7d-8EB9-F45FB95D560A"),
    ]
    public sealed class RenraDorPro : ProjectPackage
    {
        /// <summary>
        /// Only traces construction: host services are not available until the package is sited, so
        /// all setup waits for Initialize.
        /// </summary>
        public RenraDorPro()
        {
            Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
        }

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation

        protected override void Initialize()
        {
            // base.Initialize runs first because GetService and the factory registration below
            // depend on the package already being sited and initialized.
            Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            base.Initialize();

            // Add our command handlers for menu (commands must exist in the .vsct file)
            this.RegisterProjectFactory(new RenraDorProjectFactory(this));
            // The project factory registered just above keeps this package and passes it to each
            // project it creates in CreateProject. The editor factory is registered next so that
            // .jnb files open in it.
            this.RegisterEditorFactory(new EditorFactory(this));

            // The command service may be absent; in that case no menu command is added and
            // Initialize still succeeds. The command id must match the one declared in the command
            // table, or the handler is never reached.
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            if (null != mcs)
            {
                // Create the command for the menu item.
                CommandID menuCommandID = new CommandID(GuidList.guidRenraDor_pluginCmdSet, (int)PkgCmdIDList.cmdidRenraDor);
                MenuCommand menuItem = new MenuCommand(new EventHandler(MenuItemCallback), menuCommandID);
                mcs.AddCommand(menuItem);
            }
            // Get the UI thread service
            uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
        }


        /// <summary>
        /// Asks the shell to re-query the status of commands; a nonzero argument requests an
        /// immediate update instead of waiting for idle time. It does nothing before Initialize has
        /// cached the shell service.
        /// </summary>
        internal void updateUIElements()
        {
            if (uiShell != null)
            {
                uiShell.UpdateCommandUI(1);
            }
        }

        /// <summary>
        /// Handler for the menu command added in Initialize; it shows an informational message box
        /// naming this package. The shell service is looked up again here rather than taken from
        /// the cached field.
        /// </summary>
        private void MenuItemCallback(object sender, EventArgs e)
        {
            IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
            Guid clsid = Guid.Empty;
            int result;
            uiShell.ShowMessageBox(
                       0,
                       ref clsid,
                       "Package Name",
                       string.Format(CultureInfo.CurrentCulture, "Inside {0}.MenuItemCallback()", this.ToString()),
                       string.Empty,
                       0,
                       OLEMSGBUTTON.OLEMSGBUTTON_OK,
                       OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                       OLEMSGICON.OLEMSGICON_INFO,
                       0,        // false
                       out result);
        }
        #region private data members

        /// <summary>
        /// Cached in Initialize and read by updateUIElements; it stays null until Initialize has
        /// run.
        /// </summary>
        private IVsUIShell uiShell = null;

        /// <summary>
        /// Backing field for OutputPane; it stays null until that property is first read.
        /// </summary>
        private IVsOutputWindowPane m_outputPane = null;

        #endregion

        /// <summary>
        /// Created lazily: the first access finds or creates the pane, clears it and brings it to
        /// the front. Later accesses return the same pane untouched, so output from successive
        /// operations accumulates in it.
        /// </summary>
        internal IVsOutputWindowPane OutputPane
        {
            get
            {
                if (m_outputPane == null)
                {
                    m_outputPane = GetOutputWindowPane(true);
                    m_outputPane.Clear();
                    m_outputPane.Activate();
                }
                return this.m_outputPane;
            }
        }

        /// <summary>
        /// Looks up the pane by the package's output pane Guid and creates it only if the lookup
        /// fails or yields null, then looks it up again. The pane is created visible, and
        /// clearWithSolution becomes the flag that clears it when a solution closes. Returns null
        /// if creation fails; throws if the output window service is missing.
        /// </summary>
        public IVsOutputWindowPane GetOutputWindowPane(bool clearWithSolution)
        {
            IVsOutputWindow outputWindow = GetService(typeof(SVsOutputWindow)) as IVsOutputWindow;

            if (outputWindow == null)
            {
                throw new InvalidOperationException("Couldn't create output window pane");
            }

            // GetPane and CreatePane take the Guid by ref, so it is copied into a local first.
            Guid guidJNBB = GuidList.guidRenraDorOutputWindowPane;
            IVsOutputWindowPane myPane = null;
            if (outputWindow.GetPane(ref guidJNBB, out myPane) != NativeMethods.S_OK || myPane == null)
            {
                if (outputWindow.CreatePane(ref guidJNBB, "RenraDor", 1, (clearWithSolution ? 1 : 0)) == NativeMethods.S_OK)
                {
                    outputWindow.GetPane(ref guidJNBB, out myPane);
                }
            }

            return myPane;
        }



        /// <summary>
        /// The stop call runs before base.Dispose, while the package is still intact. A call with
        /// disposing false skips it and goes straight to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                JavaStarter.Instance.javaStop();
                GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }
    }
#region Project
    /// <summary>
    /// This Guid identifies the factory, and the project node reports it as its ProjectGuid, so the
    /// two stay tied to the project type registered on the package.
    /// </summary>
    [Guid("EC0BADE3-2EA6-4a12-B119-75EC6615FA29")]
    public class RenraDorProjectFactory : ProjectFactory
    {
        public RenraDorProjectFactory(RenraDorPro package)
            : base(package)
        {
        }


        /// <summary>
        /// Called by the base factory to obtain a project node. Each call makes a new project bound
        /// to the owning package and sites it with the package's OLE service provider before
        /// returning it to the base.
        /// </summary>
        protected override ProjectNode CreateProject()
        {
            RenraDorProject proj = new RenraDorProject(this.Package as RenraDorPro);
            // The package is cast to System.IServiceProvider only to fetch the OLE
            // IServiceProvider, which SetSite needs; that is why the two provider types are told
            // apart by the alias in the usings.
            proj.SetSite((IOleServiceProvider)((System.IServiceProvider)this.Package).GetService(typeof(IOleServiceProvider)));
            return proj;
        }
    }

    /// <summary>
    /// Project node for this project type. It skips reference processing, refuses deletes, reports
    /// clipboard and similar commands as not supported, and sends its own command set to the Editor
    /// of the last file node it created.
    /// </summary>
    [Guid("DE1E30AD-466F-4837-A72B-37810915069A")]
    public class RenraDorProject : ProjectNode
    {
        #region fields

        /// <summary>
        /// Owning package, set by the constructor; Build and ExecCommand use it for the shared
        /// output pane.
        /// </summary>
        private RenraDorPro package;
        /// <summary>
        /// Each CreateFileNode call replaces this field, so commands always reach the editor of the
        /// most recently created file node. ExecCommand and QueryStatusOnNode read it directly, so
        /// a file node must exist before commands for this project are handled.
        /// </summary>
        private JNBFileNode myFileNode;
        internal RenraDorPro ThePackage
        {
            get
            {
                return package;
            }
        }
        #endregion

        #region Constants
        // Commands.
        private const uint cmdidAddClassesFromClasspath = 0x00000203;
        /// <summary>
        /// These ids are compared with nCmdId only when the command group is the package's own
        /// command set, so each value must equal the id given for that command in the command
        /// table. The hex groups (0x20x, 0x21x, 0x22x and so on) follow the blank-line groups here.
        /// </summary>
        private const uint cmdidAddClassesFromJarFile = 0x00000204;
        private const uint cmdidEditClasspath = 0x00000205;
        private const uint cmdidPassByReferenceValue = 0x00000206;

        private const uint cmdidCheckAllInEnv = 0x00000211;
        private const uint cmdidClearAllInEnv = 0x00000212;
        private const uint cmdidCheckAllInProxies = 0x00000213;
        private const uint cmdidClearAllInProxies = 0x00000214;
        private const uint cmdidRefresh = 0x00000221;
        private const uint cmdidTreeViewOptions = 0x00000222;

        private const uint cmdidJavaOptions = 0x00000231;
        private const uint cmdidStrongNaming = 0x00000232;

        private const uint cmdidBuild = 0x00000241;
        private const uint cmdidStop = 0x00000242;

        private const uint cmdidExportClassList = 0x00000251;
        private const uint cmdidGenerateCommandLineScript = 0x00000252;


        /// <summary>
        /// 0x0191 is 401 in decimal, the same value as IconResourceID in the package's registration
        /// attributes.
        /// </summary>
        private const int bridgeIconID = 0x0191;
        #endregion

        /// <summary>
        /// The same embedded icon is returned for both the open and the closed state, because the
        /// open argument is ignored.
        /// </summary>
        public override object GetIconHandle(bool open)
        {
            return Resources.projectIcon.Handle;
        }

        public override int ImageIndex
        {
            get
            {
                return 52;
            }
        }

        /// <summary>
        /// Only stores the package; siting happens afterwards in the factory's CreateProject.
        /// </summary>
        public RenraDorProject(RenraDorPro pkg)
            : base()
        {
            this.package = pkg;
        }
        /// <summary>
        /// Project GUID, used by Factory.
        /// </summary>
        public override Guid ProjectGuid
        {
            // Read from the factory's Guid attribute, so changing that attribute also changes this
            // project type's identity.
            get
            {
                return typeof(RenraDorProjectFactory).GUID;
            }
        }

        /// <summary>
        /// Skips the base reference processing. ADDREFERENCE is likewise reported as not supported
        /// in QueryStatusOnNode.
        /// </summary>
        protected internal override void ProcessReferences() {
            // Intentionally do nothing
        }

        public override string ProjectType
        {
            get { return "RenraDorProject"; }
        }

        /// <summary>
        /// Returns a single general page, which serves as the configuration-independent list and,
        /// when the project designer is supported, as the configuration-dependent list too.
        /// </summary>
        public Guid[] GetPropertyPageGuids()
        {
            return new Guid[] { typeof(GeneralPropertyPage).GUID };
        }

        protected override Guid[] GetConfigurationIndependentPropertyPages()
        {
            return this.GetPropertyPageGuids();
        }

        /// <summary>
        /// Every file item becomes a JNBFileNode, and the newest one replaces myFileNode. If a
        /// project has several file items, commands go to the editor of the one created last.
        /// </summary>
        public override FileNode CreateFileNode(ProjectElement item)
        {
            myFileNode = new JNBFileNode(this, item);
            return myFileNode;
        }

        /// <summary>
        /// Refuses every delete operation, whatever kind of removal is requested.
        /// </summary>
        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return false;
        }

        /// <summary>
        /// A null target defaults to Build. A short note is written only when output is a pane
        /// other than the package's own, because the detailed proxy output goes to the package
        /// pane. For example, target "Clean" lowers to "clean" and prints "Deleting proxies...".
        /// The Build command in ExecCommand passes package.OutputPane itself, so it writes no note,
        /// and the base build runs with target Rebuild.
        /// </summary>
        public override MSBuildResult Build(uint vsopts, string config, IVsOutputWindowPane output, string target)
        {
            if (target == null)
            {
                target = "Build";
            }
            // Reading package.OutputPane here creates, clears and activates that pane the first
            // time it is used.
            if (output != null && output != package.OutputPane)
            {
                if (target.ToLower().Equals("clean"))
                {
                    output.OutputString("Deleting proxies...\n");
                }
                else
                {
                    output.OutputString("Building proxies...\n");
                    output.OutputString("Please see \"RenraDor\" output pane for details on proxy generation.\n");
                }
            }
            return base.Build(vsopts, config, output, target);
        }

        protected override Guid[] GetConfigurationDependentPropertyPages()
        {
            // When the project designer is supported, the same general page is also shown per
            // configuration; otherwise no configuration-dependent pages are offered.
            if (SupportsProjectDesigner)
            {
                return this.GetConfigurationIndependentPropertyPages();
            }

            return new Guid[] { };
        }

        public override void OnOpenItem(string fullPathToSourceFile)
        {
            base.OnOpenItem(fullPathToSourceFile);
        }

        /// <summary>
        /// Copies the template byte for byte, with no token replacement. A missing source throws
        /// FileNotFoundException before anything is touched. File.Copy does not overwrite, so an
        /// existing target surfaces as FileLoadException with the original exception as inner, as
        /// does any other copy or attribute failure.
        /// </summary>
        public override void AddFileFromTemplate(string source, string target)
        {
            if (!File.Exists(source))
            {
                throw new FileNotFoundException(String.Format("Template file not found: {0}", source));
            }

            // We assume that there is no token inside the file because at the moment
            // We use CopyFile. If in the future we want to use some replacement mechanism
            // like for instance zipped project or item template then we need to add here
            // the proper code.
            try
            {
                File.Copy(source, target);
                FileInfo info = new FileInfo(target);
                // Resetting the attributes to Normal clears read-only and other flags inherited
                // from the template, so the added file can be edited and saved.
                info.Attributes = FileAttributes.Normal;
            }
            catch (Exception e)
            {
                throw new FileLoadException("Failed to add template file to project", target, e);
            }
        }

        /// <summary>
        /// Dispatches by command group. The package's own set goes to the file node's editor, or to
        /// Build. Find and FindNext from either standard set also go to the editor, and other
        /// standard commands go to ExecCommandOnNode. Any other group falls to the base
        /// ExecCommand.
        /// </summary>
        public override int ExecCommand(uint itemId, ref Guid guidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvain, IntPtr p)
        {
            // Every id in this group returns S_OK, including ids not listed, so unknown ids from
            // this set are absorbed here rather than passed on.
            if (guidCmdGroup == GuidList.guidRenraDor_pluginCmdSet)
            {
                // Handle commands sent to the JNBFileEditor
                switch (nCmdId)
                {
                    case cmdidAddClassesFromClasspath:
                        myFileNode.Editor.addClassesFromClasspath();
                        break;
                    case cmdidAddClassesFromJarFile:
                        myFileNode.Editor.addClassesFromJarFile();
                        break;
                    case cmdidEditClasspath:
                        myFileNode.Editor.editClasspath();
                        break;
                    case cmdidExportClassList:
                        myFileNode.Editor.exportClassList();
                        break;
                    case cmdidGenerateCommandLineScript:
                        myFileNode.Editor.generateCommandLineScript();
                        break;
                    case cmdidCheckAllInEnv:
                        myFileNode.Editor.checkAllInEnvironment();
                        break;
                    case cmdidClearAllInEnv:
                        myFileNode.Editor.clearAllInEnvironment();
                        break;
                    case cmdidCheckAllInProxies:
                        myFileNode.Editor.checkAllInExposedProxies();
                        break;
                    case cmdidClearAllInProxies:
                        myFileNode.Editor.clearAllInExposedProxies();
                        break;
                    case cmdidRefresh:
                        myFileNode.Editor.refreshViews();
                        break;
                    case cmdidTreeViewOptions:
                        myFileNode.Editor.updateTreeViewOptions();
                        break;
                    case cmdidPassByReferenceValue:
                        myFileNode.Editor.changeReferenceValueSettings();
                        break;
                    case cmdidJavaOptions:
                        myFileNode.Editor.changeJavaOptions();
                        break;
                    case cmdidStrongNaming:
                        myFileNode.Editor.changeStrongNamingSettings();
                        break;
                    // Rebuild uses the project's current Configuration property and passes the
                    // package pane, which makes Build skip its short notes.
                    case cmdidBuild:
                        // need to send these to the project's Build, so the project configuration dialog stuff gets saved
                        this.Build(0, this.GetProjectProperty(ProjectFileConstants.Configuration), package.OutputPane, "Rebuild");
                        break;
                    case cmdidStop:
                        myFileNode.Editor.stop();
                        break;
                }
                return NativeMethods.S_OK;
            }
            else if (guidCmdGroup == VsMenus.guidStandardCommandSet97)
            {
                // Handle commands sent to the editor
                switch (nCmdId)
                {
                    // The Std97 and Std2K sets both carry Find and FindNext, so both groups map
                    // them to the same editor calls.
                    case (uint)VSConstants.VSStd97CmdID.Find:
                        this.myFileNode.Editor.find();
                        return NativeMethods.S_OK;
                    case (uint)VSConstants.VSStd97CmdID.FindNext:
                        this.myFileNode.Editor.findNext();
                        return NativeMethods.S_OK;
                    default:
                        return base.ExecCommandOnNode(guidCmdGroup, nCmdId, nCmdExecOpt, pvain, p);
                }
            }
            else if (guidCmdGroup == VsMenus.guidStandardCommandSet2K)
            {
                // Handle commands sent to the editor
                switch (nCmdId)
                {
                    case (uint)VSConstants.VSStd2KCmdID.FIND:
                        this.myFileNode.Editor.find();
                        return NativeMethods.S_OK;
                    case (uint)VSConstants.VSStd2KCmdID.FINDNEXT:
                        this.myFileNode.Editor.findNext();
                        return NativeMethods.S_OK;
                    default:
                        return base.ExecCommandOnNode(guidCmdGroup, nCmdId, nCmdExecOpt, pvain, p);
                }
            }
            return base.ExecCommand(itemId, ref guidCmdGroup, nCmdId, nCmdExecOpt, pvain, p);
        }

        /// <summary>
        /// Every listed command in the package set is reported SUPPORTED; ENABLED is added only
        /// when the editor's state allows it, so the command stays available but can be greyed out.
        /// Standard commands that do not apply to this node are reported NOTSUPPORTED, and
        /// everything else falls to the base.
        /// </summary>
        protected override int QueryStatusOnNode(Guid guidCmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            if (guidCmdGroup == GuidList.guidRenraDor_pluginCmdSet)
            {
                switch (cmd)
                {
                    // when the editor's "busy", only Stop should be available
                    case cmdidAddClassesFromClasspath:
                        // IsHandleCreated stays false until the editor's window handle exists, so
                        // these commands stay disabled until then. LongOperationInProgress
                        // disables them while the editor is busy.
                        if (myFileNode.Editor.IsHandleCreated && !myFileNode.Editor.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    case cmdidAddClassesFromJarFile:
                        if (myFileNode.Editor.IsHandleCreated && !myFileNode.Editor.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    case cmdidEditClasspath:
                        if (myFileNode.Editor.IsHandleCreated && !myFileNode.Editor.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    case cmdidExportClassList:
                        // Export and script generation additionally require the editor's own
                        // enable flags.
                        if (myFileNode.Editor.IsHandleCreated && !myFileNode.Editor.LongOperationInProgress
                            && myFileNode.Editor.EnableExportClassList)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    case cmdidGenerateCommandLineScript:
                        if (myFileNode.Editor.IsHandleCreated && !myFileNode.Editor.LongOperationInProgress
                            && myFileNode.Editor.EnableGenerateCommandLineScript)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    // These selection and view commands need only the editor window, so they
                    // remain enabled during a long operation.
                    case cmdidCheckAllInEnv:
                    case cmdidClearAllInEnv:
                    case cmdidCheckAllInProxies:
                    case cmdidClearAllInProxies:
                    case cmdidRefresh:
                    case cmdidTreeViewOptions:
                        if (myFileNode.Editor.IsHandleCreated)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    // Stop is the inverse of the commands above: while LongOperationInProgress is
                    // true, Stop is enabled and the classpath and jar commands are not; once it
                    // turns false, the reverse holds.
                    case cmdidStop:
                        if (myFileNode.Editor.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    // Pass-by-reference settings also require RefValEnabled to be true.
                    case cmdidPassByReferenceValue:
                        if (myFileNode.Editor.IsHandleCreated && myFileNode.Editor.RefValEnabled && !myFileNode.Editor.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                    // Options and strong naming are always enabled, independent of the editor's
                    // window or busy state.
                    case cmdidJavaOptions:
                    case cmdidStrongNaming:
                        result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        return NativeMethods.S_OK;
                    // Build follows only BuildEnabled, not the window or busy checks used above.
                    case cmdidBuild:
                        if (myFileNode.Editor.BuildEnabled)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        return NativeMethods.S_OK;
                }
                // Ids of this set not listed above return S_OK with result left as it came in.
                return NativeMethods.S_OK;
            }
            else if (guidCmdGroup == VsMenus.guidStandardCommandSet2K)
            {
                switch (cmd)
                {
                    // Clipboard, set-as-default, exclude and add-reference commands are reported
                    // NOTSUPPORTED for this node.
                    case (uint)VSConstants.VSStd2KCmdID.CUT:
                    case (uint)VSConstants.VSStd2KCmdID.COPY:
                    case (uint)VSConstants.VSStd2KCmdID.SETASDEFAULT:
                    case (uint)VSConstants.VSStd2KCmdID.EXCLUDEFROMPROJECT:
                    case (uint)VSConstants.VSStd2KCmdID.ADDREFERENCE:
                        result |= QueryStatusResult.NOTSUPPORTED;
                        break;
                    // When EnableFindNext is false, FindNext is reported NOTSUPPORTED rather than
                    // merely left disabled.
                    case (uint)VSConstants.VSStd2KCmdID.FINDNEXT:
                        if (myFileNode.Editor.EnableFindNext)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.NOTSUPPORTED;
                        }
                        break;
                    default:
                        return base.QueryStatusOnNode(guidCmdGroup, cmd, pCmdText, ref result);
                }
                return NativeMethods.S_OK;
            }
            else if (guidCmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch (cmd)
                {
                    // The Std97 switch repeats the same rules with that group's ids. It also marks
                    // SetStartupProject as unsupported and always enables Open.
                    case (int)VSConstants.VSStd97CmdID.Copy:
                    case (int)VSConstants.VSStd97CmdID.Cut:
                    case (int)VSConstants.VSStd97CmdID.SetStartupProject:
                        result |= QueryStatusResult.NOTSUPPORTED;
                        break;
                    case (int)VSConstants.VSStd97CmdID.FindNext:
                        if (myFileNode.Editor.EnableFindNext)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.NOTSUPPORTED;
                        }
                        break;
                    case (int)VSConstants.VSStd97CmdID.Open:
                        result |= (QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED);
                        break;
                    default:
                        return base.QueryStatusOnNode(guidCmdGroup, cmd, pCmdText, ref result);
                }
                return NativeMethods.S_OK;
            }
            return base.QueryStatusOnNode(guidCmdGroup, cmd, pCmdText, ref result);
        }
    }
    #endregion Project
}
