// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// monikers (references read from a file before their target exists) and their resolution once the file is read.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>What a moniker names: the qualified name, the relationship that refers, and the class of the target.</summary>
	public class MonikerKey
	{
		public MonikerKey(string key, Guid relationshipDomainClassId, Guid domainClassId, Store store)
		{
			this.Key = key;
			this.RelationshipDomainClassId = relationshipDomainClassId;
			this.DomainClassId = domainClassId;
			this.Store = store;
		}
		public string Key { get; private set; }
		public Guid RelationshipDomainClassId { get; private set; }
		public Guid DomainClassId { get; private set; }
		public Store Store { get; private set; }
		public override string ToString() { return this.Key; }
	}

	/// <summary>A reference by name that link roles wait on until the resolver finds its element.</summary>
	public class Moniker
	{
		internal readonly List<KeyValuePair<ElementLink, DomainRoleInfo>> references = new List<KeyValuePair<ElementLink, DomainRoleInfo>>();

		public Moniker(MonikerKey monikerKey, Store store)
		{
			if (monikerKey == null) throw new ArgumentNullException("monikerKey");
			if (store == null) throw new ArgumentNullException("store");
			this.MonikerKey = monikerKey;
			this.Store = store;
		}

		public MonikerKey MonikerKey { get; private set; }
		public Store Store { get; private set; }
		public string Location { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public ModelElement ModelElement { get; internal set; }

		internal void AddReference(ElementLink link, DomainRoleInfo role)
		{
			if (this.references.Count == 0) this.Store.pendingMonikers.Add(this);
			this.references.Add(new KeyValuePair<ElementLink, DomainRoleInfo>(link, role));
		}

		public override string ToString() { return this.MonikerKey.Key; }
	}

	/// <summary>Finds the element a moniker names.</summary>
	public interface IMonikerResolver
	{
		ModelElement ResolveMoniker(Moniker moniker);
	}

	/// <summary>Two elements share a moniker.</summary>
	[Serializable]
	public class AmbiguousMonikerException : Exception
	{
		public AmbiguousMonikerException(string moniker, ModelElement element)
			: base(string.Format(CultureInfo.CurrentCulture, "The moniker '{0}' names more than one element.", moniker))
		{
			this.Moniker = moniker;
			this.Element = element;
		}
		public string Moniker { get; private set; }
		public ModelElement Element { get; private set; }
	}

	/// <summary>
	/// Resolves monikers by qualified name. Elements are registered (ProcessAddedElement) under the name that
	/// CalculateQualifiedName gives; ResolveMonikers then sets the role players that the store's monikers wait for.
	/// </summary>
	public class SimpleMonikerResolver : IMonikerResolver, IDisposable
	{
		private readonly Dictionary<string, List<ModelElement>> elementsByName = new Dictionary<string, List<ModelElement>>(StringComparer.Ordinal);
		private readonly HashSet<ModelElement> processed = new HashSet<ModelElement>();

		public SimpleMonikerResolver(Store store)
		{
			if (store == null) throw new ArgumentNullException("store");
			this.Store = store;
		}

		public Store Store { get; private set; }
		public bool IsDisposed { get; private set; }

		protected virtual bool CanBeMonikerized(DomainClassInfo domainClassInfo) { return true; }

		protected virtual string CalculateQualifiedName(ModelElement mel)
		{
			return mel.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		protected virtual void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker) { }

		/// <summary>The resolved link repeats an existing one; the base deletes the repeat.</summary>
		protected virtual void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker) { }

		protected virtual void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2) { }

		protected virtual string UnresolvedMonikerExceptionMessage { get { return "A moniker could not be resolved."; } }

		/// <summary>A moniker string is fully qualified when it starts at the root ("/").</summary>
		public static bool IsFullyQualified(string moniker)
		{
			return !string.IsNullOrEmpty(moniker) && moniker[0] == '/';
		}

		/// <summary>Registers the element under its qualified name; another element under the same name makes it ambiguous.</summary>
		public void ProcessAddedElement(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (this.IsDisposed || element.IsDeleted || !this.processed.Add(element)) return;
			if (!this.CanBeMonikerized(element.GetDomainClass())) return;
			string name = this.CalculateQualifiedName(element);
			if (string.IsNullOrEmpty(name)) return;
			List<ModelElement> named;
			if (!this.elementsByName.TryGetValue(name, out named)) this.elementsByName.Add(name, named = new List<ModelElement>());
			named.Add(element);
			foreach (ModelElement other in named)
			{
				if (other != element && SameMonikerSpace(other.GetDomainClass(), element.GetDomainClass()))
					throw new AmbiguousMonikerException(name, other);
			}
		}

		private static bool SameMonikerSpace(DomainClassInfo a, DomainClassInfo b)
		{
			return a.IsDerivedFrom(b) || b.IsDerivedFrom(a);
		}

		/// <summary>The registered element of the moniker's name whose class is (or derives from) the moniker's class.</summary>
		public ModelElement ResolveMoniker(Moniker moniker)
		{
			if (moniker == null) throw new ArgumentNullException("moniker");
			List<ModelElement> named;
			if (!this.elementsByName.TryGetValue(moniker.MonikerKey.Key ?? string.Empty, out named)) return null;
			foreach (ModelElement element in named)
			{
				DomainClassInfo target = this.Store.DomainDataDirectory.FindDomainClass(moniker.MonikerKey.DomainClassId);
				if (!element.IsDeleted && (target == null || element.GetDomainClass().IsDerivedFrom(target))) return element;
			}
			return null;
		}

		/// <summary>
		/// Registers every element of the store, then resolves each pending moniker: the links that wait on it get their
		/// role player; a moniker that names nothing is reported and its links are deleted; a link that duplicates another is reported.
		/// </summary>
		public void ResolveMonikers(SerializationContext context)
		{
			if (context == null) throw new ArgumentNullException("context");
			foreach (ModelElement element in this.Store.ElementDirectory.AllElements)
			{
				try
				{
					this.ProcessAddedElement(element);
				}
				catch (AmbiguousMonikerException ex)
				{
					this.OnAmbiguousMoniker(context, ex.Moniker, ex.Element, element);
				}
			}
			List<Moniker> pending = new List<Moniker>(this.Store.pendingMonikers);
			this.Store.pendingMonikers.Clear();
			foreach (Moniker moniker in pending)
			{
				ModelElement target = this.ResolveMoniker(moniker);
				if (target == null)
				{
					this.OnUnresolvedMoniker(context.Result, moniker);
					foreach (KeyValuePair<ElementLink, DomainRoleInfo> reference in moniker.references)
						if (!reference.Key.IsDeleted) reference.Key.Delete();
					continue;
				}
				moniker.ModelElement = target;
				foreach (KeyValuePair<ElementLink, DomainRoleInfo> reference in moniker.references)
				{
					ElementLink link = reference.Key;
					if (link.IsDeleted) continue;
					this.Store.SetRolePlayer(link, reference.Value, target);
					if (IsDuplicate(link))
					{
						this.OnMonikerResolvedToDuplicateLink(context.Result, moniker);
						if (!link.IsDeleted) link.Delete();
					}
				}
			}
		}

		private static bool IsDuplicate(ElementLink link)
		{
			if (link.relationship == null || link.relationship.AllowsDuplicates || link.roles[0] == null || link.roles[1] == null) return false;
			foreach (ElementLink other in link.roles[0].linksPlayed)
			{
				if (other != link && !other.IsDeleted && other.GetType() == link.GetType()
					&& other.roles[0] == link.roles[0] && other.roles[1] == link.roles[1])
					return true;
			}
			return false;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			this.IsDisposed = true;
			this.elementsByName.Clear();
			this.processed.Clear();
		}
	}
}
