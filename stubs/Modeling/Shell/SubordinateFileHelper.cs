// Stand-in for the Shell part of Visual Studio's Modeling SDK, written from its callers (SOLMEREN.Tools.DslPackage):
// a model file's subordinate file (its .diagram) as a child item of the model's project item, held open by an edit
// lock in the running document table while the model is open. Only a document inside a project (a hierarchy) has these.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public static class SubordinateFileHelper
	{
		/// <summary>The first child item of the given item whose name ends with the extension, or VSITEMID_NIL.</summary>
		public static uint GetChildProjectItemId(IVsHierarchy hierarchy, uint itemId, string extension)
		{
			object child;
			hierarchy.GetProperty(itemId, (int)__VSHPROPID.VSHPROPID_FirstChild, out child);
			// Item ids come back boxed as int or as uint.
			for (uint childId; child != null && (childId = unchecked((uint)Convert.ToInt64(child))) != VSConstants.VSITEMID_NIL; )
			{
				object name;
				hierarchy.GetProperty(childId, (int)__VSHPROPID.VSHPROPID_Name, out name);
				if (name is string && ((string)name).EndsWith(extension, StringComparison.OrdinalIgnoreCase)) return childId;
				hierarchy.GetProperty(childId, (int)__VSHPROPID.VSHPROPID_NextSibling, out child);
			}
			return VSConstants.VSITEMID_NIL;
		}

		/// <summary>Renames the child item to the file name of the given path, when its name differs.</summary>
		public static void EnsureChildFileName(IServiceProvider serviceProvider, IVsHierarchy hierarchy, uint childItemId, string fileName)
		{
			object name;
			hierarchy.GetProperty(childItemId, (int)__VSHPROPID.VSHPROPID_Name, out name);
			string newName = Path.GetFileName(fileName);
			if (!string.Equals(name as string, newName, StringComparison.OrdinalIgnoreCase))
			{
				ErrorHandler.ThrowOnFailure(hierarchy.SetProperty(childItemId, (int)__VSHPROPID.VSHPROPID_EditLabel, newName));
			}
		}

		/// <summary>Adds the file as a child of the item when the item has no child of its extension. A document outside a project has no item.</summary>
		public static void EnsureChildProjectItem(IVsHierarchy hierarchy, uint itemId, string fileName)
		{
			if (hierarchy == null || GetChildProjectItemId(hierarchy, itemId, Path.GetExtension(fileName)) != VSConstants.VSITEMID_NIL) return;
			object item;
			hierarchy.GetProperty(itemId, (int)__VSHPROPID.VSHPROPID_ExtObject, out item);
			EnvDTE.ProjectItem projectItem = item as EnvDTE.ProjectItem;
			if (projectItem != null) projectItem.ProjectItems.AddFromFile(fileName);
		}

		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, ModelingDocData parentDocData, uint itemId)
		{
			string fileName;
			ErrorHandler.ThrowOnFailure(parentDocData.Hierarchy.GetCanonicalName(itemId, out fileName));
			return LockSubordinateDocument(serviceProvider, parentDocData, fileName, itemId);
		}

		/// <summary>
		/// Takes an edit lock on the subordinate file in the running document table: on its document data when the file is
		/// open already, else on a new DocData registered for it. Returns null when the table can't be had or refuses.
		/// </summary>
		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, ModelingDocData parentDocData, string fileName, uint itemId)
		{
			IVsRunningDocumentTable rdt = RunningDocumentTable(serviceProvider);
			if (rdt == null) return null;
			IVsHierarchy hierarchy;
			uint foundItemId, cookie;
			IntPtr existing;
			if (ErrorHandler.Succeeded(rdt.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_EditLock, fileName, out hierarchy, out foundItemId, out existing, out cookie)) && existing != IntPtr.Zero)
			{
				try
				{
					return new SubordinateDocumentLockHolder(rdt, cookie, Marshal.GetObjectForIUnknown(existing));
				}
				finally
				{
					Marshal.Release(existing);
				}
			}
			DocData subordinate = new DocData(serviceProvider, Guid.Empty);
			subordinate.FileName = fileName;
			IntPtr punk = Marshal.GetIUnknownForObject(subordinate);
			try
			{
				if (ErrorHandler.Failed(rdt.RegisterAndLockDocument((uint)_VSRDTFLAGS.RDT_EditLock, fileName, parentDocData.Hierarchy, itemId, punk, out cookie))) return null;
			}
			finally
			{
				Marshal.Release(punk);
			}
			subordinate.Cookie = cookie;
			return new SubordinateDocumentLockHolder(rdt, cookie, subordinate);
		}

		public static uint AdviseRunningDocumentTableEvents(IServiceProvider serviceProvider, IVsRunningDocTableEvents events)
		{
			uint cookie = 0;
			IVsRunningDocumentTable rdt = RunningDocumentTable(serviceProvider);
			if (rdt != null) ErrorHandler.ThrowOnFailure(rdt.AdviseRunningDocTableEvents(events, out cookie));
			return cookie;
		}

		public static void UnadviseRunningDocumentTableEvents(IServiceProvider serviceProvider, uint cookie)
		{
			IVsRunningDocumentTable rdt = RunningDocumentTable(serviceProvider);
			if (rdt != null) rdt.UnadviseRunningDocTableEvents(cookie);
		}

		private static IVsRunningDocumentTable RunningDocumentTable(IServiceProvider serviceProvider)
		{
			return serviceProvider == null ? null : serviceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
		}
	}

	/// <summary>An edit lock on a subordinate document, released once by UnregisterSubordinateDocument or Dispose.</summary>
	public sealed class SubordinateDocumentLockHolder : IDisposable
	{
		private readonly IVsRunningDocumentTable rdt;
		private uint cookie;

		internal SubordinateDocumentLockHolder(IVsRunningDocumentTable rdt, uint cookie, object subordinateDocData)
		{
			this.rdt = rdt;
			this.cookie = cookie;
			this.SubordinateDocData = subordinateDocData;
		}

		public object SubordinateDocData { get; private set; }

		public void UnregisterSubordinateDocument()
		{
			if (this.cookie == 0) return;
			this.rdt.UnlockDocument((uint)_VSRDTFLAGS.RDT_EditLock, this.cookie);
			this.cookie = 0;
		}

		public void Dispose()
		{
			this.UnregisterSubordinateDocument();
		}
	}
}
