/*
 * Defines the compartment shape that shows a class: a name label in its header and two list
 * compartments, one for the attributes and one for the operations. The shape keeps its style set,
 * fields, decorators, compartment descriptions and per-type compartment mappings in static fields,
 * built once on first use for every instance. The mappings are registered for Class, so the
 * nearest-base lookup also serves StatefulClass, whose shape derives from this one. ClassShape adds
 * only the constructors; its domain class id is the one of ClassShapeBase.
 */
namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Shape that displays a Class, with its attributes and operations in compartments.
	/// </summary>
	[CLSCompliant(true)]
	public class ClassShape : ClassShapeBase
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ClassShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}

	/// <summary>
	/// Generated base of ClassShape.
	/// </summary>
	[DomainObjectId("5202b113-6c39-436c-8ffc-7d59e31d3c89")]
	[DisplayNameResource("SOLMEREN.Tools.Dsl.ClassShape.DisplayName", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DescriptionResource("SOLMEREN.Tools.Dsl.ClassShape.Description", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract class ClassShapeBase : CompartmentShape
	{
		#region Constructor, domain class Id
		/// <summary>
		/// ClassShapeBase domain class Id (also the id of ClassShape).
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x5202b113, 0x6c39, 0x436c, 0x8f, 0xfc, 0x7d, 0x59, 0xe3, 0x1d, 0x3c, 0x89);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected ClassShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Fields
		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;
		private static CompartmentDescription[] compartmentDescriptions;
		private static Dictionary<Type, CompartmentMapping[]> compartmentMappings;
		#endregion

		#region Events
		/// <summary>
		/// Event fired when decorator initialization is complete for this shape type.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;
		#endregion

		#region Shape styles
		/// <summary>
		/// Per-class style set for this shape.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}

		/// <summary>
		/// Per-class ShapeFields for this shape.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}

		/// <summary>
		/// Per-class decorators for this shape.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = this.CreateDecorators();
					if (ClassShapeBase.DecoratorsInitialized != null)
					{
						ClassShapeBase.DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Shape instance initial size.
		/// </summary>
		public override SizeD DefaultSize
		{
			get
			{
				return new SizeD(1.5D, 1.2D);
			}
		}

		/// <summary>
		/// Initialize the per-class style set for this shape.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings outlinePen = new PenSettings();
			outlinePen.Color = Color.FromKnownColor(KnownColor.SteelBlue);
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePen);
			BrushSettings backgroundBrush = new BrushSettings();
			backgroundBrush.Color = Color.FromKnownColor(KnownColor.AliceBlue);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, backgroundBrush);
		}

		/// <summary>
		/// Indicates whether the shape background uses a gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The direction of the background gradient.
		/// </summary>
		public override LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return LinearGradientMode.Horizontal;
			}
		}

		/// <summary>
		/// ClassShape shape geometry.
		/// </summary>
		public override ShapeGeometry ShapeGeometry
		{
			get
			{
				return ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion

		#region Shape fields and decorators
		/// <summary>
		/// Adds the "Name" text field shown in the header.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			TextField nameField = new TextField("Name");
			nameField.DefaultText = string.Empty;
			nameField.DefaultFocusable = true;
			nameField.DefaultAutoSize = true;
			nameField.AnchoringBehavior.MinimumHeightInLines = 1;
			nameField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			nameField.DefaultAccessibleState = AccessibleStates.Invisible;
			shapeFields.Add(nameField);
		}

		/// <summary>
		/// Places the "Name" field at the top centre of the header.
		/// </summary>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			ShapeField nameField = ShapeElement.FindShapeField(shapeFields, "Name");
			Decorator nameDecorator = new ShapeDecorator(nameField, ShapeDecoratorPosition.InnerTopCenter, PointD.Empty);
			decorators.Add(nameDecorator);
		}
		#endregion

		#region Compartments
		/// <summary>
		/// Shows the header even when only one compartment is shown.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The "AttributesCompartment" and "OperationsCompartment" descriptions.
		/// </summary>
		public override CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseDescriptionsLength = (baseDescriptions == null) ? 0 : baseDescriptions.Length;
				compartmentDescriptions = new CompartmentDescription[baseDescriptionsLength + 2];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				compartmentDescriptions[baseDescriptionsLength] = new ElementListCompartmentDescription("AttributesCompartment", "Attributes",
					Color.FromKnownColor(KnownColor.LightSteelBlue), Color.FromKnownColor(KnownColor.White));
				compartmentDescriptions[baseDescriptionsLength + 1] = new ElementListCompartmentDescription("OperationsCompartment", "Operations",
					Color.FromKnownColor(KnownColor.LightSteelBlue), Color.FromKnownColor(KnownColor.White));
			}
			return compartmentDescriptions;
		}

		/// <summary>
		/// Compartment mappings for the given subject type; registered for Class, so derived classes
		/// such as StatefulClass get the mappings of their nearest registered base type.
		/// </summary>
		/// <param name="melType">Type of the model element rendered by the shape.</param>
		protected override CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null)
			{
				throw new ArgumentNullException("melType");
			}
			if (compartmentMappings == null)
			{
				compartmentMappings = new Dictionary<Type, CompartmentMapping[]>();
				CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::SOLMEREN.Tools.Dsl.Class));
				int baseMappingsLength = (baseMappings == null) ? 0 : baseMappings.Length;
				CompartmentMapping[] localMappings = new CompartmentMapping[baseMappingsLength + 2];
				if (baseMappings != null)
				{
					baseMappings.CopyTo(localMappings, 0);
				}
				localMappings[baseMappingsLength] = new ElementListCompartmentMapping("AttributesCompartment",
					global::SOLMEREN.Tools.Dsl.Attribute.NameDomainPropertyId, global::SOLMEREN.Tools.Dsl.Attribute.DomainClassId,
					GetElementsFromClassForAttributesCompartment);
				localMappings[baseMappingsLength + 1] = new ElementListCompartmentMapping("OperationsCompartment",
					global::SOLMEREN.Tools.Dsl.ClassOperation.NameDomainPropertyId, global::SOLMEREN.Tools.Dsl.ClassOperation.DomainClassId,
					GetElementsFromClassForOperationsCompartment);
				compartmentMappings.Add(typeof(global::SOLMEREN.Tools.Dsl.Class), localMappings);
			}
			CompartmentMapping[] mappings;
			if (compartmentMappings.TryGetValue(melType, out mappings))
			{
				return mappings;
			}
			Type melBaseType = null;
			foreach (Type candidateBaseType in compartmentMappings.Keys)
			{
				if (candidateBaseType.IsAssignableFrom(melType) && (melBaseType == null || melBaseType.IsAssignableFrom(candidateBaseType)))
				{
					melBaseType = candidateBaseType;
				}
			}
			if (melBaseType != null)
			{
				return compartmentMappings[melBaseType];
			}
			return new CompartmentMapping[0];
		}

		/// <summary>
		/// The attributes of the class shown by the shape.
		/// </summary>
		internal static IList GetElementsFromClassForAttributesCompartment(ModelElement rootElement)
		{
			global::SOLMEREN.Tools.Dsl.Class root = (global::SOLMEREN.Tools.Dsl.Class)rootElement;
			return new List<global::SOLMEREN.Tools.Dsl.Attribute>(root.Attributes);
		}

		/// <summary>
		/// The operations of the class shown by the shape.
		/// </summary>
		internal static IList GetElementsFromClassForOperationsCompartment(ModelElement rootElement)
		{
			global::SOLMEREN.Tools.Dsl.Class root = (global::SOLMEREN.Tools.Dsl.Class)rootElement;
			return new List<global::SOLMEREN.Tools.Dsl.ClassOperation>(root.Operations);
		}
		#endregion
	}
}
