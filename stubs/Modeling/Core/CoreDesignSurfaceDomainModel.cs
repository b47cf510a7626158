// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// the domain model of the diagram classes, which it finds by reflection, and its copy and delete closures.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>
	/// Lists every public class of the stand-in's Diagrams namespace that derives from ModelElement and carries its own
	/// DomainObjectId (shapes, connectors, diagrams, PresentationViewsSubject), and the rules of that namespace.
	/// </summary>
	[DomainObjectId("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e20")]
	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("1ba4bd8e-4c1e-4bc0-a1c3-4a4f5a0d9e20");

		public CoreDesignSurfaceDomainModel(Store store) : base(store, DomainModelId) { }

		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return typeof(CoreDesignSurfaceDomainModel).Assembly.GetTypes()
				.Where(t => t.Namespace == typeof(CoreDesignSurfaceDomainModel).Namespace && !t.IsGenericTypeDefinition
					&& (typeof(Rule).IsAssignableFrom(t)
						|| (typeof(ModelElement).IsAssignableFrom(t) && t.IsDefined(typeof(DomainObjectIdAttribute), false))))
				.ToArray();
		}

		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			switch (type)
			{
				case ClosureType.CopyClosure: return new CoreDesignSurfaceCopyClosure();
				case ClosureType.DeleteClosure: return new CoreDesignSurfaceDeleteClosure();
				default: return base.GetClosureFilter(type, rootElements);
			}
		}

		internal static bool IsPresentationRole(DomainRoleInfo role)
		{
			return role != null && !role.IsSource && role.DomainRelationship.Name == "PresentationViewsSubject";
		}
	}

	/// <summary>Copy closure of the diagram classes: it adds nothing of its own.</summary>
	public class CoreDesignSurfaceCopyClosure : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return VisitorFilterResult.DoNotCare;
		}
	}

	/// <summary>Delete closure of the diagram classes: deleting a subject takes its presentation elements along.</summary>
	public class CoreDesignSurfaceDeleteClosure : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return CoreDesignSurfaceDomainModel.IsPresentationRole(sourceRoleInfo.OppositeDomainRole) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return CoreDesignSurfaceDomainModel.IsPresentationRole(targetDomainRole) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}
}
