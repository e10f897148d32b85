/*
 * Supplies editors for documents by mapping each document path to one shared EditorPane. SetSite
 * must be called first, because GetService reads the provider stored there. CreateEditorInstance
 * accepts only the primary view and only new document data. It looks up or creates the pane in
 * JNBFileNode.filePathEditorMap, keyed by the upper-cased path. The same pane is returned as both
 * the view and the data.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Globalization;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using com.renrador.jnbproxy.proxym;
using Microsoft.Build.Evaluation;
using Microsoft.Build.Execution;
using com.renrador.jnbshare;
using Microsoft.VisualStudio.TextManager.Interop;
using com.renrador.jnbcore;
using Document = EnvDTE.Document;
using com.renrador.jnbproxyGui;

namespace com.renrador.plugin
{
	[Guid("0f5809c9-31ad-4c48-ab9a-8d743e07e0d6")]
    public class EditorFactory : Microsoft.VisualStudio.Shell.Interop.IVsEditorFactory
	{
		public EditorFactory(RenraDorPro package)
		{
            Trace.WriteLine(
                string.Format(CultureInfo.CurrentCulture, "Entering {0} constructor", this.ToString()));

			this.myPackage = package;
		}
		
		private RenraDorPro myPackage;
		/// <summary>
		/// Assigned only in SetSite; GetService before SetSite throws NullReferenceException.
		/// </summary>
		private Microsoft.VisualStudio.Shell.ServiceProvider vsServiceProvider;

		#region IVsEditorFactory Members
        
		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
            Trace.WriteLine("EditorFactory.SetSite():1");
			this.vsServiceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(psp);
            Trace.WriteLine("EditorFactory.SetSite():2");

			return VSConstants.S_OK;
		}
		
		
		/// <summary>
		/// called by the IDE to retrieve the service we want. 
		/// </summary>
		/// <param name="serviceType">Type of service the IDE is looking for.</param>
		/// <returns>The service the IDE is looking for.</returns>
		public object GetService(Type serviceType)
		{
            Trace.WriteLine("EditorFactory.GetService()");

            return this.vsServiceProvider.GetService(serviceType);
		}

        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
            Trace.WriteLine("EditorFactory.MapLogicalView");
			// Only the primary view is supported; any other logical view returns E_NOTIMPL.
			pbstrPhysicalView = null;
			// primary view uses NULL as pbstrPhysicalView
			if(VSConstants.LOGVIEWID_Primary == rguidLogicalView)
				return VSConstants.S_OK;
			else
				return VSConstants.E_NOTIMPL;
		}

        public int Close()
		{
            Trace.WriteLine("EditorFactory.Close()");

			return VSConstants.S_OK;
		}

        public int CreateEditorInstance(
			uint grfCreateDoc, 
			string pszMkDocument, 
			string pszPhysicalView,
            Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pvHier, 
			uint itemid, 
            IntPtr punkDocDataExisting, 
			out IntPtr ppunkDocView, 
			out IntPtr ppunkDocData, 
            out string pbstrEditorCaption,
            out Guid pguidCmdUI,
			out int pgrfCDW)
		{
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, 
                "Entering {0} CreateEditorInstance()", this.ToString()));
			// Initialize to null
			ppunkDocView = IntPtr.Zero;
			// C# requires every out parameter to be assigned before any return, so these defaults
			// cover the early error returns below.
			ppunkDocData = IntPtr.Zero;
            pguidCmdUI = GuidList.guidEditorFactory; 
            pgrfCDW = 0;
			pbstrEditorCaption = null;
			// Validate inputs
			if((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
			{
				return VSConstants.E_INVALIDARG;
			}
			// Document data already opened by another editor is rejected rather than wrapped.
			if(punkDocDataExisting != IntPtr.Zero)
			{
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			}
		
			// Create the Document (editor)
            try
            {

                // Upper-casing the key makes paths that differ only in letter case share one pane,
                // so "C:\a\X.jnb" and "c:\A\x.jnb" reuse the same editor.
                EditorPane newEditor =
                    (EditorPane)JNBFileNode.filePathEditorMap[pszMkDocument.ToUpper()];
                if (newEditor == null)
                {
                    newEditor = new EditorPane(this.myPackage);
                    JNBFileNode.filePathEditorMap[pszMkDocument.ToUpper()] = newEditor;
                }

                // GetIUnknownForObject adds a COM reference on each call, so the caller receives
                // two references to the single pane, one for the view and one for the data.
                ppunkDocView = Marshal.GetIUnknownForObject(newEditor);
                ppunkDocData = Marshal.GetIUnknownForObject(newEditor);

                pbstrEditorCaption = "";

                return VSConstants.S_OK;
            }
            catch (InvalidLicenseException)
            {
                return VSConstants.E_FAIL;
            }
		}
		#endregion
	}
}
