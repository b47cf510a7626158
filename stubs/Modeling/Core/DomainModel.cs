// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// the base of generated domain models, which lists its types and creates its elements and links.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling
{
	public enum ClosureType { CopyClosure, DeleteClosure }

	/// <summary>
	/// A domain model: the store reads its types (domain classes, relationships and rules) from
	/// GetGeneratedDomainModelTypes, and their properties and roles from the attributes on them.
	/// </summary>
	public abstract class DomainModel
	{
		protected DomainModel(Store store, Guid id)
		{
			if (store == null) throw new ArgumentNullException("store");
			this.Store = store;
			this.Id = id;
		}

		public Store Store { get; private set; }
		public Guid Id { get; private set; }
		public DomainModelInfo DomainModelInfo { get; internal set; }

		protected virtual Type[] GetGeneratedDomainModelTypes() { return new Type[0]; }
		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties() { return new DomainMemberInfo[0]; }
		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles() { return new DomainRolePlayerInfo[0]; }

		internal Type[] GetDomainModelTypes() { return this.GetGeneratedDomainModelTypes() ?? new Type[0]; }
		internal DomainMemberInfo[] GetDomainProperties() { return this.GetGeneratedDomainProperties() ?? new DomainMemberInfo[0]; }

		/// <summary>Creates an element of the type through its (Partition, PropertyAssignment[]) constructor.</summary>
		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			if (elementType == null) throw new ArgumentNullException("elementType");
			try
			{
				return (ModelElement)Activator.CreateInstance(elementType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					new object[] { partition, propertyAssignments ?? new PropertyAssignment[0] }, null);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		/// <summary>Creates a link of the type through its (Partition, RoleAssignment[], PropertyAssignment[]) constructor.</summary>
		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (elementLinkType == null) throw new ArgumentNullException("elementLinkType");
			try
			{
				return (ElementLink)Activator.CreateInstance(elementLinkType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
					new object[] { partition, roleAssignments, propertyAssignments }, null);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		public virtual ResourceManager ResourceManager { get { return null; } }

		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return null;
		}
	}
}
