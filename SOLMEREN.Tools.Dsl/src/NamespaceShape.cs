using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
namespace SOLMEREN.Tools.Dsl
{
    #region NamespaceShape class
    /// <summary>
    /// Represents the graphical element that displays Namespace instances on a diagram.
    /// </summary>
    [DomainObjectId("bb393c64-c250-4ba8-8d30-403094c00d15")]
    [DisplayNameResource("SOLMEREN.Tools.Dsl.NamespaceShape.DisplayName", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
    [DescriptionResource("SOLMEREN.Tools.Dsl.NamespaceShape.Description", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    public class NamespaceShape : NodeShape
    {
        #region Fields

		private static StyleSet classStyleSet;
		private static IList<ShapeField> shapeFields;
		private static IList<Decorator> decorators;
		#endregion // Fields

        #region Constructors, domain class Id

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public NamespaceShape(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public NamespaceShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// NamespaceShape domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xbb393c64, 0xc250, 0x4ba8, 0x8d, 0x30, 0x40, 0x30, 0x94, 0xc0, 0x0d, 0x15);
		#endregion // Constructors, domain class Id

		#region Properties
		#region ClassStyleSet property code

		/// <summary>
		/// Called once on first access to ClassStyleSet from NamespaceShape.
		/// Created style set is cached and reused for all diagram elements of this type.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion // ClassStyleSet property code


		#region ShapeFields property code

		/// <summary>
		/// Readonly collection of fields for NamespaceShape.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		} // ShapeFields

		#endregion // ShapeFields property code

		#region Decorators

		
		/// <summary> An event that is called when Decorators list is lazy-initialized.</summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// Readonly collection of decorators for NamespaceShape.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					EventHandler handler = DecoratorsInitialized;
					if (handler != null)
					{
						handler(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		} 

		
		/// <summary>
		/// Returns the decorator with the given name.
		/// </summary>
		/// <param name="decoratorName">Name of the decorator.</param>
		public static Decorator FindNamespaceShapeDecorator(string decoratorName)
		{
			return decorators == null ? null : ShapeElement.FindDecorator(decorators, decoratorName);
		} 
		
		#endregion // Decorators
		#endregion // Properties

        #region Overrides

		#region OnInitialize

        /// <summary>
        /// Called after the element is created and all properties are set.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();

            // Configure the host shape of every decorator that requires one.
            foreach (Decorator decorator in this.Decorators)
            {
                if (decorator.RequiresHost)
                {
                    decorator.ConfigureHostShape(this);
                }
            }
        }
        #endregion // OnInitialize

		#region DefaultSize

        /// <summary>
        /// Gets the default size of the shape.
        /// </summary>
        public override SizeD DefaultSize
        {
            get
            {
                return new SizeD(3,2);
            }
        }
        #endregion // DefaultSize

		#region InitializeResources

		/// <summary>
		/// Override styles defined in style set to customize bevavior of NamespaceShape.
		/// </summary>
		/// <param name="classStyleSet">Style set for NamespaceShape.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);

			// Override inherited pens
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, new PenSettings { Color=System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Thistle) });

			// Override inherited brushes
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, new BrushSettings { Color=System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Thistle) });

			// Add new displayed fonts
			classStyleSet.AddFont(new StyleSetResourceId(string.Empty, "ShapeTextBold8"), DiagramFonts.ShapeText, new FontSettings { Style=System.Drawing.FontStyle.Bold, Size=0.11111111f });
		} 
		#endregion // InitializeResources

		#region Gradient properties

		/// <summary>
		/// Whether the element has a background gradient against which mouse inputs can hit.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}
		#endregion // Gradient properties

		#region ShapeGeometry

		/// <summary>
		/// NamespaceShape shape geometry. Shape geometry definitions are available from ShapeGeometries class.
		/// </summary>
		public override ShapeGeometry ShapeGeometry
		{
			get
			{
				return ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion // ShapeGeometry

		#region InitializeShapeFields

		/// <summary>
		/// Called from CreateShapeFields to allow initialization of list of shape fields displayed in the UI hosted by the NamespaceShape.
		/// </summary>
		/// <param name="shapeFields">Shape fields collection to add stack to.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);

			TextField nameShapeField = new TextField("Name");
			nameShapeField.DefaultText = SOLMERENToolsDomainModel.SingletonResourceManager.GetString("NamespaceShapeNameDefaultText");
			nameShapeField.DefaultFocusable = true;
			nameShapeField.DefaultAutoSize = true;
			nameShapeField.AnchoringBehavior.MinimumHeightInLines = 1;
			nameShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			nameShapeField.DefaultAccessibleState = AccessibleStates.Invisible;
			nameShapeField.DefaultFontId = new StyleSetResourceId(string.Empty, "ShapeTextBold8");
			shapeFields.Add(nameShapeField);
		} // InitializeShapeFields
		#endregion // InitializeShapeFields

		#region InitializeDecorators

		/// <summary>
		/// Called from CreateDecorators to allow initialization of the decorators on the UI hosted by the NamespaceShape.
		/// </summary>
		/// <param name="shapeFields">Shape fields for decorator view creation code.</param>
		/// <param name="decorators">Decorators collection to add stack to.</param>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);

			ShapeField nameShapeField = ShapeElement.FindShapeField(shapeFields, "Name");
			Decorator nameShapeDecorator = new ShapeDecorator(nameShapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
			decorators.Add(nameShapeDecorator);
		}  
		#endregion // InitializeDecorators

		#region OnBoundsFixup

        /// <summary>
        /// Called to potentially reposition the shape because of changes in parent bounds.
        /// Decorators that require a host shape are repositioned on the first iteration.
        /// </summary>
        /// <param name="fixupState">Whether this is beginning, middle or end of a bounds fixup.</param>
        /// <param name="iteration">Iteration count. 0 for the first run, 1 for the second run after all children have been sized.</param>
        /// <param name="createdDuringViewFixup">True if this shape was created during view fixup.</param>
        public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
        {
            base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

            // Reposition the host shapes of decorators on the first iteration.
            if (iteration == 0)
            {
                foreach (Decorator decorator in this.Decorators)
                {
                    if (decorator.RequiresHost)
                    {
                        decorator.RepositionHostShape(decorator.GetHostShape(this));
                    }
                }
            }
        }
		#endregion // OnBoundsFixup

        #endregion // Overrides
	}
	#endregion // NamespaceShape class
}
