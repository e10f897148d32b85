/*
 * Represents one file in the project tree. Each node creates an EditorPane for its file and
 * registers it in two static tables whose keys are upper-cased paths. Commands from the plugin's
 * own command set, and Find/FindNext from the standard command sets, are sent to that pane, with
 * Build going to the project manager instead. Menu state is computed from the pane's current flags
 * each time it is queried. resetEditor swaps in a fresh pane and updates the file-path table so
 * later lookups reach the new one.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using VsMenus = Microsoft.VisualStudio.Shell.VsMenus;


using System.Runtime.InteropServices;

namespace com.renrador.plugin
{
	/// <summary>
	/// Represents a node corresponding to a file in the project.  These include .renrador files, .renradorproj files, and support files.
	/// </summary>
	internal class JNBFileNode : FileNode
	{
        #region fields
        /// <summary>
        /// Maps file path to editors as a hash table.
        /// </summary>
        internal static Hashtable filePathEditorMap = new Hashtable();
        /// <summary>
        /// Maps the upper-cased project Url to a file node. Each constructor overwrites the entry,
        /// so when a project has several such nodes, the one constructed last is the one stored.
        /// </summary>
        internal static Hashtable projectPathFileNodeMap = new Hashtable();

        /// <summary>
        /// Set in the constructor and replaced by resetEditor. Each replacement is written into
        /// filePathEditorMap at the same moment, so the field and the table always point to the
        /// same pane.
        /// </summary>
        private EditorPane editorPane;
        /// <summary>
        /// Captured once from Url in the constructor. resetEditor re-registers the new pane under
        /// this same key, even if Url changes later.
        /// </summary>
        private string filePath;
        private RenraDorPro myPackage;
        /// <summary>
        /// Set by casting the root node in the constructor. myPackage is then read from it.
        /// </summary>
        private RenraDorProject myProject;
        #endregion
        #region accessors
 		/// <summary>
        /// Gets the package (i.e., the top-level implementation of this plugin).
        /// </summary>
		internal RenraDorPro Package
		{
			get
			{
                return myPackage;
			}
		}

        /// <summary>
        /// Gets the editor pane.
        /// </summary>
		internal EditorPane Editor
		{
			get
			{
                return editorPane;
			}
		}
        #endregion
        #region command IDs
        // The command is associated with the guid for the package generally,
        // and with a given node instance.
        const uint cmdidAddClassesFromClasspath = 0x203;
        const uint cmdidAddClassesFromJarFile = 0x204;
        const uint cmdidEditClasspath = 0x205;
        const uint cmdidPassByReferenceValue = 0x206;
        const uint cmdidCheckAllInEnv = 0x211;
        const uint cmdidClearAllInEnv = 0x212;
        const uint cmdidCheckAllInProxies = 0x213;
        const uint cmdidClearAllInProxies = 0x214;
        const uint cmdidRefresh = 0x221;
        const uint cmdidTreeViewOptions = 0x222;
        const uint cmdidJavaOptions = 0x231;
        const uint cmdidStrongNaming = 0x232;
        /// <summary>
        /// Build is the only ID here that the ExecCommandOnNode switch does not forward to the
        /// editor pane.
        /// </summary>
        const uint cmdidBuild = 0x241;
        const uint cmdidStop = 0x242;
        const uint cmdidExportClassList = 0x251;
        const uint cmdidGenerateCommandLineScript = 0x252;
        #endregion command IDs
        #region ctor

        /// <summary>
        /// Creates a new instance of this class given its root project node (i.e., the node representing the overall project), and the 
        /// MSBuild ProjectElement object associated with the node for the project.
        /// </summary>
        /// <param name="root">Root project node</param>
        /// <param name="e">ProjectElement object corresponding to this node.</param>
		public JNBFileNode(ProjectNode root, ProjectElement e) : base(root, e)
		{
            // Throws InvalidCastException if the root node is not a RenraDorProject, before
            // anything is registered.
            this.myProject = (RenraDorProject) root;
            this.myPackage = myProject.ThePackage;
            // The pane is given this node before filePath is set, so the pane should not depend on
            // filePath during its own construction.
            this.editorPane = new EditorPane(myPackage, this);
            this.filePath = this.Url;

            // Upper-casing makes lookups match regardless of letter case, so "C:\A.x" and "c:\a.x"
            // share one entry. The Hashtable indexer replaces an existing entry instead of
            // throwing on a duplicate key.
            JNBFileNode.filePathEditorMap[this.filePath.ToUpper()] = this.editorPane;
            JNBFileNode.projectPathFileNodeMap[this.myProject.Url.ToUpper()] = this;

            // The recent project is loaded first, and configureRenraDorPro runs on the pane after
            // that load.
            this.editorPane.openRecentProject(filePath);
            this.editorPane.configureRenraDorPro(); // just in case the file was deleted since last opened.
		}
		#endregion ctor
        #region overriding

        /// <summary>
        /// Returns false for every delete operation, so the file cannot be removed or deleted
        /// through the project tree.
        /// </summary>
        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return false;
        }

        /// <summary>
        /// Gets the icon index associated with the project.
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                // A fixed image-list index; it is the same for every instance of this node.
                return 53;
            }
        }

		/// <summary>
		/// Executes a command affecting this version of the project.
		/// </summary>
        /// <param name="guidCmdGroup">Group to which this command applies (all in this case)</param>
        /// <param name="cmd">Command ID (see MenuCmds.cs)</param>
        /// <param name="nCmdexecopt">Execution option</param>
        /// <param name="pvaIn">COM input (usually ignored)</param>
        /// <param name="pvaOut">COM output (usually ignored)</param>
        /// <returns>error code on failure, OLECMDERR_E_NOTSUPPORTED on not recognized command, S_OK on success</returns>
		protected override int ExecCommandOnNode(Guid guidCmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
            // Every ID in the plugin command set returns S_OK, including unknown ones, which hit
            // the empty default. Commands in this group are never passed to the base class.
            if(guidCmdGroup == GuidList.guidRenraDor_pluginCmdSet)
            {
                switch(cmd)
                {
                    case cmdidAddClassesFromClasspath:
                        editorPane.addClassesFromClasspath();
                        break;
                    case cmdidAddClassesFromJarFile:
                        editorPane.addClassesFromJarFile();
                        break;
                    case cmdidEditClasspath:
                        editorPane.editClasspath();
                        break;
                    case cmdidExportClassList:
                        editorPane.exportClassList();
                        break;
                    case cmdidGenerateCommandLineScript:
                        editorPane.generateCommandLineScript();
                        break;
                    case cmdidCheckAllInEnv:
                        editorPane.checkAllInEnvironment();
                        break;
                    case cmdidClearAllInEnv:
                        editorPane.clearAllInEnvironment();
                        break;
                    case cmdidCheckAllInProxies:
                        editorPane.checkAllInExposedProxies();
                        break;
                    case cmdidClearAllInProxies:
                        editorPane.clearAllInExposedProxies();
                        break;
                    case cmdidRefresh:
                        editorPane.refreshViews();
                        break;
                    case cmdidTreeViewOptions:
                        editorPane.updateTreeViewOptions();
                        break;
                    case cmdidPassByReferenceValue:
                        editorPane.changeReferenceValueSettings();
                        break;
                    case cmdidJavaOptions:
                        editorPane.changeJavaOptions();
                        break;
                    case cmdidStrongNaming:
                        editorPane.changeStrongNamingSettings();
                        break;
                    case cmdidBuild:
                        // Runs the "Rebuild" target for the project's current Configuration
                        // property and writes to the package's output pane. Unlike the other
                        // cases, it does not go through the editor pane.
                        ProjectMgr.Build(0, myProject.GetProjectProperty("Configuration"), myPackage.OutputPane, "Rebuild");
                        break;
                    case cmdidStop:
                        editorPane.stop();
                        break;
                    default:
                        break;
                }
                return VSConstants.S_OK;
            }
            else if(guidCmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch((VsCommands) cmd)
                {
                    case VsCommands.Find:
                        editorPane.find();
                        return VSConstants.S_OK;
                    case VsCommands.FindNext:
                        editorPane.findNext();
                        return VSConstants.S_OK;
                    default:
                        return base.ExecCommandOnNode(guidCmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
                }
            }else if(guidCmdGroup == VsMenus.guidStandardCommandSet2K)
            {
                switch((VsCommands2K) cmd)
                {   
                    case VsCommands2K.FIND:
                        editorPane.find();
                        return VSConstants.S_OK;
                    case VsCommands2K.FINDNEXT:
                        editorPane.findNext();
                        return VSConstants.S_OK;
                    default:
                        return base.ExecCommandOnNode(guidCmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
                }
            }
            else{
			    return base.ExecCommandOnNode(guidCmdGroup, cmd, nCmdexecopt, pvaIn, pvaOut);
            }
		}

		/// <summary>
		/// Displays the status of the commands related to this node.
		/// </summary>
        /// <param name="guidCmdGroup">Command set to which this applies (all in this case).</param>
        /// <param name="cmd">Command ID (see MenuCMDs.cs).</param>
        /// <param name="pCmdText">Text associated with the command.</param>
        /// <param name="result">result of the query regarding whether the command is displayed, enabled</param>
        /// <returns>error code or S_OK if no error</returns>
        protected override int QueryStatusOnNode(Guid guidCmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
		{
            // Each case ORs flags into result. Known commands always get SUPPORTED, so they stay
            // visible, and get ENABLED only when their conditions hold. IsHandleCreated means the
            // pane's window has been created.
            if(guidCmdGroup == GuidList.guidRenraDor_pluginCmdSet)
            {
                switch(cmd)
                {
                    case cmdidAddClassesFromClasspath:
                        // Example: the pane exists but a long operation is running, so only
                        // SUPPORTED is added and the command is shown greyed out.
                        if(editorPane.IsHandleCreated && !editorPane.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    case cmdidAddClassesFromJarFile:
                        if(editorPane.IsHandleCreated && !editorPane.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    case cmdidEditClasspath:
                        if(editorPane.IsHandleCreated && !editorPane.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    // Build depends on BuildEnabled rather than on the pane's window handle
                    // existing.
                    case cmdidBuild:
                        if(editorPane.BuildEnabled && !editorPane.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    case cmdidExportClassList:
                        // Export needs an extra pane flag on top of the usual handle and
                        // no-long-operation checks.
                        if(editorPane.IsHandleCreated && !editorPane.LongOperationInProgress && editorPane.EnableExportClassList)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    case cmdidGenerateCommandLineScript:
                        if(editorPane.IsHandleCreated && !editorPane.LongOperationInProgress && editorPane.EnableGenerateCommandLineScript)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    // These six commands do not check LongOperationInProgress, so they stay
                    // enabled while a long operation runs, as long as the handle exists.
                    case cmdidCheckAllInEnv:
                    case cmdidClearAllInEnv:
                    case cmdidCheckAllInProxies:
                    case cmdidClearAllInProxies:
                    case cmdidRefresh:
                    case cmdidTreeViewOptions:
                        if(editorPane.IsHandleCreated)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    case cmdidStop:
                        // This is the inverse of the other commands: Stop is enabled only while a
                        // long operation is in progress.
                        if(editorPane.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    case cmdidPassByReferenceValue:
                        // Needs the window handle, RefValEnabled and no long operation, all three.
                        if(editorPane.IsHandleCreated && editorPane.RefValEnabled && !editorPane.LongOperationInProgress)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            result |= QueryStatusResult.SUPPORTED;
                        }
                        break;
                    case cmdidJavaOptions:
                    case cmdidStrongNaming:
                        // These are always enabled, even before the pane's window exists or during
                        // a long operation.
                        result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        break;
                    default:
                        // Unrecognized IDs leave result unchanged and still return S_OK.
                        break;
                }
                return VSConstants.S_OK;
            }
            else if(guidCmdGroup == VsMenus.guidStandardCommandSet2K)
            {
                switch((VsCommands2K) cmd)
                {
                    case VsCommands2K.CUT:
                    case VsCommands2K.COPY:
                        // INVISIBLE is added without SUPPORTED.
                        result |= QueryStatusResult.INVISIBLE; // hide these commands
                        break;
                    case VsCommands2K.FINDNEXT:
                        if(editorPane.EnableFindNext)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            // When find-next is unavailable, the command is reported as
                            // NOTSUPPORTED rather than as supported but disabled.
                            result |= QueryStatusResult.NOTSUPPORTED;
                        }
                        break;
                    default:
                        break;
                }
                return VSConstants.S_OK;
            }
            else if(guidCmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch((VsCommands) cmd)
                {
                    case VsCommands.Copy:
                    case VsCommands.Cut:
                        result |= QueryStatusResult.INVISIBLE;
                        break;
                    // The multi-level undo list is always supported and enabled for this node.
                    case VsCommands.MultiLevelUndoList:
                        result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        break;
                    case VsCommands.FindNext:
                        if(editorPane.EnableFindNext)
                        {
                            result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                        }
                        else
                        {
                            // This is the same NOTSUPPORTED behaviour as the 2000 set's FINDNEXT
                            // case.
                            result |= QueryStatusResult.NOTSUPPORTED;
                        }
                        break;
                    default:
                        break;
                }
                return VSConstants.S_OK;
            }
            else
            {
			    // Only command groups other than the three handled above reach the base
			    // implementation.
			    return base.QueryStatusOnNode(guidCmdGroup, cmd, pCmdText, ref result);
            }
		}
        #endregion overriding

        /// <summary>
        /// Resets the editor pane.
        /// </summary>
        internal void resetEditor()
        {
            // Unlike the constructor, this does not call openRecentProject or configureRenraDorPro
            // on the new pane. The projectPathFileNodeMap entry is left alone, because this node
            // stays the same.
            this.editorPane = new EditorPane(myPackage, this);
            JNBFileNode.filePathEditorMap[this.filePath.ToUpper()] = this.editorPane;

        }
    }
}
