// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// the drop and paste of an element group prototype (a toolbox item's, or a copied group's) onto a target element.
// The target decides through its CanMerge and MergeRelate overrides; the group's elements are made anew in the target's partition.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Merges element group prototypes into the elements of a store.</summary>
	public class ElementOperations
	{
		public ElementOperations(Store store)
		{
			if (store == null) throw new ArgumentNullException("store");
			this.Store = store;
		}

		public Store Store { get; private set; }

		/// <summary>Whether the target accepts every root of the prototype.</summary>
		public bool CanMerge(ModelElement targetElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			if (elementGroupPrototype == null) throw new ArgumentNullException("elementGroupPrototype");
			if (elementGroupPrototype.RootProtoElements.Count == 0) return false;
			foreach (ProtoElement root in elementGroupPrototype.RootProtoElements)
				if (!targetElement.CallCanMerge(root, elementGroupPrototype)) return false;
			return true;
		}

		/// <summary>
		/// Creates the prototype's elements (with new ids) and links among them, then relates each new root to the target,
		/// all in one transaction. Returns the group of new elements, or null when the target refuses the prototype.
		/// </summary>
		public ElementGroup Merge(ModelElement targetElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (!this.CanMerge(targetElement, elementGroupPrototype)) return null;
			Partition partition = targetElement.Partition;
			ElementGroup group = new ElementGroup(partition);
			Dictionary<Guid, ModelElement> created = new Dictionary<Guid, ModelElement>();
			using (Transaction transaction = this.Store.TransactionManager.BeginTransaction("Merge"))
			{
				foreach (ProtoElement proto in elementGroupPrototype.ProtoElements)
				{
					if (proto.RolePlayerIds != null) continue;
					DomainClassInfo domainClass = this.Store.DomainDataDirectory.GetDomainClass(proto.DomainClassId);
					ModelElement element = this.Store.GetDomainModel(domainClass.DomainModel.Id).CreateElement(partition, domainClass.ImplementationClass, Values(proto));
					created.Add(proto.ElementId, element);
					group.Add(element);
				}
				foreach (ProtoElement proto in elementGroupPrototype.ProtoElements)
				{
					ModelElement source, target;
					if (proto.RolePlayerIds == null || !created.TryGetValue(proto.RolePlayerIds[0], out source) || !created.TryGetValue(proto.RolePlayerIds[1], out target)) continue;
					DomainRelationshipInfo relationship = (DomainRelationshipInfo)this.Store.DomainDataDirectory.GetDomainClass(proto.DomainClassId);
					RoleAssignment[] roles = new RoleAssignment[]
					{
						new RoleAssignment(relationship.DomainRoles[0].Id, source),
						new RoleAssignment(relationship.DomainRoles[1].Id, target),
					};
					group.Add(this.Store.GetDomainModel(relationship.DomainModel.Id).CreateElementLink(partition, relationship.ImplementationClass, roles, Values(proto)));
				}
				foreach (ProtoElement root in elementGroupPrototype.RootProtoElements)
				{
					ModelElement element;
					if (created.TryGetValue(root.ElementId, out element)) targetElement.CallMergeRelate(element, group);
				}
				transaction.Commit();
			}
			return group;
		}

		private static PropertyAssignment[] Values(ProtoElement proto)
		{
			List<PropertyAssignment> values = new List<PropertyAssignment>();
			foreach (KeyValuePair<Guid, object> value in proto.PropertyValues) values.Add(new PropertyAssignment(value.Key, value.Value));
			return values.ToArray();
		}
	}
}
