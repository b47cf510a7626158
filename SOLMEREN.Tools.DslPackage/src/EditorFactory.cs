/*
 * The package's editor factory (Constants.SOLMERENToolsEditorFactoryId): Visual Studio asks it for the
 * document data of a .solmeren file and gets a SOLMERENToolsDocData, which the running document table
 * then registers, loads and saves. It makes no view of its own.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace SOLMEREN.Tools.DslPackage
{
	[Guid(Constants.SOLMERENToolsEditorFactoryId)]
	public class SOLMERENToolsEditorFactory : IVsEditorFactory
	{
		private readonly IServiceProvider serviceProvider;

		public SOLMERENToolsEditorFactory(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting,
			out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			ppunkDocView = IntPtr.Zero;
			pbstrEditorCaption = null;
			pguidCmdUI = typeof(SOLMERENToolsEditorFactory).GUID;
			pgrfCDW = 0;
			ppunkDocData = Marshal.GetIUnknownForObject(new SOLMERENToolsDocData(this.serviceProvider, typeof(SOLMERENToolsEditorFactory).GUID));
			return VSConstants.S_OK;
		}

		public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
		{
			return VSConstants.S_OK;
		}

		public int Close()
		{
			return VSConstants.S_OK;
		}

		public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			return rguidLogicalView == VSConstants.LOGVIEWID_Primary ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
		}
	}
}
