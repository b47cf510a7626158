/*
 * Defines how the stateful namespace shape looks, and defines the owning link between classes and
 * their attributes. The shape keeps its style set, field list and decorator list in static fields,
 * so all instances share one copy, each built the first time its property is read. Building fields
 * and decorators runs the InitializeShapeFields and InitializeDecorators overrides. The thistle
 * colours, the gradient and the 3 by 2 default size come from overrides that the diagram reads.
 * The link class holds a Class and an Attribute as its two role players, found through its role id
 * constants, and its static helpers walk those links from either end. Removing a link also deletes
 * its attribute.
 */
namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// Stateful namespace shape.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.StatefulNamespaceShape.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("8781f1b9-86e0-491e-9769-32a91cc93079")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.StatefulNamespaceShape.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public partial class StatefulNamespaceShape : global::SOLMEREN.Tools.Dsl.NamespaceShape
	{
		#region Shape styles
		
		/// <summary>
		/// Per-class style set for this shape.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Per-class ShapeFields for this shape.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;

		/// <summary>
		/// Per-class decorators for this shape.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;

		/// <summary>
		/// Per-class style set for this shape.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			// Built once for the whole class, not per instance; CreateClassStyleSet fills the new
			// set through the InitializeResources override below, so a colour change there affects
			// every shape of this type.
			get
			{
				// Null means no instance has read the style set yet.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}

		/// <summary>
		/// Per-class ShapeFields for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// base.CreateShapeFields builds the list by calling the InitializeShapeFields
				// override, which appends the icon and stereotype fields after the inherited ones.
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}

		/// <summary>
		/// Event fired when decorator initialization is complete for this shape type.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;

		/// <summary>
		/// Per-class decorators for this shape.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			// The list is shared by all instances and is filled on the first read from any of
			// them.
			get
			{
				if (decorators == null)
				{
					// CreateDecorators runs the InitializeDecorators override, which looks up the
					// icon and stereotype fields by name, so it depends on the field list built
					// above.
					decorators = base.CreateDecorators();
					// The event fires only on the read that creates the list, so a handler added
					// after the first read of Decorators never sees it.
					if (DecoratorsInitialized != null)
					{
						// The sender is whichever instance happened to trigger creation, although
						// the decorators belong to the whole class.
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Finds a decorator associated with StatefulNamespaceShape.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindStatefulNamespaceShapeDecorator(string decoratorName)
		{
			// Returns null until some instance has read Decorators, because only that getter fills
			// the static list; this method never creates the list itself.
			if (decorators == null) return null;
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}

		/// <summary>
		/// Shape instance initial size.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				// Each new shape starts 3 units wide and 2 high, in diagram units.
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(3, 2);
			}
		}

		/// <summary>
		/// Initialize the per-class style set for this shape.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base call sets the inherited styles first, so the overrides below replace only
			// the outline pen and the background brush.
			base.InitializeResources(classStyleSet);

			// Outline pen settings for this shape.
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings outlinePen = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			outlinePen.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Thistle);
			// OverridePen replaces the pen in the class-wide style set, so every instance draws
			// its border in thistle.
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, outlinePen);

			// Fill brush settings for this shape.
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings backgroundBrush = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			backgroundBrush.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Thistle);
			// The background uses the same thistle as the outline pen.
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, backgroundBrush);
		}

		/// <summary>
		/// Indicates whether the shape background uses a gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				// Always true for this shape, so its background is painted as a gradient rather
				// than a flat fill.
				return true;
			}
		}
		
		#endregion

		#region Constructor, domain class Id
		
		/// <summary>
		/// StatefulNamespaceShape domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x8781f1b9U, 0x86e0, 0x491e, 0x97, 0x69, 0x32, 0xa9, 0x1c, 0xc9, 0x30, 0x79);

		/// <summary>
		/// Initializes a new instance of StatefulNamespaceShape.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set on creation.</param>
		public StatefulNamespaceShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of StatefulNamespaceShape.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set on creation.</param>
		public StatefulNamespaceShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion
	}

	/// <summary>
	/// Embedding relationship between Class and Attribute.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassHasAttributes.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("b24ba049-e6d2-499b-b26d-7e586d41ac28")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassHasAttributes.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	public partial class ClassHasAttributes : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// ClassHasAttributes domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xb24ba049U, 0xe6d2, 0x499b, 0xb2, 0x6d, 0x7e, 0x58, 0x6d, 0x41, 0xac, 0x28);
		#region Domain roles
		
		/// <summary>
		/// Class domain role id.
		/// </summary>
		public static readonly global::System.Guid ClassDomainRoleId = new global::System.Guid(0x7069567bU, 0xf6f4, 0x44eb, 0x81, 0x47, 0x22, 0x5a, 0xd3, 0x8f, 0xa5, 0x5f);
		/// <summary>
		/// Attribute domain role id.
		/// </summary>
		public static readonly global::System.Guid AttributeDomainRoleId = new global::System.Guid(0x23da605eU, 0xdd77, 0x4dff, 0xba, 0x81, 0x97, 0xe6, 0x28, 0x95, 0xee, 0x3e);
		#endregion
		
		/// <summary>
		/// Initializes a new instance of ClassHasAttributes.
		/// </summary>
		/// <param name="source">The source end of ElementLink.</param>
		/// <param name="target">The target end of ElementLink.</param>
		public ClassHasAttributes(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Attribute target)
			: base((source == null ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]{
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId, source),
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId, target)}, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of ClassHasAttributes.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain roles to be played by the newly created element in ElementLink.</param>
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store == null ? null : store.DefaultPartition), roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of ClassHasAttributes.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain roles to be played by the newly created element in ElementLink.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set on creation.</param>
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of ClassHasAttributes.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain roles to be played by the newly created element in ElementLink.</param>
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of ClassHasAttributes.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain roles to be played by the newly created element in ElementLink.</param>
		/// <param name="propertyAssignments">List of domain properties and their values to be set on creation.</param>
		public ClassHasAttributes(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		/// <summary>
		/// DomainRole Class
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassHasAttributes/Class.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7069567b-f6f4-44eb-8147-225ad38fa55f")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassHasAttributes/Class.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Attributes", PropertyDisplayNameKey = @"SOLMEREN.Tools.Dsl.ClassHasAttributes/Class.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::SOLMEREN.Tools.Dsl.Class Class
		{
			// This is the source end. Its PropertyName gives the class side an Attributes
			// property, and ZeroMany lets one class own any number of attributes, including none.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element this link holds in the Class role; the explicit cast throws if
				// that player is not a Class.
				return (global::SOLMEREN.Tools.Dsl.Class)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting points this link at a different class, which for an embedding changes
				// the attribute's owner.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets Class.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.Class GetClass(global::SOLMEREN.Tools.Dsl.Attribute element)
		{
			// Works from the attribute's end: it finds the element across the attribute's link of
			// this type, and the as cast yields null when no Class is found there.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId) as global::SOLMEREN.Tools.Dsl.Class;
		}

		/// <summary>
		/// Sets Class.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetClass(global::SOLMEREN.Tools.Dsl.Attribute element, global::SOLMEREN.Tools.Dsl.Class newClass)
		{
			// Sets the attribute's owner through the link where the attribute plays the Attribute
			// role; it is the counterpart of GetClass.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId, newClass);
		}

		/// <summary>
		/// DomainRole Attribute
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("23da605e-dd77-4dff-ba81-97e62895ee3e")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassHasAttributes/Attribute.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassHasAttributes/Attribute.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Class", PropertyDisplayNameKey = @"SOLMEREN.Tools.Dsl.ClassHasAttributes/Attribute.PropertyDisplayName", PropagatesDelete = true, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::SOLMEREN.Tools.Dsl.Attribute Attribute
		{
			// This is the target end. Multiplicity One means each attribute has exactly one owning
			// class. PropagatesDelete means removing the link deletes the attribute, so attributes
			// go when their link to the class goes.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element held in the Attribute role; the explicit cast throws if that
				// player is not an Attribute.
				return (global::SOLMEREN.Tools.Dsl.Attribute)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the attribute at the target end of this link.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets LinkedElementCollection of Attribute instances for Class instance.
		/// </summary>
		/// <param name="element">Class instance.</param>
		/// <returns>LinkedElementCollection of Attribute instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Attribute> GetAttributes(global::SOLMEREN.Tools.Dsl.Class element)
		{
			// Builds a LinkedElementCollection over the links where the class plays the Class
			// role, so it lists the class's attributes as they currently stand in the store.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Attribute>(element, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId);
		}

		/// <summary>
		/// Gets a ReadOnlyCollection of links to Attributes instances.
		/// </summary>
		/// <param name="classInstance">Class instance.</param>
		/// <returns>List of ClassHasAttributes domain link instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasAttributes> GetLinksToAttributes(global::SOLMEREN.Tools.Dsl.Class classInstance)
		{
			// Returns the link objects themselves rather than the attributes, for callers that
			// need to work on the links.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ClassHasAttributes>(classInstance, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId);
		}

		/// <summary>
		/// Gets a ClassHasAttributes link to Class instance.
		/// </summary>
		/// <param name="attributeInstance">Attribute instance.</param>
		/// <returns>ClassHasAttributes domain link instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ClassHasAttributes GetLinkToClass(global::SOLMEREN.Tools.Dsl.Attribute attributeInstance)
		{
			// Looks up links from the attribute's side, using the Attribute role id rather than
			// the Class role id.
			global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.ClassHasAttributes> elementLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ClassHasAttributes>(attributeInstance, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId);
			// Multiplicity One on the Attribute role allows at most one link per attribute;
			// Debug.Assert checks this only in debug builds, so elsewhere extra links go
			// unreported and the first is returned.
			global::System.Diagnostics.Debug.Assert(elementLinks.Count <= 1, "Multiplicity of Attribute not obeyed.");
			// An attribute that has no link of this type gets null rather than an exception.
			if (elementLinks.Count == 0)
			{
				return null;
			}
			else
			{
				// When the multiplicity rule holds, this is the only link.
				return elementLinks[0];
			}
		}

		/// <summary>
		/// Gets a ReadOnlyCollection of ClassHasAttributes link instances between given Class and Attribute instances.
		/// </summary>
		/// <param name="source">Class instance to act as source in the ElementLinks.</param>
		/// <param name="target">Attribute instance to act as target in the ElementLinks.</param>
		/// <returns>List of ClassHasAttributes domain link instances.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasAttributes> GetLinks(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Attribute target)
		{
			// Collects every link from source to target instead of stopping at the first, so
			// duplicate links between the same pair all appear.
			global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasAttributes> instances = new global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasAttributes>();
			// Scans only the source's links, so the work grows with the number of attributes the
			// class owns, not with the size of the store.
			global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.ClassHasAttributes> allLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ClassHasAttributes>(source, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId);
			foreach (global::SOLMEREN.Tools.Dsl.ClassHasAttributes link in allLinks)
			{
				// target.Equals is called here, so target must not be null whenever source has at
				// least one link; if source has no links, the method returns an empty list for any
				// target.
				if (target.Equals(link.Attribute))
				{
					instances.Add(link);
				}
			}
			// AsReadOnly wraps the list, so callers cannot add or remove links through the
			// returned collection.
			return instances.AsReadOnly();
		}

		/// <summary>
		/// Gets a ClassHasAttributes link between given Class and Attribute instances.
		/// </summary>
		/// <param name="source">Class instance to act as source in the ElementLink.</param>
		/// <param name="target">Attribute instance to act as target in the ElementLink.</param>
		/// <returns>ClassHasAttributes domain link instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ClassHasAttributes GetLink(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Attribute target)
		{
			// Same scan as GetLinks, but the first matching link ends the search.
			global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.ClassHasAttributes> allLinks = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ClassHasAttributes>(source, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId);
			foreach (global::SOLMEREN.Tools.Dsl.ClassHasAttributes link in allLinks)
			{
				// The same rule applies to a null target as in GetLinks: it throws once source has
				// any link.
				if (target.Equals(link.Attribute))
				{
					return link;
				}
			}
			// No link joins the pair; for example, an attribute owned by another class gives null
			// here.
			return null;
		}
		
	}
}
