// Stand-in for RenraDorPro's GUI (jnbproxyGui): the .jnb project editor panel. The real panel (class trees, dialogs,
// proxy builds) would outgrow all its callers: this one holds the current project (its classpath and direction),
// reads and writes it as a .jnb file, and raises the events its host listens to where its commands change what they
// report. It opens only with a licence, which the licence manager always refuses; registering only shows the licence
// manager's information: nothing can register.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using com.renrador.jnbcore;
using com.renrador.jnbproxy.proxym;

namespace com.renrador.jnbproxyGui
{
	public delegate void OutputMessageEventHandler(string message);
	public delegate void UpdateProjectModifiedEventHandler(bool isModified);
	public delegate void UpdateBuildMenuItemAndButtonEventHandler(bool enable);
	public delegate void UpdateReferenceValueMenuItemEventHandler(bool enable);
	public delegate void FindNextEnabledEventHandler();
	public delegate void DisableGUISettingsEventHandler();
	public delegate void RestoreSavedGUISettingsEventHandler();
	public delegate void UpdateExportClassListMenuItemEventHandler(bool enable);
	public delegate void UpdateGenerateCommandLineScriptMenuItemEventHandler(bool enable);
	public delegate void UndoRedoUpdateEventHandler(UndoRedoEventHandlerArgs args);

	public class UndoRedoEventHandlerArgs
	{
		public string undoMenuItemAndButtonText;
		public string redoMenuItemAndButtonText;
		public bool undoMenuItemAndButtonEnabled;
		public bool redoMenuItemAndButtonEnabled;
	}

	/// <summary>
	/// The direction of a project: javaToSharp makes Java proxies of .NET classes, sharpToJava .NET proxies of Java classes.
	/// </summary>
	public enum ProjectType
	{
		javaToSharp,
		sharpToJava
	}

	/// <summary>
	/// A Java classpath: its elements in order.
	/// </summary>
	public class ClassPath
	{
		private ArrayList elements = new ArrayList();

		public ArrayList Elements
		{
			get { return elements; }
		}

		public override string ToString()
		{
			return String.Join(Path.PathSeparator.ToString(), (string[])elements.ToArray(typeof(string)));
		}
	}

	/// <summary>
	/// A .jnb project: its direction and classpath.
	/// </summary>
	public class JNBProject
	{
		public ProjectType ProjType = ProjectType.sharpToJava;
		public ClassPath Classpath = new ClassPath();
	}

	public class EditorPanel : UserControl
	{
		public event OutputMessageEventHandler OutputMessage;
		public event UpdateProjectModifiedEventHandler UpdateProjectModified;
		public event UpdateBuildMenuItemAndButtonEventHandler UpdateBuildMenuItemAndButton;
		public event UpdateReferenceValueMenuItemEventHandler UpdateReferenceValueMenuItem;
		public event FindNextEnabledEventHandler FindNextEnabled;
		public event DisableGUISettingsEventHandler DisableGUISettings;
		public event RestoreSavedGUISettingsEventHandler RestoreSavedGUISettings;
		public event UpdateExportClassListMenuItemEventHandler UpdateExportClassListMenuItem;
		public event UpdateGenerateCommandLineScriptMenuItemEventHandler UpdateGenerateCommandLineScriptMenuItem;
		public event UndoRedoUpdateEventHandler UndoRedoUpdate;

		protected JavaOptions2 javaOptions = JavaOptions2.Instance;
		protected Button addButton = new Button();
		protected Button addPlusButton = new Button();
		protected Button deleteButton = new Button();

		private JNBProject currentProject;
		private string projectFile;

		/// <summary>
		/// Opens the panel; without a valid licence it throws InvalidLicenseException.
		/// </summary>
		public EditorPanel(bool standalone)
		{
			ProxyManager proxyManager = ProxyMFactory.getInstance("PProxyManager");
			if (!proxyManager.checkProxy(false))
			{
				throw new InvalidLicenseException(proxyManager.getInfo());
			}
			Controls.AddRange(new Control[] { addButton, addPlusButton, deleteButton });
		}

