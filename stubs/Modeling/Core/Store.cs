// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// the store with its partition, element directory and factory, and the operations that add, delete and relink elements.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Holds the loaded domain models and every element, link and change of one document.</summary>
	public class Store : IServiceProvider, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Dictionary<Guid, ModelElement> elements = new Dictionary<Guid, ModelElement>();
		private readonly List<ModelElement> elementOrder = new List<ModelElement>();
		private readonly Dictionary<Type, DomainModel> domainModels = new Dictionary<Type, DomainModel>();
		private readonly Dictionary<Guid, DomainModel> domainModelsById = new Dictionary<Guid, DomainModel>();
		internal int quiet;
		internal readonly List<Moniker> pendingMonikers = new List<Moniker>();

		public Store() : this((IServiceProvider)null) { }

		public Store(params Type[] domainModelTypes) : this((IServiceProvider)null, domainModelTypes) { }

		public Store(IServiceProvider serviceProvider, params Type[] domainModelTypes)
		{
			this.serviceProvider = serviceProvider;
			this.DomainDataDirectory = new DomainDataDirectory();
			this.RuleManager = new RuleManager(this);
			this.TransactionManager = new TransactionManager(this);
			this.EventManagerDirectory = new EventManagerDirectory();
			this.ElementDirectory = new ElementDirectory(this);
			this.ElementFactory = new ElementFactory(this);
			this.DefaultPartition = new Partition(this);
			this.LoadDomainModels(typeof(CoreDomainModel));
			if (domainModelTypes != null && domainModelTypes.Length > 0) this.LoadDomainModels(domainModelTypes);
		}

		public Partition DefaultPartition { get; private set; }
		public DomainDataDirectory DomainDataDirectory { get; private set; }
		public ElementDirectory ElementDirectory { get; private set; }
		public ElementFactory ElementFactory { get; private set; }
		public RuleManager RuleManager { get; private set; }
		public TransactionManager TransactionManager { get; private set; }
		public EventManagerDirectory EventManagerDirectory { get; private set; }
		public bool Disposed { get; private set; }

		public bool InSerializationTransaction
		{
			get { Transaction t = this.TransactionManager.CurrentTransaction; return t != null && t.IsSerializing; }
		}

		/// <summary>Creates and registers each domain model type (constructor taking the store) once.</summary>
		public void LoadDomainModels(params Type[] domainModelTypes)
		{
			if (domainModelTypes == null) throw new ArgumentNullException("domainModelTypes");
			foreach (Type type in domainModelTypes)
			{
				if (type == null || this.domainModels.ContainsKey(type)) continue;
				DomainModel model = (DomainModel)Activator.CreateInstance(type, new object[] { this });
				this.domainModels.Add(type, model);
				this.domainModelsById[model.Id] = model;
				this.DomainDataDirectory.Register(model, this.RuleManager);
			}
		}

		public T GetDomainModel<T>() where T : DomainModel
		{
			DomainModel model;
			return this.domainModels.TryGetValue(typeof(T), out model) ? (T)model : null;
		}

		public DomainModel GetDomainModel(Guid domainModelId)
		{
			DomainModel model;
			return this.domainModelsById.TryGetValue(domainModelId, out model) ? model : null;
		}

		public object GetService(Type serviceType)
		{
			return this.serviceProvider != null ? this.serviceProvider.GetService(serviceType) : null;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this.Disposed) return;
			this.Disposed = true;
			this.elements.Clear();
			this.elementOrder.Clear();
		}

		#region Element operations used by ModelElement, DomainRoleInfo and the handlers

		internal IList<ModelElement> AllElements { get { return this.elementOrder; } }

		internal ModelElement FindElement(Guid id)
		{
			ModelElement element;
			return this.elements.TryGetValue(id, out element) ? element : null;
		}

		/// <summary>
		/// Adding an element works even when no transaction is open: the element goes in, no undo
		/// step is kept and rules and events run at once. The Modeling SDK's store instead throws
		/// when it is changed outside a transaction.
		/// </summary>
		internal void AddElement(ModelElement element, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (this.Disposed) throw new ObjectDisposedException("Store");
			if (this.elements.ContainsKey(element.Id))
				throw new InvalidOperationException("An element with id " + element.Id.ToString("D") + " is already in the store.");
			this.elements.Add(element.Id, element);
			this.elementOrder.Add(element);
			ElementLink link = element as ElementLink;
			if (link != null)
			{
				link.relationship = this.DomainDataDirectory.FindDomainClass(link.GetType()) as DomainRelationshipInfo;
				foreach (RoleAssignment assignment in roleAssignments)
				{
					if (assignment == null) continue;
					DomainRoleInfo role = this.DomainDataDirectory.GetDomainRole(assignment.DomainRoleId);
					if (assignment.RolePlayer != null)
					{
						link.roles[role.Index] = assignment.RolePlayer;
						// A link is listed once by its player, even when it links the element to itself.
						if (!assignment.RolePlayer.linksPlayed.Contains(link)) assignment.RolePlayer.linksPlayed.Add(link);
					}
					else if (assignment.RolePlayerMoniker != null)
					{
						assignment.RolePlayerMoniker.AddReference(link, role);
					}
				}
			}
			if (propertyAssignments != null)
			{
				this.quiet++;
				try
				{
					foreach (PropertyAssignment assignment in propertyAssignments)
					{
						if (assignment == null || assignment.PropertyId == ElementFactory.IdPropertyAssignment) continue;
						DomainPropertyInfo property = this.DomainDataDirectory.FindDomainProperty(assignment.PropertyId);
						if (property != null) property.SetValue(element, assignment.Value);
					}
				}
				finally { this.quiet--; }
			}
			this.RecordUndo(delegate { this.Unlink(element); element.IsDeleted = true; });
			this.Raise(new ElementAddedEventArgs(element));
		}

		private void Unlink(ModelElement element)
		{
			this.elements.Remove(element.Id);
			this.elementOrder.Remove(element);
			ElementLink link = element as ElementLink;
			if (link != null)
				foreach (ModelElement player in link.roles)
					if (player != null) player.linksPlayed.Remove(link);
		}

		internal void DeleteElement(ModelElement element, Guid[] rolesNotToPropagate)
		{
			if (element.IsDeleted || element.IsDeleting) return;
			element.IsDeleting = true;
			try
			{
				element.CallOnDeleting();
				foreach (ElementLink played in element.linksPlayed.ToArray())
					this.DeleteElement(played, null);
				ElementLink link = element as ElementLink;
				List<ModelElement> propagateTo = new List<ModelElement>();
				if (link != null)
				{
					ModelElement[] players = (ModelElement[])link.roles.Clone();
					int[] positions = new int[2];
					for (int i = 0; i < 2; i++)
					{
						positions[i] = players[i] == null ? -1 : players[i].linksPlayed.IndexOf(link);
						if (positions[i] >= 0) players[i].linksPlayed.RemoveAt(positions[i]);
					}
					this.RecordUndo(delegate
					{
						for (int i = 1; i >= 0; i--)
							if (positions[i] >= 0) players[i].linksPlayed.Insert(Math.Min(positions[i], players[i].linksPlayed.Count), link);
					});
					if (link.relationship != null)
					{
						ReadOnlyCollection<DomainRoleInfo> roles = link.relationship.DomainRoles;
						for (int i = 0; i < roles.Count; i++)
						{
							if (roles[i].PropagatesDelete && players[i] != null
								&& (rolesNotToPropagate == null || Array.IndexOf(rolesNotToPropagate, roles[i].Id) < 0))
								propagateTo.Add(players[i]);
						}
					}
				}
				int order = this.elementOrder.IndexOf(element);
				this.elements.Remove(element.Id);
				this.elementOrder.RemoveAt(order);
				element.IsDeleted = true;
				this.RecordUndo(delegate
				{
					element.IsDeleted = false;
					this.elements[element.Id] = element;
					this.elementOrder.Insert(Math.Min(order, this.elementOrder.Count), element);
				});
				foreach (ModelElement target in propagateTo) this.DeleteElement(target, null);
			}
			finally
			{
				element.IsDeleting = false;
			}
			element.CallOnDeleted();
			this.Raise(new ElementDeletedEventArgs(element));
		}

		internal void SetRolePlayer(ElementLink link, DomainRoleInfo role, ModelElement newPlayer)
		{
			if (link == null) throw new ArgumentNullException("link");
			int index = role.Index;
			ModelElement oldPlayer = link.roles[index];
			if (oldPlayer == newPlayer) return;
			bool oldStillPlays = oldPlayer != null && link.roles[1 - index] == oldPlayer;
			int oldPosition = oldPlayer == null || oldStillPlays ? -1 : oldPlayer.linksPlayed.IndexOf(link);
			if (oldPosition >= 0) oldPlayer.linksPlayed.RemoveAt(oldPosition);
			link.roles[index] = newPlayer;
			bool added = newPlayer != null && !newPlayer.linksPlayed.Contains(link);
			if (added) newPlayer.linksPlayed.Add(link);
			this.RecordUndo(delegate
			{
				if (added) newPlayer.linksPlayed.Remove(link);
				link.roles[index] = oldPlayer;
				if (oldPosition >= 0) oldPlayer.linksPlayed.Insert(Math.Min(oldPosition, oldPlayer.linksPlayed.Count), link);
			});
			// The first player of a placeholder role (set while a file is read) is part of the link's creation, not a change.
			if (oldPlayer != null) this.Raise(new RolePlayerChangedEventArgs(link, role, oldPlayer, newPlayer));
		}

		/// <summary>Moves one of the links in which the element plays the role to a new position among them.</summary>
		internal void MoveLink(ModelElement element, DomainRoleInfo role, int oldIndex, int newIndex)
		{
			ReadOnlyCollection<ElementLink> links = role.GetElementLinks(element);
			if (oldIndex < 0 || oldIndex >= links.Count) throw new ArgumentOutOfRangeException("oldIndex");
			if (newIndex < 0 || newIndex >= links.Count) throw new ArgumentOutOfRangeException("newIndex");
			if (oldIndex == newIndex) return;
			ElementLink moving = links[oldIndex];
			List<ElementLink> before = new List<ElementLink>(element.linksPlayed);
			element.linksPlayed.Remove(moving);
			int anchor = element.linksPlayed.IndexOf(links[newIndex]);
			element.linksPlayed.Insert(newIndex > oldIndex ? anchor + 1 : anchor, moving);
			this.RecordUndo(delegate { element.linksPlayed.Clear(); element.linksPlayed.AddRange(before); });
			this.Raise(new RolePlayerOrderChangedEventArgs(element, role, moving, oldIndex, newIndex));
		}

		internal ElementLink CreateLink(Partition partition, DomainRoleInfo role, ModelElement player, ModelElement oppositePlayer)
		{
			DomainRelationshipInfo relationship = role.DomainRelationship;
			DomainModel model = this.GetDomainModel(relationship.DomainModel.Id);
			RoleAssignment[] roles = new RoleAssignment[]
			{
				new RoleAssignment(role.Id, player),
				new RoleAssignment(role.OppositeDomainRole.Id, oppositePlayer),
			};
			return model.CreateElementLink(partition ?? this.DefaultPartition, relationship.ImplementationClass, roles, null);
		}

		internal void PropertyChanged(ModelElement element, DomainPropertyValueHandler handler, Guid propertyId, object oldValue, object newValue)
		{
			if (this.quiet > 0) return;
			this.RecordUndo(delegate { handler.SetValueAsObject(element, oldValue); });
			DomainPropertyInfo property = this.DomainDataDirectory.FindDomainProperty(propertyId);
			this.Raise(new ElementPropertyChangedEventArgs(element, property, oldValue, newValue));
		}

		internal void RecordUndo(Action undo)
		{
			if (this.quiet > 0) return;
			Transaction top = this.TransactionManager.TopLevelTransaction;
			if (top != null) top.undo.Add(undo);
		}

		/// <summary>Rules fire at the commit of the top-level transaction (inline rules at once); events are raised after it.</summary>
		internal void Raise(StoreEventArgs change)
		{
			if (this.quiet > 0) return;
			this.RuleManager.FireInline(change);
			// With no top-level transaction, every change from adding, deleting, relinking,
			// reordering or a property set fires its rules and events here, at once. In the
			// Modeling SDK such a change outside a transaction throws before it is made.
			Transaction top = this.TransactionManager.TopLevelTransaction;
			if (top != null)
			{
				top.changes.Add(change);
				return;
			}
			this.RuleManager.Fire(change);
			this.EventManagerDirectory.Raise(this, change);
		}

		#endregion
	}

	/// <summary>A part of the store's elements. The stand-in's store has one, its default partition.</summary>
	public class Partition
	{
		internal Partition(Store store)
		{
			this.Store = store;
		}

		public Store Store { get; private set; }
		public DomainDataDirectory DomainDataDirectory { get { return this.Store.DomainDataDirectory; } }
		public ElementDirectory ElementDirectory { get { return this.Store.ElementDirectory; } }
		public ElementFactory ElementFactory { get { return this.Store.ElementFactory; } }
	}

	/// <summary>Finds the store's elements.</summary>
	public class ElementDirectory
	{
		private readonly Store store;
		internal ElementDirectory(Store store) { this.store = store; }

		public ReadOnlyCollection<ModelElement> AllElements
		{
			get { return new List<ModelElement>(this.store.AllElements).AsReadOnly(); }
		}

		public ModelElement FindElement(Guid id) { return this.store.FindElement(id); }

		public ModelElement GetElement(Guid id)
		{
			ModelElement element = this.store.FindElement(id);
			if (element == null) throw new ArgumentException("No element with id " + id.ToString("D"), "id");
			return element;
		}

		public ReadOnlyCollection<T> FindElements<T>() where T : ModelElement
		{
			return this.store.AllElements.OfType<T>().ToList().AsReadOnly();
		}

		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId)
		{
			return this.FindElements(domainClassId, true);
		}

		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId, bool includeDerivedClasses)
		{
			List<ModelElement> result = new List<ModelElement>();
			foreach (ModelElement element in this.store.AllElements)
			{
				DomainClassInfo info = element.GetDomainClass();
				if (info.Id == domainClassId || (includeDerivedClasses && info.IsDerivedFrom(domainClassId))) result.Add(element);
			}
			return result.AsReadOnly();
		}
	}

	/// <summary>Creates elements and links by domain class id through the domain model that owns the class.</summary>
	public class ElementFactory
	{
		/// <summary>Property id under which a PropertyAssignment gives a new element its id.</summary>
		public static readonly Guid IdPropertyAssignment = new Guid("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e10");

		private readonly Store store;
		internal ElementFactory(Store store) { this.store = store; }

		public ModelElement CreateElement(Guid domainClassId)
		{
			return this.CreateElement(this.store.DomainDataDirectory.GetDomainClass(domainClassId), new PropertyAssignment[0]);
		}

		public ModelElement CreateElement(Guid domainClassId, params PropertyAssignment[] propertyAssignments)
		{
			return this.CreateElement(this.store.DomainDataDirectory.GetDomainClass(domainClassId), propertyAssignments);
		}

		public ModelElement CreateElement(DomainClassInfo domainClass, params PropertyAssignment[] propertyAssignments)
		{
			if (domainClass == null) throw new ArgumentNullException("domainClass");
			DomainModel model = this.store.GetDomainModel(domainClass.DomainModel.Id);
			return model.CreateElement(this.store.DefaultPartition, domainClass.ImplementationClass, propertyAssignments ?? new PropertyAssignment[0]);
		}

		public ElementLink CreateElementLink(DomainRelationshipInfo domainRelationship, params RoleAssignment[] roleAssignments)
		{
			if (domainRelationship == null) throw new ArgumentNullException("domainRelationship");
			DomainModel model = this.store.GetDomainModel(domainRelationship.DomainModel.Id);
			return model.CreateElementLink(this.store.DefaultPartition, domainRelationship.ImplementationClass, roleAssignments, null);
		}
	}

	/// <summary>The built-in model of every store: ModelElement and ElementLink.</summary>
	internal sealed class CoreDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e00");
		public CoreDomainModel(Store store) : base(store, DomainModelId) { }
		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[] { typeof(ModelElement), typeof(ElementLink) };
		}
	}
}
