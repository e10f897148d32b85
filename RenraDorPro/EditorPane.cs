/*
 * Hosts the RenraDor project editor control inside Visual Studio as both the document data and the
 * window pane for a project file. It takes the shell's persistence, file-change, pane and command
 * calls and passes them to the inherited EditorPanel. The constructor subscribes to events raised
 * by the base panel and stores their values in flags, which the package reads when it refreshes
 * menus and buttons. Load opens the project, sets up Java remoting once per process, starts
 * watching the file and tells the running document table that the data was reloaded. Save stops
 * watching the file while it writes. A change made outside the editor starts a 500 ms timer, which
 * asks the user and reloads through Load(null).
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;

using Microsoft;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using System.Drawing;

using com.renrador.jnbcore;
using com.renrador.jnbproxy;
using com.renrador.jnbproxyGui;
using com.renrador.jnbshare;
namespace com.renrador.plugin
{


    /// <summary>
    /// This class implements the RenraDor editor panel
    /// </summary>
    public sealed class EditorPane : EditorPanel,
                                    IVsPersistDocData,
                                    IPersistFileFormat,
                                    IPersist,
                                    IVsFileChangeEvents,
                                    IVsDocDataFileChangeControl,
                                    IVsWindowPane,
                                    IOleCommandTarget
    {
        /// <summary>
        /// Label texts taken from the base panel's UndoRedoUpdate event; these initial values show
        /// until the first event arrives.
        /// </summary>
        private string undoText = "Can't undo";
        private string redoText = "Can't redo";
        #region Constants
        /// <summary>
        /// The only format index this editor knows: InitNew accepts no other index, and GetCurFile
        /// reports this one.
        /// </summary>
        const uint myFormat = 0;
        /// <summary>
        /// SaveDocData appends this extension on SaveAs and SilentSave when the current name does
        /// not already end with it, ignoring case.
        /// </summary>
        const string myExtension = ".jnb";
        #endregion

        #region Fields
        /// <summary>
        /// Set only in SetSite. GetVsService and the three paint handlers use it, so SetSite must
        /// run before any of them.
        /// </summary>
        private Microsoft.VisualStudio.Shell.ServiceProvider vsServiceProvider;
        /// <summary>
        /// Set by PrivateInit; the private constructor leaves it null. The handlers for starting
        /// and ending a long operation call updateUIElements on it.
        /// </summary>
        RenraDorPro myPackage;
        /// <summary>
        /// May be null when the one-argument constructor is used; ProjMgr then returns null.
        /// </summary>
        JNBFileNode myFileNode;
        string fileName;
        /// <summary>
        /// Set from the base panel's UpdateProjectModified event, cleared by Load, InitNew and
        /// non-copy saves, and read by IsDirty and NeedsToBuild.
        /// </summary>
        bool isDirty;
        /// <summary>
        /// True only while Load runs; the finally block in Load clears it even on an early return
        /// or a throw.
        /// </summary>
        bool loading;
        /// <summary>
        /// Guards CanEditFile against re-entry while a QueryEditFiles call is still pending.
        /// </summary>
        bool gettingCheckoutStatus;
        /// <summary>
        /// Nesting depth of IgnoreFileChanges requests. While it is non-zero, FilesChanged drops
        /// every notification.
        /// </summary>
        int changesToIgnore;
        /// <summary>
        /// Zero means this pane is not subscribed. AdviseFileChange stores the cookie the shell
        /// returns and clears it when it unsubscribes.
        /// </summary>
        uint fileChangeNotifyCookie;
        /// <summary>
        /// True while the reload prompt is on screen, so FilesChanged does not start the timer a
        /// second time.
        /// </summary>
        bool isFileReloading;
        const char EndLine = '\n';
        /// <summary>
        /// Fetched the first time NotifyDocChanged runs and cached after that.
        /// </summary>
        IVsRunningDocumentTable runningDocTable;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds a pane with no package, so it gets no output pane and no base-panel event
        /// handlers.
        /// </summary>
        private EditorPane() : base(false)
        {
            PrivateInit(null);
            InitializeComponent();
        }

        /// <summary>
        /// Same as the two-argument constructor with no file node, so ProjMgr will return null.
        /// </summary>
        internal EditorPane(RenraDorPro package)
            : this(package, null)
        {
        }

        /// <summary>
        /// PrivateInit runs before InitializeComponent, and the output pane must be in place before
        /// the writers and handlers below use it.
        /// </summary>
        internal EditorPane(RenraDorPro package, JNBFileNode fileNode)
            : base(false)
        {
            PrivateInit(package);
            InitializeComponent();
            outputPane = package.OutputPane;
            myFileNode = fileNode;
            // StandardIO.Out and StandardIO.Error are set on the type itself, so each new pane
            // points both streams at its own package's output pane, replacing the earlier value.
            StandardIO.Out = new OutputPaneWriter(outputPane);
            StandardIO.Error = new OutputPaneWriter(outputPane);
            // Each base-panel event below only copies its value into a field of this pane; the
            // package and QueryStatus read those fields later.
            OutputMessage += new OutputMessageEventHandler(EditorPane_OutputMessage);
            UpdateProjectModified += new UpdateProjectModifiedEventHandler(EditorPane_UpdateProjectModified);
            UpdateBuildMenuItemAndButton += new UpdateBuildMenuItemAndButtonEventHandler(EditorPane_UpdateBuildMenuItemAndButton);
            UpdateReferenceValueMenuItem += new UpdateReferenceValueMenuItemEventHandler(EditorPane_UpdateReferenceValueMenuItem);
            FindNextEnabled += new FindNextEnabledEventHandler(EditorPane_FindNextEnabled);
            DisableGUISettings += new DisableGUISettingsEventHandler(EditorPane_DisableGUISettings);
            RestoreSavedGUISettings += new RestoreSavedGUISettingsEventHandler(EditorPane_RestoreSavedGUISettings);
            UpdateExportClassListMenuItem += new UpdateExportClassListMenuItemEventHandler(EditorPane_UpdateExportClassListMenuItem);
            UpdateGenerateCommandLineScriptMenuItem += new UpdateGenerateCommandLineScriptMenuItemEventHandler(EditorPane_UpdateGenerateCommandLineScriptMenuItem);
            UndoRedoUpdate += new UndoRedoUpdateEventHandler(EditorPane_UndoRedoUpdate);
        }

        #endregion



        /// <summary>
        /// Mirrors the flag that EditorPane_UndoRedoUpdate sets; QueryStatus reads it to enable or
        /// grey the Undo command.
        /// </summary>
        internal bool CanUndo
        {
            get
            {
                return canUndo;
            }
        }
        internal bool CanRedo
        {
            get
            {
                return canRedo;
            }
        }
        internal string UndoText
        {
            get
            {
                return undoText;
            }
        }
        internal string RedoText
        {
            get
            {
                return redoText;
            }
        }
        /// <summary>
        /// Copies all four values from one event, so the labels and enabled states always come from
        /// the same update.
        /// </summary>
        private void EditorPane_UndoRedoUpdate(UndoRedoEventHandlerArgs args)
        {
            undoText = args.undoMenuItemAndButtonText;
            redoText = args.redoMenuItemAndButtonText;
            canUndo = args.undoMenuItemAndButtonEnabled;
            canRedo = args.redoMenuItemAndButtonEnabled;            
        }
        bool buildEnabled = false;
        /// <summary>
        /// Reflects the last UpdateBuildMenuItemAndButton event and stays false until the first
        /// one.
        /// </summary>
        internal bool BuildEnabled
        {
            get
            {
                return buildEnabled;
            }
        }
        private void EditorPane_UpdateBuildMenuItemAndButton(bool enable)
        {
            buildEnabled = enable;
        }
        bool refValEnabled = false;
        /// <summary>
        /// Reflects the last UpdateReferenceValueMenuItem event and stays false until the first
        /// one.
        /// </summary>
        internal bool RefValEnabled
        {
            get
            {
                return refValEnabled;
            }
        }
        private void EditorPane_UpdateReferenceValueMenuItem(bool enable)
        {
            refValEnabled = enable;
        }
        bool enableFindNext = false;
        internal bool EnableFindNext
        {
            get
            {
                return enableFindNext;
            }
        }
        /// <summary>
        /// In this class the flag is set only here and only ever to true.
        /// </summary>
        private void EditorPane_FindNextEnabled()
        {
            enableFindNext = true;
        }
        bool longOperationInProgress = false;
        internal bool LongOperationInProgress // this is used to update the GUI; it is set during long jobs, like optimize, build, etc.
        {
            get
            {
                return longOperationInProgress;
            }
        }
        /// <summary>
        /// The flag is set before the package refreshes its UI, so the refresh sees the long
        /// operation as running.
        /// </summary>
        private void EditorPane_DisableGUISettings()
        {
            longOperationInProgress = true;
            myPackage.updateUIElements();
        }
        /// <summary>
        /// Clears the flag first, then lets the package refresh with the normal state.
        /// </summary>
        private void EditorPane_RestoreSavedGUISettings()
        {
            longOperationInProgress = false;
            myPackage.updateUIElements();
        }
        bool enableExportClassList = false;
        public bool EnableExportClassList
        {
            get
            {
                return enableExportClassList;
            }
        }
        /// <summary>
        /// Stores the latest enabled state for the export-class-list command.
        /// </summary>
        private void EditorPane_UpdateExportClassListMenuItem(bool enable)
        {
            enableExportClassList = enable;
        }
        bool enableGenerateCommandLineScript = false;
        public bool EnableGenerateCommandLineScript
        {
            get
            {
                return enableGenerateCommandLineScript;
            }
        }
        /// <summary>
        /// Stores the latest enabled state for the generate-command-line-script command.
        /// </summary>
        private void EditorPane_UpdateGenerateCommandLineScriptMenuItem(bool enable)
        {
            enableGenerateCommandLineScript = enable;
        }

        /// <summary>
        /// Returns the project manager of the file node, or null if there is no file node.
        /// </summary>
        internal ProjectNode ProjMgr
        {

            get
            {
                if (myFileNode != null)
                {

                    return myFileNode.ProjectMgr;

                }
                return null;
            }
        }

        /// <summary>
        /// Sends base-panel messages to StandardIO.Out, which the constructor pointed at the output
        /// pane.
        /// </summary>
        private void EditorPane_OutputMessage(string message)
        {
            StandardIO.Out.WriteLine(message);
        }
        /// <summary>
        /// The base panel's modified state becomes the dirty flag that the shell polls through
        /// IsDirty.
        /// </summary>
        private void EditorPane_UpdateProjectModified(bool isModified)
        {
            isDirty = isModified;
        }


        #region Private Methods
        /// <summary>
        /// Part of the factory for the editor pane; initializes private fields on one of the two constructors.
        /// </summary>
        private void PrivateInit(RenraDorPro package)
        {
            // A cookie of zero and a counter of zero mean no file subscription and no ignore
            // requests at the start.
            this.myPackage = package;
            this.loading = false;
            this.gettingCheckoutStatus = false;
            this.isFileReloading = false;
            this.fileChangeNotifyCookie = 0;
            this.changesToIgnore = 0;
        }
        #endregion

        #region Base class overrides
        /// <summary>
        /// Stops and terminates the base panel, stops the Java starter, unsubscribes from file
        /// changes, then disposes the components container, which also owns the reload timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.stop();
                base.terminate();
                // JavaStarter is reached through its static Instance property, so this acts on
                // that shared object, not on anything this pane created.
                com.renrador.jnbproxyGui.JavaStarter.Instance.javaStop();
                // Unsubscribes only if a cookie is held, but it fetches the file-change service
                // first, which needs SetSite to have run.
                this.AdviseFileChange(false);
                if (components != null)
                {
                    components.Dispose();
                }
                GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }
        #endregion




        #region Configure remoting and JVM stuff
        /// <summary>
        /// Sets up remoting parameters between the proxy-generation tool and the plug-in.
        /// </summary>
        internal void configureRenraDorPro()
        {
            // isConfigured is static, so once one configuration succeeds, later calls from any
            // pane return here even if the options have changed since.
            if (EditorPane.isConfigured)
            {
                return;
            }
            try
            {
                // A local JVM gets the project's classpath and the JVM, core and BCEL file paths
                // from javaOptions. Other protocols connect to a remote host and port instead.
                if (javaOptions.Protocol == JavaScheme.LocalJVM)
                {
                    // CurrentProject must not be null here; Load checks this before it calls this
                    // method.
                    ClassPath cp = this.CurrentProject.Classpath;
                    // A project with no classpath passes an empty string rather than null.
                    string cpPref = (cp == null) ? "" : cp.ToString();
                    if (javaOptions.JavaMem == null || String.Empty.Equals(javaOptions.JavaMem))
                    {
                        JNBRemotingConfiguration.specifyRemotingConfiguration(JavaScheme.LocalJVM,
                                                                              javaOptions.JvmDll,
                                                                              javaOptions.JnbcoreFile,
                                                                              javaOptions.BcelFile,
                                                                              cpPref);
                    }
                    else
                    {
                        // A non-empty JavaMem becomes a heap option: JavaMem "512m" yields the
                        // argument "-Xmx512m".
                        JNBRemotingConfiguration.specifyRemotingConfiguration(JavaScheme.LocalJVM,
                                                                              javaOptions.JvmDll,
                                                                              javaOptions.JnbcoreFile,
                                                                              javaOptions.BcelFile,
                                                                              cpPref,
                                                                              new string[] { "-Xmx" + javaOptions.JavaMem });
                    }
                }
                else
                {
                    JNBRemotingConfiguration.specifyRemotingConfiguration(javaOptions.Protocol,
                                javaOptions.RemoteHost,
                                javaOptions.RemotePort,
                                false,
                                null,
                                null,
                                null,
                                null
                                );
                }

                // Set only after a configuration call returns without an exception.
                EditorPane.isConfigured = true;
            }
            catch (RemotingException)
            {
                // On a RemotingException the flag stays false, so the next Load tries the
                // configuration again.
                MessageBox.Show("The proxy generation tool must be stopped and restarted before the requested changes will take effect",
                                "Changing configuration");
            }
        }
        #endregion

        /// <summary>
        /// Records the output path before delegating, so NeedsToBuild can compare its timestamp
        /// with the project file.
        /// </summary>
        public override void build(string filePath)
        {
            this.lastBuildLocation = filePath;
            base.build(filePath);
        }

        /// <summary>
        /// Same as build: records the output path for NeedsToBuild, then delegates.
        /// </summary>
        public override void build20(string filePath)
        {
            this.lastBuildLocation = filePath;
            base.build20(filePath);
        }

        /// <summary>
        /// Null until the first build or build20 call on this pane.
        /// </summary>
        private string lastBuildLocation = null;

        /// <summary>
        /// A build is needed if the project is dirty, there is no recorded output or it no longer
        /// exists, the project file is missing, or the project file is newer. Example: project
        /// written 10:05 and output written 10:00 gives true; equal times give false.
        /// </summary>
        public bool NeedsToBuild
        {
            get
            {
                if (this.isDirty)
                {
                    return true;
                }
                if (this.lastBuildLocation == null || !File.Exists(this.lastBuildLocation))
                {
                    return true;
                }
                if (!File.Exists(this.fileName))
                {
                    return true;
                }
                if (File.GetLastWriteTime(this.fileName) > File.GetLastWriteTime(this.lastBuildLocation))
                {
                    return true;
                }
                return false;
            }
        }

        protected override bool ProcessDialogChar(char charCode)
        {
            // A space skips mnemonic matching and goes straight to the base handling. Any other
            // key that matches a mnemonic is consumed here.
            if (charCode != ' ')
            {
                // If we're the top-level form or control, we need to do the mnemonic handling
                if (ProcessMnemonic(charCode))
                {
                    return true;
                }
            }
            return base.ProcessDialogChar(charCode);
        }

        #region IVSsomething methods for implementing the editor factory


        /// <summary>
        /// Works only after SetSite has created vsServiceProvider.
        /// </summary>
        public object GetVsService(Type serviceType)
        {
            return this.vsServiceProvider.GetService(serviceType);
        }


        /// <summary>
        /// Tells the running document table that this file's doc data was reloaded, so views bound
        /// to it can refresh.
        /// </summary>
        private void NotifyDocChanged()
        {
            if (this.runningDocTable == null)
            {
                this.runningDocTable = (IVsRunningDocumentTable)GetVsService(typeof(SVsRunningDocumentTable));
            }

            uint docCookie;
            IVsHierarchy pHier = null;
            uint itemID;
            IntPtr docData = IntPtr.Zero;
            // A read lock is taken only to get the document cookie. The returned doc-data pointer
            // is not needed, so its COM reference is released right away.
            int hr = runningDocTable.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_ReadLock, this.fileName, out pHier, out itemID, out docData, out docCookie);
            if (IntPtr.Zero != docData)
            {
                Marshal.Release(docData);
            }
            // If the lookup fails it throws here, before any notification and without a cookie to
            // unlock.
            ErrorHandler.ThrowOnFailure(hr);

            // Notify that the document changed
            int hrNotify = runningDocTable.NotifyDocumentChanged(docCookie, (uint)__VSRDTATTRIB.RDTA_DocDataReloaded);
            // Unlock the document
            runningDocTable.UnlockDocument((uint)_VSRDTFLAGS.RDT_ReadLock, docCookie);
            // and check the HR of the  notification
            ErrorHandler.ThrowOnFailure(hrNotify);

        }


        #endregion

        #region Initialization of the control


        /// <summary>
        /// The reload timer belongs to the components container, so Dispose frees it. The three
        /// paint handlers draw the button captions under the listed host versions. 776x484 is the
        /// default size reported by GetDefaultSize until CreatePaneWindow resizes the pane.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.reloadTimer = new System.Windows.Forms.Timer(this.components);

            this.SuspendLayout();

            this.deleteButton.Paint += new PaintEventHandler(deleteButton_Paint);
            this.addPlusButton.Paint += new PaintEventHandler(addPlusButton_Paint);
            this.addButton.Paint += new PaintEventHandler(addButton_Paint);

            this.reloadTimer.Tick += new System.EventHandler(reloadTimer_Tick);

            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScroll = true;
            this.Name = "EditorPane";
            this.Size = new Size(776, 484);
            this.ResumeLayout(false);
        }
        #endregion


        #region IOleCommandTarget Members

        /// <summary>
        /// Only prgCmds[0] is examined, whatever cCmds says. Commands this pane does not handle
        /// return OLECMDERR_E_NOTSUPPORTED, which lets the shell ask other command targets.
        /// </summary>
        public int QueryStatus(ref Guid guidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            if (prgCmds == null)
            {
                return VSConstants.E_INVALIDARG;
            }

            // Starts as supported but not enabled, so each case only adds or removes the enabled
            // bit.
            OLECMDF cmdf = OLECMDF.OLECMDF_SUPPORTED;

            if (guidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)prgCmds[0].cmdID)
                {

                    case VSConstants.VSStd97CmdID.SelectAll:
                        cmdf = OLECMDF.OLECMDF_SUPPORTED;
                        break;
                    case VSConstants.VSStd97CmdID.Copy:
                    case VSConstants.VSStd97CmdID.Cut:
                        // Clearing ENABLED leaves SUPPORTED, so Copy, Cut and Paste stay visible
                        // but greyed.
                        cmdf &= ~OLECMDF.OLECMDF_ENABLED;
                        break;
                    case VSConstants.VSStd97CmdID.Paste:
                        cmdf &= ~OLECMDF.OLECMDF_ENABLED;
                        break;
                    case VSConstants.VSStd97CmdID.Redo:
                        // Example: with canRedo true the result is SUPPORTED|ENABLED; with canRedo
                        // false it is SUPPORTED alone.
                        if (this.CanRedo)
                        {
                            cmdf |= OLECMDF.OLECMDF_ENABLED;
                        }
                        else
                        {
                            cmdf &= ~OLECMDF.OLECMDF_ENABLED;
                        }
                        break;
                    case VSConstants.VSStd97CmdID.Undo:
                        if (this.CanUndo)
                        {
                            cmdf |= OLECMDF.OLECMDF_ENABLED;
                        }
                        else
                        {
                            cmdf &= ~OLECMDF.OLECMDF_ENABLED;
                        }
                        break;


                    default:
                        return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            else if (guidCmdGroup == GuidList.guidRenraDor_pluginCmdSet)
            {
                // The plugin's own command set has no cases, so every command in it is reported as
                // not supported.
                switch (unchecked ((int)prgCmds[0].cmdID))
                {
                    default:
                        return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            else
            {
                // An unknown group also reports not supported here, while Exec answers
                // OLECMDERR_E_UNKNOWNGROUP for the same case.
                return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
            }

            prgCmds[0].cmdf = (uint)cmdf;

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only Undo and Redo do anything, by calling the base panel's undo and redo. SelectAll,
        /// Copy, Cut and Paste are accepted and return S_OK without acting.
        /// </summary>
        public int Exec(ref Guid guidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {

            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Exec() of: {0}", this.ToString()));
            if (guidCmdGroup == VSConstants.GUID_VSStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdID)
                {
                    case VSConstants.VSStd97CmdID.SelectAll:
                        break;
                    case VSConstants.VSStd97CmdID.Copy:
                    case VSConstants.VSStd97CmdID.Cut:
                        break;
                    case VSConstants.VSStd97CmdID.Paste:
                        break;
                    case VSConstants.VSStd97CmdID.Redo:
                        this.redo();
                        break;
                    case VSConstants.VSStd97CmdID.Undo:
                        this.undo();
                        break;
                    default:
                        return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            else if (guidCmdGroup == GuidList.guidRenraDor_pluginCmdSet)
            {
                // No plugin command is handled, so each one returns not supported.
                switch ((int)nCmdID)
                {
                    default:
                        return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
                }
            }
            else
            {
                return (int)OleConstants.OLECMDERR_E_UNKNOWNGROUP;
            }

            return VSConstants.S_OK;
        }
        #endregion

        #region IVsWindowPane Members

        /// <summary>
        /// Callback handed to EnvironmentHelper; it applies the three colors through setColors.
        /// </summary>
        private void colorSetterProc(Color mainWindowColor, Color fillColor, Color textColor)
        {
            this.setColors(mainWindowColor, fillColor, textColor);
        }


        /// <summary>
        /// Wraps the shell's OLE service provider; every later GetVsService call goes through it.
        /// When the DTE version string starts with one of the listed prefixes, the theme colors are
        /// read and applied. For any other version the pane keeps its colors. The method always
        /// returns S_OK.
        /// </summary>
        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            vsServiceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(psp);

            Color TextColor, WindowColor, BackColor;

            if (((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("11.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("12.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("14.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("15.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("16."))
            {
                envHelper = new EnvironmentHelper(typeof(SVsUIShell), vsServiceProvider, new SetColor(colorSetterProc));
                envHelper.GetThemeColors(out WindowColor, out BackColor, out TextColor);
                this.setColors(WindowColor, BackColor, TextColor);
            }
            return VSConstants.S_OK;
        }


        int IVsWindowPane.TranslateAccelerator(MSG[] lpmsg)
        {
            // S_FALSE reports that the message was not translated here, so the shell carries on
            // with its normal processing.
            return VSConstants.S_FALSE;
        }


        int IVsWindowPane.SaveViewState(IStream pStream)
        {
            // No view state is written; LoadViewState likewise restores nothing.
            return VSConstants.S_OK;
        }


        int IVsWindowPane.LoadViewState(IStream pStream)
        {
            return VSConstants.S_OK;
        }


        int IVsWindowPane.GetDefaultSize(SIZE[] size)
        {
            // Fills only the first element with the control's current size; an empty array is left
            // as it is.
            if (size.Length >= 1)
            {
                size[0].cx = Size.Width;
                size[0].cy = Size.Height;
            } 
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reparents the WinForms control under the shell's window. Reading Handle creates the
        /// window if it does not exist yet. x and y are ignored; only cx and cy set the size.
        /// </summary>
        int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
        {
            // Set the parentship
            Win32Methods.SetParent(this.Handle, hwndParent);
            hwnd = this.Handle;
            this.Size = new System.Drawing.Size(cx, cy);
            return VSConstants.S_OK;
        }


        /// <summary>
        /// Does nothing here; the cleanup is in Dispose.
        /// </summary>
        public int ClosePane()
        {
            return VSConstants.S_OK;
        }

        #endregion
        #region IPersist Members

        /// <summary>
        /// Reports the editor factory GUID. IPersistFileFormat.GetClassID and
        /// IVsPersistDocData.GetGuidEditorType both return this value.
        /// </summary>
        int IPersist.GetClassID(out Guid pClassID)
        {
            pClassID = GuidList.guidEditorFactory;
            return VSConstants.S_OK;
        }
        #endregion
        #region IPersistFileFormat Members

        int IPersistFileFormat.SaveCompleted(string pszFilename)
        {
            return VSConstants.S_OK;
        }

        int IPersistFileFormat.GetCurFile(out string ppszFilename, out uint pnFormatIndex)
        {
            pnFormatIndex = myFormat;
            // Null until Load or a remembering Save sets fileName.
            ppszFilename = this.fileName;
            return VSConstants.S_OK;
        }

        int IPersistFileFormat.InitNew(uint nFormatIndex)
        {
            // An unknown index throws instead of returning an HRESULT.
            if (nFormatIndex != myFormat)
                throw new ArgumentException("Unknown file format");
            isDirty = false;
            return VSConstants.S_OK;
        }

        int IPersistFileFormat.GetClassID(out Guid pClassID)
        {
            ((IPersist)this).GetClassID(out pClassID);
            return VSConstants.S_OK;
        }

        int IPersistFileFormat.GetFormatList(out string ppszFormatList)
        {
            // An empty list: this editor offers no file-type filters.
            ppszFormatList = string.Empty;
            return VSConstants.S_OK;
        }

        int IPersistFileFormat.Load(string pszFilename, uint grfMode, int fReadOnly)
        {
            // A null name means reload the current file, which needs fileName to be set already;
            // with neither a name nor a fileName it throws.
            if (pszFilename == null && (fileName == null || fileName.Length==0))//the open dialog box may have been called and filename may now be set
                throw new ArgumentNullException("Null file name");

            this.loading = true;
            int hr = VSConstants.S_OK;
            try
            {
                bool isReload = false;
                if (pszFilename == null)
                {
                    isReload = true;
                }
                IVsUIShell shell = (IVsUIShell)GetVsService(typeof(SVsUIShell));
                if (shell != null)
                {
                    shell.SetWaitCursor();
                }
                if (!isReload)
                {
                    // A fresh load stops watching the old file before fileName changes, because
                    // the cookie belongs to the old path.
                    this.AdviseFileChange(false);
                    this.fileName = pszFilename;
                }
                // Opens the project from fileName; CurrentProject is checked right after to see
                // whether that worked.
                this.openRecentProject(this.fileName);


                if (this.CurrentProject == null)
                {
                    // E_ABORT with no project loaded; the finally block still clears loading.
                    return VSConstants.E_ABORT;
                }
                this.configureRenraDorPro();
                // Java-to-.NET projects are refused after remoting has already been configured.
                if (this.CurrentProject.ProjType == ProjectType.javaToSharp)
                {
                    MessageBox.Show("This project is a Java-to-.NET project.  Only .NET-to-Java projects are supported in the Visual Studio plug-in.", "Error");
                    return VSConstants.E_ABORT;
                }
                this.isDirty = false;
                // A reload kept its subscription, so only a fresh load subscribes again, for the
                // new path.
                if (!isReload)
                {
                    this.AdviseFileChange(true);
                }
                this.NotifyDocChanged();
            }
            finally
            {
                this.loading = false;
            }

            return hr;
        }
        private EnvironmentHelper envHelper = null;

        int IPersistFileFormat.IsDirty(out int pfIsDirty)
        {
            if (isDirty) pfIsDirty = 1; else pfIsDirty = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// A null name or the current name saves in place. Another name with remember set renames
        /// the document and saves there. Another name with remember zero writes a copy and leaves
        /// fileName and the dirty flag unchanged. Unsubscribing first and subscribing again
        /// afterwards keeps this pane's own write from raising the reload prompt; the new
        /// subscription uses whatever fileName is after the save.
        /// </summary>
        int IPersistFileFormat.Save(string pszFilename, int remember, uint nFormatIndex)
        {
            AdviseFileChange(false);
            if (pszFilename == null || pszFilename == this.fileName)
            {
                this.saveProject();
                this.isDirty = false;
            }
            else if (remember != 0)
            {
                this.fileName = pszFilename;
                this.saveProjectAs(this.fileName);
                this.isDirty = false;
            }
            else
            {
                this.saveProjectAs(pszFilename);
            }

            AdviseFileChange(true);

            return VSConstants.S_OK;
        }
        #endregion
        #region IVsPersistDocData Members

        int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
        {
            // Shares its result with IPersistFileFormat.IsDirty: 1 when dirty, 0 otherwise.
            return ((IPersistFileFormat)this).IsDirty(out pfDirty);
        }

        int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
        {
            pbstrMkDocumentNew = null;
            pfSaveCanceled = 0;
            int hr = VSConstants.S_OK;
            // Save and SaveCopyAs first ask QuerySaveFile whether the file may be written, for
            // example because of source control. SaveAs and SilentSave skip that check.
            switch (dwSave)
            {
                case VSSAVEFLAGS.VSSAVE_Save:
                case VSSAVEFLAGS.VSSAVE_SaveCopyAs:
                    {
                        IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)GetVsService(typeof(SVsQueryEditQuerySave));

                        // Call QuerySave on the file
                        uint queryResult = 0;
                        hr = queryEditQuerySave.QuerySaveFile(
                                this.fileName,                    // full path to the file
                                0,                                // flags
                                null,                            // file attribute data
                                out queryResult);                // result of the query

                        // A failed query returns its HRESULT without saving and without setting
                        // the canceled flag.
                        if (ErrorHandler.Failed(hr)) return hr;

                        switch ((tagVSQuerySaveResult)queryResult)
                        {
                            // The shell declines the save but not the operation, so S_OK comes
                            // back with nothing written.
                            case tagVSQuerySaveResult.QSR_NoSave_Continue:
                                    break;

                            case tagVSQuerySaveResult.QSR_NoSave_Cancel:
                                    // ~0 is -1, a non-zero value that reports the save as
                                    // canceled.
                                    pfSaveCanceled = ~0;
                                    break;

                            case tagVSQuerySaveResult.QSR_ForceSaveAs:
                                    {
                                        IVsUIShell shellService = (IVsUIShell)GetVsService(typeof(SVsUIShell));
                                        // Do a SaveAs
                                        hr = shellService.SaveDocDataToFile(VSSAVEFLAGS.VSSAVE_SaveAs, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                                        if (ErrorHandler.Failed(hr)) return hr;
                                    }
                                    break;

                            case tagVSQuerySaveResult.QSR_SaveOK:
                                    {
                                        IVsUIShell shellService = (IVsUIShell)GetVsService(typeof(SVsUIShell));
                                        // Do the requested save
                                        hr = shellService.SaveDocDataToFile(dwSave, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                                        if (ErrorHandler.Failed(hr)) return hr;
                                    }
                                    break;

                            default:
                                    // Any other query result throws a COMException rather than
                                    // returning an HRESULT.
                                    throw new COMException("SCC error");
                        }
                    }
                    break;

                case VSSAVEFLAGS.VSSAVE_SaveAs:
                case VSSAVEFLAGS.VSSAVE_SilentSave:
                    {
                        // Changes the fileName field before the shell call. Example: "proj"
                        // becomes "proj.jnb", "proj.JNB" is kept, "proj.txt" becomes
                        // "proj.txt.jnb".
                        if (string.Compare(myExtension, Path.GetExtension(fileName), true, CultureInfo.InvariantCulture) != 0)
                            fileName += myExtension;

                        IVsUIShell shellService = (IVsUIShell)GetVsService(typeof(SVsUIShell));
                        hr = shellService.SaveDocDataToFile(dwSave, this, this.fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
                        if (ErrorHandler.Failed(hr))
                            return hr;
                    }
                    break;

                default:
                    // Any other save flag throws instead of returning an error code.
                    throw new ArgumentException("Bad save flags");
            }

            return VSConstants.S_OK;

        }

        int IVsPersistDocData.LoadDocData(string pszMkDocument)
        {
            // Loads the named document with mode 0 and not read-only.
            return ((IPersistFileFormat)this).Load(pszMkDocument, 0, 0);
        }

        int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
        {
            // The path is ignored; InitNew(0) only clears the dirty flag.
            return ((IPersistFileFormat)this).InitNew(0);
        }

        int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
        {
            return ((IPersistFileFormat)this).GetClassID(out pClassID);
        }

        int IVsPersistDocData.Close()
        {
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
        {
            // Reporting reloadable lets the shell call ReloadDocData, which reloads through
            // Load(null).
            pfReloadable = 1;
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
        {
            // Does nothing on rename; fileName is not updated here.
            return VSConstants.S_OK;
        }

        int IVsPersistDocData.ReloadDocData(uint grfFlags)
        {
            // A null name takes Load's reload path, which keeps fileName and the current
            // subscription. grfFlags arrives as grfMode, which Load does not read.
            return ((IPersistFileFormat)this).Load(null, grfFlags, 0);
        }

        int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
        {
            return VSConstants.S_OK;
        }




        #endregion
        #region IVsDocDataFileChangeControl Members

        int IVsDocDataFileChangeControl.IgnoreFileChanges(int fIgnore)
        {
            // Requests nest. Example: two calls with 1, then one with 0, leave the counter at 1,
            // so changes are still ignored. The counter never drops below zero.
            if (fIgnore != 0)
                changesToIgnore++;
            else if (changesToIgnore > 0)
                changesToIgnore--;

            return VSConstants.S_OK;
        }

        #endregion
        #region IVsFileChangeEvents Members

        int IVsFileChangeEvents.DirectoryChanged(string pszDirectory)
        {
            return VSConstants.S_OK;
        }

        int IVsFileChangeEvents.FilesChanged(uint cChanges, string[] rgpszFile, uint[] rggrfChange)
        {
            // An empty batch is reported as E_UNEXPECTED.
            if (cChanges == 0)
                return VSConstants.E_UNEXPECTED;

            // While any ignore request is open, notifications are dropped, not queued for later.
            if (changesToIgnore != 0)
            {
                return VSConstants.S_OK;
            }

            // Paths are compared with fileName ignoring case, and only time or size changes count.
            for (int i = 0; i < cChanges; i++)
            {
                // Is this instance of the editor open on the given file that changed?
                if (string.Compare(this.fileName, rgpszFile[i], true, CultureInfo.InvariantCulture) == 0)
                {
                    uint reloadFlags = (uint)(_VSFILECHANGEFLAGS.VSFILECHG_Time | _VSFILECHANGEFLAGS.VSFILECHG_Size);
                    if ((rggrfChange[i] & reloadFlags) != 0)
                    {
                        // kick off the reload timer if it is not running already
                        if (reloadTimer.Enabled || isFileReloading)
                            return VSConstants.S_OK;

                        // The 500 ms wait before the prompt appears lets a burst of writes settle.
                        reloadTimer.Interval = 500;
                        reloadTimer.Enabled = true;
                        reloadTimer.Start();
                    }
                }
            }

            return VSConstants.S_OK;
        }

        private void AdviseFileChange(bool subscribe)
        {
            // Fetches the service even when there is nothing to unsubscribe, so SetSite must have
            // run.
            IVsFileChangeEx fileChangeService = (IVsFileChangeEx)GetVsService(typeof(SVsFileChangeEx));
            if (!subscribe)
            {
                // The cookie is cleared before the HRESULT is checked, so a failed unadvise is not
                // tried again with the same cookie.
                if (this.fileChangeNotifyCookie != 0)
                {
                    int hr = fileChangeService.UnadviseFileChange(this.fileChangeNotifyCookie);
                    this.fileChangeNotifyCookie = 0;
                    ErrorHandler.ThrowOnFailure(hr);
                }
            }
            else
            {
                // Watches fileName for time and size changes, sends the events to this pane, and
                // stores the new cookie.
                uint flags = (uint)(_VSFILECHANGEFLAGS.VSFILECHG_Time | _VSFILECHANGEFLAGS.VSFILECHG_Size);
                ErrorHandler.ThrowOnFailure(fileChangeService.AdviseFileChange(this.fileName, flags, (IVsFileChangeEvents)this, out fileChangeNotifyCookie));
            }
        }


        #endregion



        /// <summary>
        /// Returns false right away when a query is already running. Otherwise it asks
        /// QueryEditFiles about fileName alone; true only when the call succeeds and reports
        /// QER_EditOK. The guard flag is cleared in finally, even on an exception.
        /// </summary>
        private bool CanEditFile()
        {

            Trace.WriteLine("\t**** CanEditFile called ****");

            if (this.gettingCheckoutStatus)
            {
                return false;
            }

            try
            {
                this.gettingCheckoutStatus = true;
                IVsQueryEditQuerySave2 queryEditQuerySave = (IVsQueryEditQuerySave2)GetVsService(typeof(SVsQueryEditQuerySave));

                // Now call the QueryEdit method to find the edit status of this file
                string[] documents = { this.fileName };
                uint result;
                uint outFlags;

                if (ErrorHandler.Succeeded(queryEditQuerySave.QueryEditFiles(
                            0,                  // Flags
                            1,                  // Number of files to query
                            documents,          // Files
                            null,               // Flags per file
                            null,               // Per-file status
                            out result,         // Results
                            out outFlags        // Additional result info
                            )
                        ) && (result == (uint)tagVSQueryEditResult.QER_EditOK)
                   )
                {
                    // In this case (and only in this case) we can return true from this function.
                    return true;
                }
            }
            finally
            {
                this.gettingCheckoutStatus = false;
            }
            return false;
        }

        private void reloadTimer_Tick(object sender, EventArgs e)
        {
            // GetActiveWindow returns zero when the calling thread has no active window. Then this
            // tick does nothing and the timer keeps running, so the check repeats every 500 ms
            // until the application is active.
            if (NativeMethods.GetActiveWindow() != 0)
            {
                try
                {
                    // The flag is set before the timer stops, so FilesChanged cannot restart the
                    // timer while the dialog is open.
                    this.isFileReloading = true;
                    this.reloadTimer.Stop();
                    this.reloadTimer.Enabled = false;
                    // Yes reloads through ReloadDocData and Load(null). No leaves the document as
                    // it is, and later changes can prompt again.
                    if (MessageBox.Show(this, this.fileName + "\n\nOutside editor file change", "Microsoft Visual Studio", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        ((IVsPersistDocData)this).ReloadDocData(0);
                    }
                }
                finally
                {
                    this.isFileReloading = false;
                }
            }
        }

        /// <summary>
        /// Under the listed host versions it clears the button's own text and draws "Add" centered
        /// in the clip rectangle: the fore color when enabled, silver when disabled. For other
        /// versions default painting shows the button's own text. The brush and format are disposed
        /// after each paint.
        /// </summary>
        private void addButton_Paint(object sender, PaintEventArgs e)
        {
            if (((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("11.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("12.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("14.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("15.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("16."))
            {
                Button b = (Button)sender;
                // Setting Text to empty is not undone here, so after the first custom paint the
                // button keeps no text of its own.
                b.Text = string.Empty;
                SolidBrush textBrush = new SolidBrush((b.Enabled) ? b.ForeColor : System.Drawing.Color.Silver);
                StringFormat centeredFormat = new StringFormat();
                centeredFormat.Alignment = StringAlignment.Center;
                centeredFormat.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString("Add", b.Font, textBrush, e.ClipRectangle, centeredFormat);
                textBrush.Dispose();
                centeredFormat.Dispose();
            }
        }
        /// <summary>
        /// Same drawing as addButton_Paint with the caption "Add+".
        /// </summary>
        private void addPlusButton_Paint(object sender, PaintEventArgs e)
        {
            if (((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("11.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("12.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("14.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("15.") 
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("16."))
            {
                Button b = (Button)sender;
                b.Text = string.Empty;
                SolidBrush textBrush = new SolidBrush((b.Enabled) ? b.ForeColor : Color.Silver);
                StringFormat centeredFormat = new StringFormat();
                centeredFormat.Alignment = StringAlignment.Center;
                centeredFormat.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString("Add+", b.Font, textBrush, e.ClipRectangle, centeredFormat);
                textBrush.Dispose();
                centeredFormat.Dispose();
            }
        }
        /// <summary>
        /// Same drawing as addButton_Paint with the caption "Delete".
        /// </summary>
        private void deleteButton_Paint(object sender, PaintEventArgs e)
        {
            if (((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("11.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("12.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("14.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("15.")
            || ((EnvDTE.DTE)vsServiceProvider.GetService(typeof(EnvDTE.DTE))).Version.StartsWith("16."))
            {
                Button b = (Button)sender;
                b.Text = string.Empty;
                SolidBrush textBrush = new SolidBrush((b.Enabled) ? b.ForeColor : Color.Silver);
                StringFormat centeredFormat = new StringFormat();
                centeredFormat.Alignment = StringAlignment.Center;
                centeredFormat.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString("Delete", b.Font, textBrush, e.ClipRectangle, centeredFormat);
                textBrush.Dispose();
                centeredFormat.Dispose();
            }
        }
        #region Fields
        /// <summary>
        /// Owns reloadTimer; Dispose disposes it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer reloadTimer;
        private bool canUndo = false;
        private bool canRedo = false;
        private IVsOutputWindowPane outputPane;
        /// <summary>
        /// Static, so one successful configuration covers every EditorPane in the process.
        /// </summary>
        private static bool isConfigured = false;
        #endregion
        /// <summary>
        /// Holds the user32 GetActiveWindow import used by the reload timer; the window handle
        /// comes back as an int, and zero means none.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("user32.Dll")]
            public static extern int GetActiveWindow();
 
        }

    }


}
