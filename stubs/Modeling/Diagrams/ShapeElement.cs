// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK. A shape is a store element with plain values (bounds, style set,
// fields, decorators); it nests child shapes and creates them for the children of its subject when
// the diagram is fixed up. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>The stage of a bounds fix-up.</summary>
	public enum BoundsFixupState
	{
		ViewFixup,
		Invalid
	}

	/// <summary>A shape: a presentation element with bounds, fields and decorators, nested in a parent shape.</summary>
	[DomainObjectId("35f2454e-abe6-4840-9560-b5bd758f793f")]
	public abstract class ShapeElement : PresentationElement
	{
		public static readonly new Guid DomainClassId = new Guid("35f2454e-abe6-4840-9560-b5bd758f793f");

		/// <summary>Space left between nested shapes and around them, in diagram units.</summary>
		private const double NestingMargin = 0.25;

		private StyleSet instanceStyleSet;
		private IList<ShapeField> instanceShapeFields;
		private IList<Decorator> instanceDecorators;
		private RectangleD bounds;

		protected ShapeElement(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			this.bounds = new RectangleD(PointD.Empty, this.DefaultSize);
			// Reading the lists builds the per-class fields and decorators on first use and raises
			// the shape class's DecoratorsInitialized event, which binds decorators to properties.
			IList<ShapeField> fields = this.ShapeFields;
			IList<Decorator> decorators = this.Decorators;
			this.InitializeInstanceResources();
			this.OnInitialize();
		}

		#region Lookups
		/// <summary>The decorator with the given name (its field's name), or null.</summary>
		public static Decorator FindDecorator(IList<Decorator> decorators, string decoratorName)
		{
			if (decorators == null) throw new ArgumentNullException("decorators");
			foreach (Decorator decorator in decorators)
			{
				if (decorator.Name == decoratorName) return decorator;
			}
			return null;
		}

		/// <summary>The shape field with the given name, or null.</summary>
		public static ShapeField FindShapeField(IList<ShapeField> shapeFields, string shapeFieldName)
		{
			if (shapeFields == null) throw new ArgumentNullException("shapeFields");
			foreach (ShapeField field in shapeFields)
			{
				if (field.Name == shapeFieldName) return field;
			}
			return null;
		}
		#endregion

		#region Nesting
		/// <summary>The shape this one is nested in, or null.</summary>
		public ShapeElement ParentShape
		{
			get { return DomainRoleInfo.GetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId) as ShapeElement; }
			set { DomainRoleInfo.SetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId, value); }
		}

		/// <summary>The live list of the shapes nested in this one.</summary>
		public LinkedElementCollection<ShapeElement> NestedChildShapes
		{
			get { return new LinkedElementCollection<ShapeElement>(this, ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId); }
		}

		/// <summary>The diagram this shape is on (a diagram's is itself), or null.</summary>
		public Diagram Diagram
		{
			get
			{
				ShapeElement shape = this;
				while (shape != null)
				{
					Diagram diagram = shape as Diagram;
					if (diagram != null) return diagram;
					shape = shape.ParentShape;
				}
				return null;
			}
		}
		#endregion

		#region Style, fields and decorators
		/// <summary>The style set shared by all shapes of the class.</summary>
		protected virtual StyleSet ClassStyleSet
		{
			get
			{
				if (this.instanceStyleSet == null) this.instanceStyleSet = this.CreateClassStyleSet();
				return this.instanceStyleSet;
			}
		}

		/// <summary>Builds a style set and lets InitializeResources fill it.</summary>
		protected StyleSet CreateClassStyleSet()
		{
			StyleSet styleSet = new StyleSet();
			this.InitializeResources(styleSet);
			return styleSet;
		}

		/// <summary>Fills a class style set; the base adds nothing, as nothing is drawn.</summary>
		protected virtual void InitializeResources(StyleSet classStyleSet)
		{
		}

		/// <summary>Sets per-instance resources once the shape is created.</summary>
		protected virtual void InitializeInstanceResources()
		{
			// A plain shape has no per-instance resources; connectors set their end decorators here.
		}

		/// <summary>The fields the shape shows.</summary>
		public virtual IList<ShapeField> ShapeFields
		{
			get
			{
				if (this.instanceShapeFields == null) this.instanceShapeFields = this.CreateShapeFields();
				return this.instanceShapeFields;
			}
		}

		/// <summary>The decorators that place the fields on the shape.</summary>
		public virtual IList<Decorator> Decorators
		{
			get
			{
				if (this.instanceDecorators == null) this.instanceDecorators = this.CreateDecorators();
				return this.instanceDecorators;
			}
		}

		/// <summary>Builds the list of fields through InitializeShapeFields.</summary>
		protected IList<ShapeField> CreateShapeFields()
		{
			List<ShapeField> fields = new List<ShapeField>();
			this.InitializeShapeFields(fields);
			return fields.AsReadOnly();
		}

		/// <summary>Builds the list of decorators through InitializeDecorators.</summary>
		protected IList<Decorator> CreateDecorators()
		{
			List<Decorator> decorators = new List<Decorator>();
			this.InitializeDecorators(this.ShapeFields, decorators);
			return decorators.AsReadOnly();
		}

		/// <summary>Adds the shape class's fields; the base shape has none.</summary>
		protected virtual void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			if (shapeFields == null) throw new ArgumentNullException("shapeFields");
		}

		/// <summary>Adds the shape class's decorators; the base shape has none.</summary>
		protected virtual void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			if (decorators == null) throw new ArgumentNullException("decorators");
		}
		#endregion

		#region Geometry and look
		/// <summary>Called once the shape is created and its properties are set.</summary>
		public virtual void OnInitialize()
		{
			// The base shape has nothing further to set up.
		}

		/// <summary>The size a new shape gets.</summary>
		public virtual SizeD DefaultSize
		{
			get { return new SizeD(1, 1); }
		}

		/// <summary>Bounds relative to the parent shape.</summary>
		public RectangleD Bounds
		{
			get { return this.bounds; }
			set { this.bounds = value; }
		}

		/// <summary>Bounds in diagram coordinates.</summary>
		public RectangleD AbsoluteBounds
		{
			get
			{
				PointD origin = this.ParentOrigin;
				return new RectangleD(origin.X + this.bounds.X, origin.Y + this.bounds.Y, this.bounds.Width, this.bounds.Height);
			}
			set
			{
				PointD origin = this.ParentOrigin;
				this.bounds = new RectangleD(value.X - origin.X, value.Y - origin.Y, value.Width, value.Height);
			}
		}

		private PointD ParentOrigin
		{
			get
			{
				ShapeElement parent = this.ParentShape;
				return parent == null ? PointD.Empty : parent.AbsoluteBounds.Location;
			}
		}

		/// <summary>Position relative to the parent shape.</summary>
		public PointD Location
		{
			get { return this.bounds.Location; }
			set { this.bounds = new RectangleD(value, this.bounds.Size); }
		}

		public SizeD Size
		{
			get { return this.bounds.Size; }
			set { this.bounds = new RectangleD(this.bounds.Location, value); }
		}

		public virtual bool HasBackgroundGradient
		{
			get { return false; }
		}

		public virtual LinearGradientMode BackgroundGradientMode
		{
			get { return LinearGradientMode.Vertical; }
		}

		public virtual ShapeGeometry ShapeGeometry
		{
			get { return ShapeGeometries.Rectangle; }
		}

		/// <summary>Asks for the shape to be shown again. Field values are read on demand, so a plain shape has nothing cached to refresh.</summary>
		public virtual void Invalidate()
		{
		}

		/// <summary>Called after the shape was placed; gives a shape without size its default size.</summary>
		public virtual void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			if (iteration == 0 && (this.bounds.Width <= 0 || this.bounds.Height <= 0))
			{
				this.Size = this.DefaultSize;
			}
		}
		#endregion

		#region Child shapes
		/// <summary>Whether a shape should be created in this one for the given element.</summary>
		protected virtual bool ShouldAddShapeForElement(ModelElement element)
		{
			return true;
		}

		/// <summary>Creates the shape for a child element; the diagram decides which shape fits.</summary>
		protected virtual ShapeElement CreateChildShape(ModelElement element)
		{
			Diagram diagram = this.Diagram;
			if (diagram == null || diagram == this) return null;
			return diagram.CreateChildShape(element);
		}

		/// <summary>Called when a child shape has been nested in this one: a node shape gets a free place inside it.</summary>
		protected virtual void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			if (child == null) throw new ArgumentNullException("child");
			if (child is NodeShape && !(child is Compartment))
			{
				this.PlaceNestedShape(child);
			}
		}

		/// <summary>Places a nested shape after its siblings, and widens this shape (and its parents) to hold it.</summary>
		internal void PlaceNestedShape(ShapeElement child)
		{
			double x = NestingMargin;
			double y = this is Diagram ? NestingMargin : NestingMargin + 0.25;
			foreach (ShapeElement sibling in this.NestedChildShapes)
			{
				if (sibling == child || !(sibling is NodeShape) || sibling is Compartment) continue;
				x = Math.Max(x, sibling.Bounds.Right + NestingMargin);
			}
			child.Location = new PointD(x, y);
			ShapeElement container = this;
			ShapeElement nested = child;
			while (container != null && !(container is Diagram))
			{
				double width = Math.Max(container.Size.Width, nested.Bounds.Right + NestingMargin);
				double height = Math.Max(container.Size.Height, nested.Bounds.Bottom + NestingMargin);
				container.Size = new SizeD(width, height);
				nested = container;
				container = container.ParentShape;
			}
		}

		/// <summary>
		/// Gives the element a shape in this one unless it has one on this diagram already: asks
		/// ShouldAddShapeForElement and CreateChildShape, nests a node shape here and a connector in
		/// the diagram, binds it to the element, lets its container configure it, and gives the
		/// element's embedded children their shapes in it.
		/// </summary>
		internal ShapeElement FixUpChildShape(ModelElement childElement)
		{
			Diagram diagram = this.Diagram;
			if (diagram == null || childElement == null || childElement.IsDeleted) return null;
			ShapeElement existing = diagram.FindShape(childElement);
			if (existing != null) return existing;
			if (!this.ShouldAddShapeForElement(childElement)) return null;
			ShapeElement shape = this.CreateChildShape(childElement);
			if (shape == null) return null;
			ShapeElement container = shape is BinaryLinkShape ? diagram : this;
			new ParentShapeContainsNestedChildShapes(container, shape);
			shape.Associate(childElement);
			container.OnChildConfiguring(shape, true);
			shape.OnBoundsFixup(BoundsFixupState.ViewFixup, 0, true);
			shape.OnBoundsFixup(BoundsFixupState.ViewFixup, 1, true);
			CompartmentShape compartmentShape = shape as CompartmentShape;
			if (compartmentShape != null) compartmentShape.RefreshCompartments();
			// The element's embedded children may have been added before it had a shape.
			foreach (DomainRoleInfo role in childElement.GetDomainClass().AllDomainRolesPlayed)
			{
				if (!role.IsEmbedding) continue;
				foreach (ModelElement embedded in role.GetLinkedElements(childElement))
				{
					shape.FixUpChildShape(embedded);
				}
			}
			return shape;
		}

		/// <summary>This shape and all shapes nested in it, depth first.</summary>
		internal IEnumerable<ShapeElement> SelfAndDescendants()
		{
			yield return this;
			foreach (ShapeElement child in new List<ShapeElement>(this.NestedChildShapes))
			{
				foreach (ShapeElement shape in child.SelfAndDescendants()) yield return shape;
			}
		}
		#endregion
	}
}
