// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK. A presentation element is a store element that shows another element
// (its subject) through the PresentationViewsSubject link; shapes nest in one another through
// ParentShapeContainsNestedChildShapes. Both are ordinary links of the store, so deleting a subject
// deletes its shapes, and deleting a shape deletes the shapes nested in it.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A store element that presents another element.</summary>
	[DomainObjectId("7fb71b10-5233-48b1-998e-8bff06b3822c")]
	public abstract class PresentationElement : ModelElement
	{
		public static readonly new Guid DomainClassId = new Guid("7fb71b10-5233-48b1-998e-8bff06b3822c");

		protected PresentationElement(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The element this one presents, or null.</summary>
		public ModelElement ModelElement
		{
			get { return PresentationViewsSubject.GetSubject(this); }
		}

		/// <summary>Makes this element present the given one (replacing any earlier subject).</summary>
		public virtual void Associate(ModelElement subject)
		{
			if (subject == null) throw new ArgumentNullException("subject");
			if (PresentationViewsSubject.GetSubject(this) == subject) return;
			foreach (PresentationViewsSubject old in DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(this, PresentationViewsSubject.PresentationDomainRoleId))
			{
				old.Delete();
			}
			new PresentationViewsSubject(subject, this);
		}
	}

	/// <summary>Links a subject element to the presentation elements that show it.</summary>
	[DomainObjectId("1bc1fd74-2b46-4c37-8c3a-764332f30669")]
	[DomainRelationship]
	public sealed class PresentationViewsSubject : ElementLink
	{
		public static readonly new Guid DomainClassId = new Guid("1bc1fd74-2b46-4c37-8c3a-764332f30669");
		public static readonly Guid SubjectDomainRoleId = new Guid("34ffef57-ddf3-4b95-b0c1-04a57d92aafc");
		public static readonly Guid PresentationDomainRoleId = new Guid("ff25ffb8-f86b-4ada-a9af-164d40bee71e");

		public PresentationViewsSubject(ModelElement subject, PresentationElement presentation)
			: this(subject != null ? subject.Partition : (presentation != null ? presentation.Partition : null),
				new RoleAssignment[] { new RoleAssignment(SubjectDomainRoleId, subject), new RoleAssignment(PresentationDomainRoleId, presentation) },
				null)
		{
		}

		public PresentationViewsSubject(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		public PresentationViewsSubject(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>The presented element.</summary>
		[DomainObjectId("34ffef57-ddf3-4b95-b0c1-04a57d92aafc")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Presentation", Multiplicity = Multiplicity.ZeroMany)]
		public ModelElement Subject
		{
			get { return DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, SubjectDomainRoleId, value); }
		}

		/// <summary>The presentation element; it is deleted with its subject.</summary>
		[DomainObjectId("ff25ffb8-f86b-4ada-a9af-164d40bee71e")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Subject", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		public PresentationElement Presentation
		{
			get { return (PresentationElement)DomainRoleInfo.GetRolePlayer(this, PresentationDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, PresentationDomainRoleId, value); }
		}

		/// <summary>The live list of the element's presentation elements.</summary>
		public static LinkedElementCollection<PresentationElement> GetPresentation(ModelElement element)
		{
			return new LinkedElementCollection<PresentationElement>(element, SubjectDomainRoleId);
		}

		/// <summary>The links from the element to its presentation elements.</summary>
		public static ReadOnlyCollection<PresentationViewsSubject> GetLinksToPresentation(ModelElement subjectInstance)
		{
			return DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(subjectInstance, SubjectDomainRoleId);
		}

		/// <summary>The element a presentation element shows, or null.</summary>
		public static ModelElement GetSubject(PresentationElement element)
		{
			return DomainRoleInfo.GetLinkedElement(element, PresentationDomainRoleId);
		}
	}

	/// <summary>Embeds shapes in their parent shape (and connectors and top shapes in the diagram).</summary>
	[DomainObjectId("3ec9bd40-eab3-4586-ba92-07ddf4bfd2ab")]
	[DomainRelationship(IsEmbedding = true)]
	public sealed class ParentShapeContainsNestedChildShapes : ElementLink
	{
		public static readonly new Guid DomainClassId = new Guid("3ec9bd40-eab3-4586-ba92-07ddf4bfd2ab");
		public static readonly Guid ParentShapeDomainRoleId = new Guid("1245ebe3-b58c-4026-b7ea-b98afb43db8b");
		public static readonly Guid NestedChildShapesDomainRoleId = new Guid("bda3c038-3ac0-4753-ab1e-c029e05aa91a");

		public ParentShapeContainsNestedChildShapes(ShapeElement parentShape, ShapeElement nestedChildShape)
			: this(parentShape != null ? parentShape.Partition : null,
				new RoleAssignment[] { new RoleAssignment(ParentShapeDomainRoleId, parentShape), new RoleAssignment(NestedChildShapesDomainRoleId, nestedChildShape) },
				null)
		{
		}

		public ParentShapeContainsNestedChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainObjectId("1245ebe3-b58c-4026-b7ea-b98afb43db8b")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "NestedChildShapes", Multiplicity = Multiplicity.ZeroMany)]
		public ShapeElement ParentShape
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, ParentShapeDomainRoleId, value); }
		}

		[DomainObjectId("bda3c038-3ac0-4753-ab1e-c029e05aa91a")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		public ShapeElement NestedChildShapes
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, NestedChildShapesDomainRoleId); }
			set { DomainRoleInfo.SetRolePlayer(this, NestedChildShapesDomainRoleId, value); }
		}
	}
}
