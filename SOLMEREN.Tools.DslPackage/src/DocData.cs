using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SOLMEREN.Tools.Dsl;

#pragma warning disable 1591 // Ignore "Missing XML Comment" warning

namespace SOLMEREN.Tools.DslPackage
{
	#region SOLMERENToolsDocDataBase class

	internal abstract class SOLMERENToolsDocDataBase : ModelingDocData, IVsRunningDocTableEvents
	{
		#region Constants
		private const string DefaultDiagramExtension = ".diagram";
		#endregion

		#region Constructor
		protected SOLMERENToolsDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}
		#endregion

		#region Properties
		protected override string FormatList 
		{ 
			get { return SOLMERENToolsDomainModel.SingletonResourceManager.GetString("FormatList"); } 
		}	
		#endregion

		#region Cleanup
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (diagramDocumentLockHolder != null)
				{
					diagramDocumentLockHolder.Dispose();
					diagramDocumentLockHolder = null;
				}
				
				if (eventsCookie != 0)
				{
					SubordinateFileHelper.UnadviseRunningDocumentTableEvents(ServiceProvider, eventsCookie);
					eventsCookie = 0;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#endregion

		#region Document management overrides

		/// <summary>
		/// Retrieve domain models to load
		/// </summary>
		protected override IList<Type> GetDomainModels()
		{
			return new [] 
			{ 
				typeof(CoreDesignSurfaceDomainModel),
				
				typeof(SOLMERENToolsDomainModel)
			};
		}
		
		protected override void Load(string fileName, bool isReload)
		{
			SerializationResult results = new SerializationResult();
			Model model = null;
			ISchemaResolver resolver = new ModelingSchemaResolver(ServiceProvider);
			SOLMERENToolsDomainModel.EnableDiagramRules(this.Store);
			string subordinatePath = fileName + DiagramExtension;
			
			// If we don't have a hierarchy then we won't be able to open a lock, because there's
			// no project item that keeps us open. In that case we won't monitor the subodinate
			// file either.
			if (Hierarchy != null)
			{
				uint childItemId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
				if (childItemId != VSConstants.VSITEMID_NIL)
				{
					// If the child file hasn't been added to the project then use the DSL
					// extension to generate a name. We don't care if that name matches
					// on disk; we'll use the one we've generated to keep in sync with the
					// actual model file name.
					SubordinateFileHelper.EnsureChildFileName(ServiceProvider, Hierarchy, childItemId, subordinatePath);
					
					// Lock the child. We need an explicit lock since this is (potentially) a 
					// top-level document in its own right, so we can't rely on open/edit locks.
					this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, subordinatePath, childItemId);
					if (this.diagramDocumentLockHolder == null)
					{
						throw new InvalidOperationException(SOLMERENToolsDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
					}
				}
			}
			
			// Load the file(s)				
			try
			{
				model = SOLMERENToolsSerializationHelper.Instance.LoadModelAndDiagram(
					results,
					Store,
					fileName,
					subordinatePath,
					resolver,
					null);
			}
			finally
			{
				// If the load fails then clean up now.
				if (this.diagramDocumentLockHolder != null && (model == null || results.Failed))
				{
					diagramDocumentLockHolder.UnregisterSubordinateDocument();
					diagramDocumentLockHolder = null;
				}
			}

			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage msg in results)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, msg));
				}
			}
			finally
			{
				ResumeErrorListRefresh();
			}

			if (results.Failed)
			{
				throw new InvalidOperationException(SOLMERENToolsDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
			}
			
			SetRootElement(model);
			
			// The diagram file can be opened independently, so make sure it is a child
			// project item, hold a lock on it and monitor running document table events.
			if (Hierarchy != null && File.Exists(subordinatePath))
			{
				SubordinateFileHelper.EnsureChildProjectItem(Hierarchy, ItemId, subordinatePath);
				if (this.diagramDocumentLockHolder == null)
				{
					uint diagramChildItemId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension) ;
					this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, subordinatePath, diagramChildItemId);
					if (this.diagramDocumentLockHolder == null)
					{
						throw new InvalidOperationException(SOLMERENToolsDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
					}
				}
				
				eventsCookie = SubordinateFileHelper.AdviseRunningDocumentTableEvents(ServiceProvider, this);
			}
		}

		protected override void OnDocumentLoaded(EventArgs e)
		{
			base.OnDocumentLoaded(e);
			OnDocumentLoaded();
		}

		protected override void OnDocumentReloaded(EventArgs e)
		{
			base.OnDocumentReloaded(e);
			OnDocumentLoaded();
		}

		/// <summary>
		/// Called when the document is loaded
		/// </summary>
		protected virtual void OnDocumentLoaded()
		{
			Model model = RootElement as Model;
			if (model != null)
			{	
				IList<PresentationElement> pels = PresentationViewsSubject.GetPresentation(model);
				if (pels.Count > 0)
				{
					ClassDiagram diagram = pels[0] as ClassDiagram;
					if (diagram != null)
					{
						diagram.SubscribeCompartmentItemsEvents();
					}
				}
			}
		}
		
		protected override void OnDocumentSaved(EventArgs e)
		{
			base.OnDocumentSaved(e);
			
			// Notify the running document table that the diagram file has been saved too.
			if (ServiceProvider != null)
			{
				IVsRunningDocumentTable rdt = (IVsRunningDocumentTable)(ServiceProvider.GetService(typeof(IVsRunningDocumentTable)));
				if (rdt != null && diagramDocumentLockHolder != null && diagramDocumentLockHolder.SubordinateDocData != null)
				{
					ErrorHandler.ThrowOnFailure(rdt.NotifyOnAfterSave(((DocData)diagramDocumentLockHolder.SubordinateDocData).Cookie));
				}
			}
		}

		protected override void Save(string fileName)
		{
			SerializationResult results = new SerializationResult();
			
			Model model = (Model)RootElement;
			
			IList<PresentationElement> diagramViewCollection = PresentationViewsSubject.GetPresentation(RootElement);
			ClassDiagram diagram ; 
			if (diagramViewCollection.Count > 0)
			{
				diagram = diagramViewCollection[0] as ClassDiagram;
				if (diagram != null)
				{
					// Save the diagram. Note that we don't check with source control here.
					string subordinatePath = fileName + DiagramExtension;
					try
					{
						SuspendFileChangeNotification(subordinatePath);
						SOLMERENToolsSerializationHelper.Instance.SaveModelAndDiagram(
							results,
							model, 
							fileName,
							diagram, 
							subordinatePath,
							this.Encoding,
							false);
						if (!results.Failed && 
							StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) == 0 && // This isn't Save As
							File.Exists(subordinatePath))
						{
							SubordinateFileHelper.EnsureChildProjectItem(Hierarchy, ItemId, subordinatePath);
						}
					}
					finally
					{
						ResumeFileChangeNotification(subordinatePath);
					}
				}
			}
			if (!results.Failed)
			{
				SOLMERENToolsSerializationHelper.Instance.SaveModel(
					results,
					model, 
					fileName,
					this.Encoding,
					false);
			}
			
			SuspendErrorListRefresh();
			try
			{
				foreach (SerializationMessage msg in results)
				{
					AddErrorListItem(new SerializationErrorListItem(ServiceProvider, msg));
				}
			}
			finally
			{
				ResumeErrorListRefresh();
			}
			
			if (results.Failed)
			{
				throw new InvalidOperationException(SOLMERENToolsDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));
			}
		}

		protected virtual string DiagramExtension
		{
			get 
			{ 
				return DefaultDiagramExtension;
			}
		}
		
		protected override void OnFileNameChanged(EventArgs e)
		{
			base.OnFileNameChanged(e);
			
			// Make sure that the diagram filenames match when the model filename
			// changes. Note that we have to release our lock first to give up
			// any soure control provider that might be running and monitoring the
			// open file.
			if (IsLoaded && Hierarchy != null)
			{
				uint childItemId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
				if (childItemId != VSConstants.VSITEMID_NIL)
				{
					diagramDocumentLockHolder.UnregisterSubordinateDocument();
					diagramDocumentLockHolder = null;
					SubordinateFileHelper.EnsureChildFileName(ServiceProvider, Hierarchy, childItemId, FileName + DiagramExtension);
					
					// We delay relocking the document until afterwards, just in case
					// no projects complete the rename (for example, if the new name is
					// somehow invalid).
					restoreSubordinateFile = true;
				}
			}
		}
		
		private void RestoreSubordinateFile()
		{
			if (restoreSubordinateFile)
			{	
				SubordinateFileHelper.EnsureChildProjectItem(Hierarchy, ItemId, FileName + DiagramExtension);
				uint newChildItemId = SubordinateFileHelper.GetChildProjectItemId(Hierarchy, ItemId, DiagramExtension);
				this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(ServiceProvider, this, newChildItemId);
				restoreSubordinateFile = false ;
			}
		}

		#endregion

		#region Monitoring subordinate file locks
		
		// A cookie used when advising RDT events.
		private uint eventsCookie;
		
		// Do we need to relock the subordinate file on the next event?
		private bool restoreSubordinateFile;
		
		// Lock holder that keeps the embedded file open.
		private SubordinateDocumentLockHolder diagramDocumentLockHolder;
		
		public int OnAfterAttributeChange(uint docCookie, uint grfAttribs)
		{
			RestoreSubordinateFile();
			return VSConstants.S_OK;
		}
		
		public int OnAfterDocumentWindowHide(uint docCookie, IVsWindowFrame pFrame)
		{
			return VSConstants.S_OK;
		}

		public int OnAfterFirstDocumentLock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
		{
			return VSConstants.S_OK;
		}
		
		public int OnAfterSave(uint docCookie)
		{
			// See if we need to lock the embedded document.
			RestoreSubordinateFile();
			
			return VSConstants.S_OK;
		}
		
		public int OnBeforeDocumentWindowShow(uint docCookie, int fFirstShow, IVsWindowFrame pFrame)
		{
			return VSConstants.S_OK;
		}
		
		public int OnBeforeLastDocumentUnlock(uint docCookie, uint dwRDTLockType, uint dwReadLocksRemaining, uint dwEditLocksRemaining)
		{
			return VSConstants.S_OK;
		}
		#endregion
	}
	#endregion

	internal class SOLMERENToolsDocData : SOLMERENToolsDocDataBase
	{
		#region Constructor
		public SOLMERENToolsDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}
		#endregion
	}
}
