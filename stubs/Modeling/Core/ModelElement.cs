// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// elements and links of a store, property and role assignments, and the value handlers that notify the store of changes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>An element of a store. It joins its partition while it is constructed.</summary>
	[DomainObjectId("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e01")]
	public abstract class ModelElement
	{
		public static readonly Guid DomainClassId = new Guid("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e01");

		internal readonly List<ElementLink> linksPlayed = new List<ElementLink>();
		private Guid id;
		private Partition partition;

		protected ModelElement(Partition partition, params PropertyAssignment[] propertyAssignments)
		{
			this.Initialize(partition, null, propertyAssignments);
		}

		internal ModelElement(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			this.Initialize(partition, roleAssignments ?? new RoleAssignment[0], propertyAssignments);
		}

		private void Initialize(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			this.id = Guid.Empty;
			if (propertyAssignments != null)
				foreach (PropertyAssignment assignment in propertyAssignments)
					if (assignment != null && assignment.PropertyId == ElementFactory.IdPropertyAssignment) this.id = (Guid)assignment.Value;
			if (this.id == Guid.Empty) this.id = Guid.NewGuid();
			this.partition = partition;
			partition.Store.AddElement(this, roleAssignments, propertyAssignments);
		}

		public Guid Id { get { return this.id; } }
		public Partition Partition { get { return this.partition; } }
		public Store Store { get { return this.partition.Store; } }
		public bool IsDeleted { get; internal set; }
		public bool IsDeleting { get; internal set; }
		public bool IsActive { get { return !this.IsDeleted && !this.IsDeleting; } }

		/// <summary>The metadata of the element's class (or of its nearest registered base class).</summary>
		public DomainClassInfo GetDomainClass()
		{
			return this.Store.DomainDataDirectory.GetDomainClass(this.GetType());
		}

		/// <summary>Deletes the element, its links, and what those links propagate the delete to.</summary>
		public void Delete()
		{
			this.Store.DeleteElement(this, null);
		}

		/// <summary>Deletes the element without propagating the delete through the given roles.</summary>
		public void Delete(params Guid[] domainRolesToNotPropagate)
		{
			this.Store.DeleteElement(this, domainRolesToNotPropagate);
		}

		/// <summary>Called before the element's links are deleted.</summary>
		protected virtual void OnDeleting() { }
		internal void CallOnDeleting() { this.OnDeleting(); }

		/// <summary>Called once the element has left the store.</summary>
		protected virtual void OnDeleted() { }
		internal void CallOnDeleted() { this.OnDeleted(); }

		/// <summary>Whether a dropped or pasted group rooted at rootElement can be merged into this element.</summary>
		protected virtual bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			return false;
		}

		/// <summary>Links a merged element to this element.</summary>
		protected virtual void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
		}

		/// <summary>Unlinks a merged element from this element.</summary>
		protected virtual void MergeDisconnect(ModelElement sourceElement)
		{
		}

		internal bool CallCanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype) { return this.CanMerge(rootElement, elementGroupPrototype); }
		internal void CallMergeRelate(ModelElement sourceElement, ElementGroup elementGroup) { this.MergeRelate(sourceElement, elementGroup); }

		public override string ToString()
		{
			return this.GetType().Name + " " + this.id.ToString("D");
		}
	}

	/// <summary>A link of a domain relationship: an element with a source and a target role player.</summary>
	[DomainObjectId("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e02")]
	public abstract class ElementLink : ModelElement
	{
		public static readonly new Guid DomainClassId = new Guid("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e02");

		internal readonly ModelElement[] roles = new ModelElement[2];
		internal DomainRelationshipInfo relationship;

		protected ElementLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>Source player then target player.</summary>
		public ReadOnlyCollection<ModelElement> LinkedElements
		{
			get
			{
				List<ModelElement> players = new List<ModelElement>(2);
				foreach (ModelElement player in this.roles) if (player != null) players.Add(player);
				return players.AsReadOnly();
			}
		}

		public DomainRelationshipInfo GetDomainRelationship()
		{
			return (DomainRelationshipInfo)this.GetDomainClass();
		}

		internal bool PlaysRole(DomainRoleInfo role, ModelElement player)
		{
			if (this.relationship == null || this.roles[role.Index] != player) return false;
			return this.relationship.IsDerivedFrom(role.DomainRelationship.Id);
		}
	}

	/// <summary>A property value to set while an element is created.</summary>
	public sealed class PropertyAssignment
	{
		public PropertyAssignment(Guid propertyId, object value)
		{
			this.PropertyId = propertyId;
			this.Value = value;
		}
		public Guid PropertyId { get; private set; }
		public object Value { get; private set; }
	}

	/// <summary>A role player to set while a link is created; a placeholder leaves the role for a moniker.</summary>
	public sealed class RoleAssignment
	{
		public RoleAssignment(Guid domainRoleId, ModelElement rolePlayer)
		{
			this.DomainRoleId = domainRoleId;
			this.RolePlayer = rolePlayer;
		}

		public RoleAssignment(Guid domainRoleId, Moniker rolePlayerMoniker)
		{
			this.DomainRoleId = domainRoleId;
			this.RolePlayerMoniker = rolePlayerMoniker;
		}

		private RoleAssignment(Guid domainRoleId)
		{
			this.DomainRoleId = domainRoleId;
		}

		public static RoleAssignment CreatePlaceholderRoleAssignment(Guid domainRoleId)
		{
			return new RoleAssignment(domainRoleId);
		}

		public Guid DomainRoleId { get; private set; }
		public ModelElement RolePlayer { get; private set; }
		public Moniker RolePlayerMoniker { get; private set; }
	}

	/// <summary>Untyped access to a domain property's value.</summary>
	public abstract class DomainPropertyValueHandler
	{
		public abstract Guid DomainPropertyId { get; }
		public abstract object GetValueAsObject(ModelElement element);
		public abstract void SetValueAsObject(ModelElement element, object value);
	}

	/// <summary>Reads and writes one domain property; the generated subclasses call ValueChanging/ValueChanged around a write.</summary>
	public abstract class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler where TElement : ModelElement
	{
		public abstract TValue GetValue(TElement element);
		public abstract void SetValue(TElement element, TValue newValue);

		public override object GetValueAsObject(ModelElement element)
		{
			return this.GetValue((TElement)element);
		}

		public override void SetValueAsObject(ModelElement element, object value)
		{
			this.SetValue((TElement)element, value == null ? default(TValue) : (TValue)value);
		}

		protected virtual void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
		}

		/// <summary>Tells the store: it records the undo step, and queues the change rules and the change event.</summary>
		protected virtual void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			if (element == null) throw new ArgumentNullException("element");
			element.Store.PropertyChanged(element, this, this.DomainPropertyId, oldValue, newValue);
		}
	}
}
