// Stand-in for Microsoft's "MPF for Projects" (the Visual Studio project-system base classes, not served as a
// package). The Visual Studio project system is a host that is not rebuilt: these are plain stand-ins that keep a
// project's file, folder and properties, and let the plug-in's package, factory and nodes run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

// MPF for Projects is compiled into the project type that uses it; its protected internal members stay overridable.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RenraDorPro")]

namespace Microsoft.VisualStudio.Package
{
    /// <summary>
    /// The package that registers a project type.
    /// </summary>
    public abstract class ProjectPackage : Microsoft.VisualStudio.Shell.Package
    {
    }

    /// <summary>
    /// An item of a project file: the file it includes.
    /// </summary>
    public class ProjectElement
    {
        public ProjectElement(ProjectNode project, string include)
        {
            Include = include;
        }

        public string Include { get; private set; }
    }

    /// <summary>
    /// A node of the project hierarchy.
    /// </summary>
    public abstract class HierarchyNode
    {
        public ProjectNode ProjectMgr { get; protected set; }

        public abstract string Url { get; }

        public virtual int ImageIndex
        {
            get { return -1; }
        }

        protected virtual bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return true;
        }

        protected virtual int ExecCommandOnNode(Guid guidCmdGroup, uint cmd, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }

        protected virtual int QueryStatusOnNode(Guid guidCmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }
    }

    /// <summary>
    /// A file of a project.
    /// </summary>
    public class FileNode : HierarchyNode
    {
        private ProjectElement item;

        public FileNode(ProjectNode root, ProjectElement e)
        {
            ProjectMgr = root;
            item = e;
        }

        public override string Url
        {
            get { return Path.GetFullPath(Path.Combine(ProjectMgr.ProjectFolder, item.Include)); }
        }
    }

    /// <summary>
    /// A project: its file and its properties; it makes a node for each of its items.
    /// </summary>
    public abstract class ProjectNode : HierarchyNode
    {
        private Dictionary<string, string> properties = new Dictionary<string, string>();

        protected ProjectNode()
        {
            ProjectMgr = this;
        }

        public abstract Guid ProjectGuid { get; }

        public abstract string ProjectType { get; }

        /// <summary>The project file's full path.</summary>
        public string ProjectFile { get; private set; }

        /// <summary>The folder of the project file, ending in a separator.</summary>
        public string ProjectFolder
        {
            get { return Path.GetDirectoryName(ProjectFile) + Path.DirectorySeparatorChar; }
        }

        public override string Url
        {
            get { return ProjectFile; }
        }

        protected bool SupportsProjectDesigner { get; set; }

        public virtual int SetSite(IOleServiceProvider site)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Opens a project file: keeps its path and makes a node for each file it includes.
        /// </summary>
        public virtual void Load(string projectFile, string[] includes)
        {
            ProjectFile = Path.GetFullPath(projectFile);
            ProcessReferences();
            foreach (string include in includes)
            {
                CreateFileNode(new ProjectElement(this, include));
            }
        }

        protected internal virtual void ProcessReferences()
        {
        }

        public virtual FileNode CreateFileNode(ProjectElement item)
        {
            return new FileNode(this, item);
        }

        public virtual object GetIconHandle(bool open)
        {
            return null;
        }

        public string GetProjectProperty(string propertyName)
        {
            return GetProjectProperty(propertyName, true);
        }

        public virtual string GetProjectProperty(string propertyName, bool resetCache)
        {
            string value;
            return properties.TryGetValue(propertyName, out value) ? value : null;
        }

        public virtual void SetProjectProperty(string propertyName, string propertyValue)
        {
            properties[propertyName] = propertyValue;
        }

        protected virtual Guid[] GetConfigurationIndependentPropertyPages()
        {
            return new Guid[0];
        }

        protected virtual Guid[] GetConfigurationDependentPropertyPages()
        {
            return new Guid[0];
        }

        /// <summary>
        /// Builds a target. Visual Studio's MSBuild host is not rebuilt: the target is reported to the output pane.
        /// </summary>
        public virtual MSBuildResult Build(uint vsopts, string config, IVsOutputWindowPane output, string target)
        {
            if (output != null)
            {
                output.OutputString(target + " " + ProjectFile + " (" + config + ")\n");
            }
            return MSBuildResult.Successful;
        }

        public virtual void OnOpenItem(string fullPathToSourceFile)
        {
        }

        public virtual void AddFileFromTemplate(string source, string target)
        {
        }

        /// <summary>
        /// Carries out a command on the project.
        /// </summary>
        public virtual int ExecCommand(uint itemId, ref Guid guidCmdGroup, uint nCmdId, uint nCmdExecOpt, IntPtr pvain, IntPtr p)
        {
            return ExecCommandOnNode(guidCmdGroup, nCmdId, nCmdExecOpt, pvain, p);
        }
    }

    /// <summary>
    /// Makes the projects of one type.
    /// </summary>
    public abstract class ProjectFactory : IVsProjectFactory
    {
        protected ProjectFactory(Microsoft.VisualStudio.Shell.Package package)
        {
            Package = package;
        }

        protected Microsoft.VisualStudio.Shell.Package Package { get; private set; }

        protected abstract ProjectNode CreateProject();

        public int CanCreateProject(string pszFilename, uint grfCreateFlags, out int pfCanCreate)
        {
            pfCanCreate = 1;
            return VSConstants.S_OK;
        }

        public int CreateProject(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref Guid iidProject, out IntPtr ppvProject, out int pfCanceled)
        {
            ProjectNode project = CreateProject();
            project.Load(Path.Combine(pszLocation ?? "", pszFilename), new string[0]);
            ppvProject = Marshal.GetIUnknownForObject(project);
            pfCanceled = 0;
            return VSConstants.S_OK;
        }

        public int SetSite(IOleServiceProvider psp)
        {
            return VSConstants.S_OK;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// A property page of a project.
    /// </summary>
    public abstract class SettingsPage
    {
        public string Name { get; set; }

        /// <summary>The project whose properties the page shows.</summary>
        public ProjectNode ProjectMgr { get; set; }

        public bool IsDirty { get; set; }

        public virtual string GetClassName()
        {
            return GetType().FullName;
        }

        protected abstract void BindProperties();

        protected abstract int ApplyChanges();
    }
}
