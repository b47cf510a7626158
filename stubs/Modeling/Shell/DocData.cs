// Stand-in for the Shell part of Visual Studio's Modeling SDK, written from its callers (SOLMEREN.Tools.DslPackage):
// the document data that Visual Studio's running document table loads, saves, registers and renames through
// IVsPersistDocData, and the modeling document that keeps a store with the model read from the file.
// It draws no window: the error list is a plain list of items and file-change calls go to IVsFileChangeEx when the host has it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>The data of one open document. A plain DocData is a subordinate file, read and written by the document that owns it.</summary>
	public class DocData : IVsPersistDocData, IDisposable
	{
		private readonly Guid editorFactoryId;

		public DocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			this.ServiceProvider = serviceProvider;
			this.editorFactoryId = editorFactoryId;
			this.Encoding = new UTF8Encoding(false);
			this.ItemId = VSConstants.VSITEMID_NIL;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public string FileName { get; internal set; }
		public Encoding Encoding { get; set; }
		public bool IsLoaded { get; private set; }

		/// <summary>The running document table's cookie, hierarchy and item of the document, as registered.</summary>
		public uint Cookie { get; internal set; }
		public IVsHierarchy Hierarchy { get; private set; }
		public uint ItemId { get; private set; }

		protected virtual void Load(string fileName, bool isReload) { }
		protected virtual void Save(string fileName) { }
		protected virtual void OnDocumentLoaded(EventArgs e) { }
		protected virtual void OnDocumentReloaded(EventArgs e) { }
		protected virtual void OnDocumentSaved(EventArgs e) { }
		protected virtual void OnFileNameChanged(EventArgs e) { }

		public virtual int LoadDocData(string pszMkDocument)
		{
			bool isReload = this.IsLoaded;
			this.FileName = pszMkDocument;
			this.Load(pszMkDocument, isReload);
			this.IsLoaded = true;
			if (isReload) this.OnDocumentReloaded(EventArgs.Empty);
			else this.OnDocumentLoaded(EventArgs.Empty);
			return VSConstants.S_OK;
		}

		/// <summary>Saves the document to its file. Save As needs a dialog, which this host has not.</summary>
		public int SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			pbstrMkDocumentNew = this.FileName;
			pfSaveCanceled = 0;
			if (dwSave != VSSAVEFLAGS.VSSAVE_Save && dwSave != VSSAVEFLAGS.VSSAVE_SilentSave) return VSConstants.E_NOTIMPL;
			this.Save(this.FileName);
			this.OnDocumentSaved(EventArgs.Empty);
			return VSConstants.S_OK;
		}

		public int ReloadDocData(uint grfFlags)
		{
			return this.LoadDocData(this.FileName);
		}

		public int IsDocDataReloadable(out int pfReloadable)
		{
			pfReloadable = 1;
			return VSConstants.S_OK;
		}

		public int OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			this.Cookie = docCookie;
			this.Hierarchy = pHierNew;
			this.ItemId = itemidNew;
			return VSConstants.S_OK;
		}

		public int RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			if (pHierNew != null)
			{
				this.Hierarchy = pHierNew;
				this.ItemId = itemidNew;
			}
			this.FileName = pszMkDocumentNew;
			this.OnFileNameChanged(EventArgs.Empty);
			return VSConstants.S_OK;
		}

		public int GetGuidEditorType(out Guid pClassID)
		{
			pClassID = this.editorFactoryId;
			return VSConstants.S_OK;
		}

		public int IsDocDataDirty(out int pfDirty)
		{
			pfDirty = 0;
			return VSConstants.E_NOTIMPL;
		}

		public int SetUntitledDocPath(string pszDocDataPath)
		{
			return VSConstants.E_NOTIMPL;
		}

		public int Close()
		{
			this.Dispose();
			return VSConstants.S_OK;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }
	}

	/// <summary>A document whose file holds a model: it loads the domain models into a new store before each load.</summary>
	public abstract class ModelingDocData : DocData
	{
		private readonly List<SerializationErrorListItem> errorListItems = new List<SerializationErrorListItem>();
		private readonly List<SerializationErrorListItem> pendingErrorListItems = new List<SerializationErrorListItem>();
		private int errorListSuspended;

		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}

		public Store Store { get; private set; }
		public ModelElement RootElement { get; private set; }

		/// <summary>The items that the document put in the error list (each load and save adds its messages).</summary>
		public ReadOnlyCollection<SerializationErrorListItem> ErrorListItems { get { return this.errorListItems.AsReadOnly(); } }

		protected abstract string FormatList { get; }
		protected abstract IList<Type> GetDomainModels();

		protected void SetRootElement(ModelElement element)
		{
			this.RootElement = element;
		}

		public override int LoadDocData(string pszMkDocument)
		{
			if (this.Store != null) this.Store.Dispose();
			this.RootElement = null;
			this.Store = new Store(this.ServiceProvider, this.GetDomainModels().ToArray());
			return base.LoadDocData(pszMkDocument);
		}

		protected void AddErrorListItem(SerializationErrorListItem item)
		{
			if (this.errorListSuspended > 0) this.pendingErrorListItems.Add(item);
			else this.errorListItems.Add(item);
		}

		/// <summary>Holds the items added from now on until the matching ResumeErrorListRefresh shows them together.</summary>
		protected void SuspendErrorListRefresh()
		{
			this.errorListSuspended++;
		}

		protected void ResumeErrorListRefresh()
		{
			if (--this.errorListSuspended > 0) return;
			this.errorListSuspended = 0;
			this.errorListItems.AddRange(this.pendingErrorListItems);
			this.pendingErrorListItems.Clear();
		}

		/// <summary>Asks the host's file-change service to ignore the document's own writes to a file.</summary>
		protected void SuspendFileChangeNotification(string fileName)
		{
			this.IgnoreFileChanges(fileName, 1);
		}

		protected void ResumeFileChangeNotification(string fileName)
		{
			this.IgnoreFileChanges(fileName, 0);
		}

		private void IgnoreFileChanges(string fileName, int ignore)
		{
			IVsFileChangeEx fileChange = this.ServiceProvider == null ? null : this.ServiceProvider.GetService(typeof(SVsFileChangeEx)) as IVsFileChangeEx;
			if (fileChange != null) fileChange.IgnoreFile(0, fileName, ignore);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.Store != null)
			{
				this.Store.Dispose();
				this.Store = null;
			}
			base.Dispose(disposing);
		}
	}
}