		public JNBProject CurrentProject
		{
			get { return currentProject; }
		}

		/// <summary>
		/// Opens a .jnb project; a file that is no longer there opens as a new project.
		/// </summary>
		public void openRecentProject(string path)
		{
			projectFile = path;
			currentProject = new JNBProject();
			if (File.Exists(path))
			{
				XmlDocument document = new XmlDocument();
				document.Load(path);
				currentProject.ProjType = (ProjectType)Enum.Parse(typeof(ProjectType), document.DocumentElement.GetAttribute("direction"));
				foreach (XmlElement element in document.DocumentElement.SelectNodes("classpath/element"))
				{
					currentProject.Classpath.Elements.Add(element.InnerText);
				}
			}
			modified(false);
			UpdateBuildMenuItemAndButton?.Invoke(true);
			UpdateExportClassListMenuItem?.Invoke(true);
			UpdateGenerateCommandLineScriptMenuItem?.Invoke(true);
		}

		public void saveProject()
		{
			saveProjectAs(projectFile);
		}

		public void saveProjectAs(string path)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("jnbproject");
			root.SetAttribute("direction", currentProject.ProjType.ToString());
			XmlElement classpath = document.CreateElement("classpath");
			foreach (string element in currentProject.Classpath.Elements)
			{
				classpath.AppendChild(document.CreateElement("element")).InnerText = element;
			}
			root.AppendChild(classpath);
			document.AppendChild(root);
			document.Save(path);
			projectFile = path;
			modified(false);
		}

		private void modified(bool isModified)
		{
			UpdateProjectModified?.Invoke(isModified);
		}

		/// <summary>
		/// Builds the proxies into filePath. Proxy generation is not part of this stand-in: the build is reported.
		/// </summary>
		public virtual void build(string filePath)
		{
			DisableGUISettings?.Invoke();
			OutputMessage?.Invoke("Building " + filePath);
			RestoreSavedGUISettings?.Invoke();
		}

		public virtual void build20(string filePath)
		{
			build(filePath);
		}

		public void stop()
		{
			RestoreSavedGUISettings?.Invoke();
		}

		public void terminate()
		{
		}

		public void find()
		{
			FindNextEnabled?.Invoke();
		}

		public void findNext()
		{
		}

		public void undo()
		{
			undoRedo();
		}

		public void redo()
		{
			undoRedo();
		}

		private void undoRedo()
		{
			UndoRedoEventHandlerArgs args = new UndoRedoEventHandlerArgs();
			args.undoMenuItemAndButtonText = "Can't undo";
			args.redoMenuItemAndButtonText = "Can't redo";
			UndoRedoUpdate?.Invoke(args);
		}

		public void refreshViews()
		{
			UpdateReferenceValueMenuItem?.Invoke(false);
		}

		public void addClassesFromClasspath() { }
		public void addClassesFromJarFile() { }
		public void editClasspath() { }
		public void exportClassList() { }
		public void generateCommandLineScript() { }
		public void checkAllInEnvironment() { }
		public void clearAllInEnvironment() { }
		public void checkAllInExposedProxies() { }
		public void clearAllInExposedProxies() { }
		public void updateTreeViewOptions() { }
		public void changeReferenceValueSettings() { }
		public void changeJavaOptions() { }
		public void changeStrongNamingSettings() { }

		public void setColors(Color mainWindowColor, Color fillColor, Color textColor)
		{
			BackColor = mainWindowColor;
			ForeColor = textColor;
		}

		/// <summary>
		/// Shows the licence manager's information. No licence can be registered.
		/// </summary>
		public static void registerRenraDorPro()
		{
			MessageBox.Show(ProxyMFactory.getInstance("PProxyManager").getInfo(), "Register RenraDorPro");
		}
	}
}
