/*
 * Defines the compartment shape that shows an interface: a name label in its header and one list
 * compartment for its operations. The shape keeps its style set, fields, decorators, compartment
 * descriptions and per-type compartment mappings in static fields, built once on first use for
 * every instance. InterfaceShape adds only the constructors; its domain class id is the one of
 * InterfaceShapeBase.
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
	/// Shape that displays an Interface, with its operations in a compartment.
	/// </summary>
	[CLSCompliant(true)]
	public class InterfaceShape : InterfaceShapeBase
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public InterfaceShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}

	/// <summary>
	/// Generated base of InterfaceShape.
	/// </summary>
	[DomainObjectId("6b5c0763-df61-4723-9464-5debeef2e9ed")]
	[DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceShape.DisplayName", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceShape.Description", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public abstract class InterfaceShapeBase : CompartmentShape
	{
		#region Constructor, domain class Id
		/// <summary>
		/// InterfaceShapeBase domain class Id (also the id of InterfaceShape).
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x6b5c0763, 0xdf61, 0x4723, 0x94, 0x64, 0x5d, 0xeb, 0xee, 0xf2, 0xe9, 0xed);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected InterfaceShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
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
					if (InterfaceShapeBase.DecoratorsInitialized != null)
					{
						InterfaceShapeBase.DecoratorsInitialized(this, EventArgs.Empty);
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
			outlinePen.Color = Color.FromKnownColor(KnownColor.DarkSeaGreen);
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, outlinePen);
			BrushSettings backgroundBrush = new BrushSettings();
			backgroundBrush.Color = Color.FromKnownColor(KnownColor.Honeydew);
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
		/// InterfaceShape shape geometry.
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
		/// The "OperationsCompartment" description.
		/// </summary>
		public override CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseDescriptionsLength = (baseDescriptions == null) ? 0 : baseDescriptions.Length;
				compartmentDescriptions = new CompartmentDescription[baseDescriptionsLength + 1];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				compartmentDescriptions[baseDescriptionsLength] = new ElementListCompartmentDescription("OperationsCompartment", "Operations",
					Color.FromKnownColor(KnownColor.DarkSeaGreen), Color.FromKnownColor(KnownColor.White));
			}
			return compartmentDescriptions;
		}

		/// <summary>
		/// Compartment mappings for the given subject type; registered for Interface.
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
				CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::SOLMEREN.Tools.Dsl.Interface));
				int baseMappingsLength = (baseMappings == null) ? 0 : baseMappings.Length;
				CompartmentMapping[] localMappings = new CompartmentMapping[baseMappingsLength + 1];
				if (baseMappings != null)
				{
					baseMappings.CopyTo(localMappings, 0);
				}
				localMappings[baseMappingsLength] = new ElementListCompartmentMapping("OperationsCompartment",
					global::SOLMEREN.Tools.Dsl.InterfaceOperation.NameDomainPropertyId, global::SOLMEREN.Tools.Dsl.InterfaceOperation.DomainClassId,
					GetElementsFromInterfaceForOperationsCompartment);
				compartmentMappings.Add(typeof(global::SOLMEREN.Tools.Dsl.Interface), localMappings);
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
		/// The operations of the interface shown by the shape.
		/// </summary>
		internal static IList GetElementsFromInterfaceForOperationsCompartment(ModelElement rootElement)
		{
			global::SOLMEREN.Tools.Dsl.Interface root = (global::SOLMEREN.Tools.Dsl.Interface)rootElement;
			return new List<global::SOLMEREN.Tools.Dsl.InterfaceOperation>(root.Operations);
		}
		#endregion
	}
}
