// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK. The diagram is the root shape: it presents the model root, decides
// which shape fits each element (CreateChildShape), is fixed up by the designer's rules through
// FixUpDiagram, and can place shapes for a whole model at once (PlaceChildShapes) after a load.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>The root shape of a diagram.</summary>
	[DomainObjectId("55ed6f9e-e87c-40f0-a352-3491ae4ea5bc")]
	public abstract class Diagram : NodeShape, IDisposable
	{
		public static readonly new Guid DomainClassId = new Guid("55ed6f9e-e87c-40f0-a352-3491ae4ea5bc");

		private readonly List<DiagramView> views = new List<DiagramView>();

		protected Diagram(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		public override SizeD DefaultSize
		{
			get { return new SizeD(11, 8.5); }
		}

		/// <summary>Whether shapes are placed for the subject's children and links when the diagram is bound to its subject.</summary>
		public virtual bool ShouldAutoPlaceChildShapes
		{
			get { return false; }
		}

		/// <summary>The toolbox filters the diagram accepts.</summary>
		public virtual ICollection TargetToolboxItemFilterAttributes
		{
			get { return new object[0]; }
		}

		#region Fix-up
		/// <summary>
		/// Gives a new element its shape in every shape that presents its parent element (the
		/// diagram for the model root, a container shape for its children).
		/// </summary>
		public static void FixUpDiagram(ModelElement existingParent, ModelElement newChild)
		{
			if (existingParent == null) throw new ArgumentNullException("existingParent");
			if (newChild == null) throw new ArgumentNullException("newChild");
			foreach (PresentationElement pel in new List<PresentationElement>(PresentationViewsSubject.GetPresentation(existingParent)))
			{
				ShapeElement parentShape = pel as ShapeElement;
				if (parentShape != null && !parentShape.IsDeleted) parentShape.FixUpChildShape(newChild);
			}
		}

		/// <summary>Binds the diagram to its subject and, if it places shapes itself, places them.</summary>
		public override void Associate(ModelElement subject)
		{
			base.Associate(subject);
			if (this.ShouldAutoPlaceChildShapes) this.PlaceChildShapes();
		}

		/// <summary>
		/// Brings the diagram in step with its subject: drops shapes whose subject is gone, binds
		/// connectors read from a file to their links, creates shapes for embedded elements and
		/// connectors for links that have none, and fills the compartments. Running it again changes nothing.
		/// </summary>
		public void PlaceChildShapes()
		{
			ModelElement subject = this.ModelElement;
			if (subject == null) return;
			List<ModelElement> all = new List<ModelElement>(this.Store.ElementDirectory.AllElements);
			Dictionary<ModelElement, List<ModelElement>> children = new Dictionary<ModelElement, List<ModelElement>>();
			List<ElementLink> links = new List<ElementLink>();
			foreach (ModelElement element in all)
			{
				if (element.IsDeleted || element is PresentationElement) continue;
				ElementLink link = element as ElementLink;
				if (link != null)
				{
					if (!link.GetDomainClass().IsDerivedFrom(PresentationViewsSubject.DomainClassId)) links.Add(link);
					continue;
				}
				ModelElement parent = DomainClassInfo.FindEmbeddingElement(element);
				if (parent == null || parent == element) continue;
				List<ModelElement> list;
				if (!children.TryGetValue(parent, out list)) children[parent] = list = new List<ModelElement>();
				list.Add(element);
			}
			// A node shape read from a file whose subject could not be found shows nothing; the
			// element, if it exists, gets a new shape below.
			foreach (ShapeElement shape in new List<ShapeElement>(this.SelfAndDescendants()))
			{
				if (shape != this && shape is NodeShape && !(shape is Compartment) && !shape.IsDeleted && shape.ModelElement == null) shape.Delete();
			}
			this.PlaceEmbeddedShapes(this, subject, children);
			this.BindPendingConnectors(links);
			foreach (ElementLink link in links)
			{
				if (link.IsDeleted) continue;
				IList<ModelElement> ends = link.LinkedElements;
				if (ends.Count == 2 && this.FindShape(ends[0]) is NodeShape && this.FindShape(ends[1]) is NodeShape)
				{
					this.FixUpChildShape(link);
				}
			}
			foreach (ShapeElement shape in new List<ShapeElement>(this.SelfAndDescendants()))
			{
				CompartmentShape compartmentShape = shape as CompartmentShape;
				if (compartmentShape != null && !compartmentShape.IsDeleted) compartmentShape.RefreshCompartments();
			}
		}

		private void PlaceEmbeddedShapes(ShapeElement parentShape, ModelElement parentElement, Dictionary<ModelElement, List<ModelElement>> children)
		{
			List<ModelElement> list;
			if (!children.TryGetValue(parentElement, out list)) return;
			foreach (ModelElement child in list)
			{
				ShapeElement shape = parentShape.FixUpChildShape(child);
				if (shape != null) this.PlaceEmbeddedShapes(shape, child, children);
			}
		}

		/// <summary>Binds each connector read from a file to the link of its recorded relationship between its end shapes' elements.</summary>
		private void BindPendingConnectors(List<ElementLink> links)
		{
			foreach (ShapeElement shape in new List<ShapeElement>(this.NestedChildShapes))
			{
				BinaryLinkShape connector = shape as BinaryLinkShape;
				if (connector == null || connector.ModelElement != null) continue;
				if (connector.PendingEnds != null)
				{
					connector.Connect(this.FindShapeById(connector.PendingEnds[0]), this.FindShapeById(connector.PendingEnds[1]));
					connector.PendingEnds = null;
				}
				ElementLink match = null;
				if (connector.FromShape != null && connector.ToShape != null)
				{
					foreach (ElementLink link in links)
					{
						if (link.IsDeleted || link.GetDomainClass().Name != connector.PendingRelationshipName || this.FindShape(link) != null) continue;
						IList<ModelElement> ends = link.LinkedElements;
						if (ends.Count == 2 && ends[0] == connector.FromShape.ModelElement && ends[1] == connector.ToShape.ModelElement)
						{
							match = link;
							break;
						}
					}
				}
				if (match == null)
				{
					connector.Delete();
				}
				else
				{
					connector.Associate(match);
					connector.PendingRelationshipName = null;
				}
			}
		}

		private NodeShape FindShapeById(Guid id)
		{
			foreach (ShapeElement shape in this.SelfAndDescendants())
			{
				if (shape.Id == id) return shape as NodeShape;
			}
			return null;
		}

		/// <summary>The element's shape on this diagram, or null.</summary>
		internal ShapeElement FindShape(ModelElement element)
		{
			foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(element))
			{
				ShapeElement shape = pel as ShapeElement;
				if (shape != null && !shape.IsDeleted && shape.Diagram == this) return shape;
			}
			return null;
		}
		#endregion

		#region Views and mouse
		/// <summary>The view that shows the diagram and was attached last, or null.</summary>
		public DiagramView ActiveDiagramView
		{
			get { return this.views.Count == 0 ? null : this.views[this.views.Count - 1]; }
		}

		internal void AddView(DiagramView view)
		{
			if (!this.views.Contains(view)) this.views.Add(view);
		}

		internal void RemoveView(DiagramView view)
		{
			this.views.Remove(view);
		}

		/// <summary>Called when the mouse enters a view of this diagram; the base diagram chooses no mouse action.</summary>
		public virtual void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null) throw new ArgumentNullException("pointArgs");
		}

		/// <summary>Finds the innermost node shape under the point (the diagram itself when no shape is).</summary>
		public bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo)
		{
			if (hitTestInfo == null) throw new ArgumentNullException("hitTestInfo");
			ShapeElement hit = HitTest(this, point) ?? this;
			hitTestInfo.HitDiagramItem = new DiagramItem(hit);
			return hit != this;
		}

		private static ShapeElement HitTest(ShapeElement shape, PointD point)
		{
			foreach (ShapeElement child in shape.NestedChildShapes)
			{
				if (!(child is NodeShape) || !child.AbsoluteBounds.Contains(point)) continue;
				return HitTest(child, point) ?? child;
			}
			return null;
		}
		#endregion

		#region Disposal
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>Detaches the diagram from its views.</summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (DiagramView view in this.views.ToArray()) view.Diagram = null;
			}
		}
		#endregion
	}
}
