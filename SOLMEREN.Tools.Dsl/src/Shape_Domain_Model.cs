using global::System;
using global::System.CodeDom.Compiler;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.ComponentModel.Design;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Drawing;
using global::System.Drawing.Drawing2D;
using global::System.Drawing.Design;
using global::System.Globalization;
using global::System.Runtime.Serialization;
using global::System.Threading;
using global::System.Windows.Forms;
using global::Microsoft.VisualStudio.Modeling;
using global::Microsoft.VisualStudio.Modeling.Diagrams;
using SOLMEREN.Tools.Dsl;


namespace SOLMEREN.Tools.Dsl
{
	#region AssociationConnector shape class

	/// <summary>
	/// AssociationConnector.
	/// </summary>
	[CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.AssociationConnector.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.AssociationConnector.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DomainObjectId("0339c5dc-6397-4610-a78e-cba96872c845")]
	public class AssociationConnector : BinaryLinkShape
	{
		#region ClassStyleSet and ShapeFields

		private static StyleSet classStyleSet;

		/// <summary>
		/// Returns ClassStyleSet.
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

		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Returns ShapeFields.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion

		#region Decorators

		/// <summary>
		/// This event is raised after the Decorators of all shape instances are initialized,
		/// so the decorator can be accessed when calling FindAssociationConnectorDecorator.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		private static IList<Decorator> decorators;

		/// <summary>
		/// Returns Decorators.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Returns the Decorator of type AssociationConnector with the given name.
		/// </summary>
		public static Decorator FindAssociationConnectorDecorator(string decoratorName)
		{
			if (decorators == null) return null;
			return FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Constructor, domain class Id

		/// <summary>
		/// AssociationConnector domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x0339c5dc, 0x6397, 0x4610, 0xa7, 0x8e, 0xcb, 0xa9, 0x68, 0x72, 0xc8, 0x45);

		/// <summary>
		/// AssociationConnector Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public AssociationConnector(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// AssociationConnector Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public AssociationConnector(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		#endregion

		#region Shape overrides

		/// <summary>
		/// Finishes initialization by attaching the decorators that require a host shape.
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			foreach (Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// Initializes instance resources, on top of the ones created by base classes.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			SetDecorators(null, LinkDecorator.DecoratorEmptyArrow, false);
		}

		#endregion

		#region ShapeField overrides

		/// <summary>
		/// Create the ShapeFields for this shape.
		/// </summary>
		/// <param name="shapeFields">IList of ShapeField to initialize.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
		}
		#endregion

		#region Decorators

		/// <summary>
		/// Create the Decorators for this shape.
		/// </summary>
		/// <param name="shapeFields">IList of ShapeField to use for initializing the Decorators.</param>
		/// <param name="decorators">IList of Decorator to initialize, using shapeFields.</param>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			TextField nameField = new TextField("Name");
			nameField.DefaultText = global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.SingletonResourceManager.GetString("AssociationConnectorNameDefaultText");
			nameField.DefaultFocusable = true;
			nameField.DefaultAutoSize = true;
			nameField.AnchoringBehavior.MinimumHeightInLines = 1;
			nameField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			nameField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			ConnectorDecorator nameDecorator = new ConnectorDecorator(nameField, ConnectorDecoratorPosition.Center, PointD.Empty);
			decorators.Add(nameDecorator);
		}

		#endregion
	}
	#endregion

	#region GeneralizationConnector shape class

	/// <summary>
	/// GeneralizationConnector.
	/// </summary>
	[CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.GeneralizationConnector.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.GeneralizationConnector.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DomainObjectId("7b8133f1-1191-43ea-87c4-89068bd720d7")]
	public class GeneralizationConnector : BinaryLinkShape
	{
		#region ClassStyleSet and ShapeFields

		private static StyleSet classStyleSet;

		/// <summary>
		/// Returns ClassStyleSet.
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

		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Returns ShapeFields.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion

		#region Decorators

		/// <summary>
		/// This event is raised after the Decorators of all shape instances are initialized,
		/// so the decorator can be accessed when calling FindGeneralizationConnectorDecorator.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		private static IList<Decorator> decorators;

		/// <summary>
		/// Returns Decorators.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Returns the Decorator of type GeneralizationConnector with the given name.
		/// </summary>
		public static Decorator FindGeneralizationConnectorDecorator(string decoratorName)
		{
			if (decorators == null) return null;
			return FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Constructor, domain class Id

		/// <summary>
		/// GeneralizationConnector domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x7b8133f1, 0x1191, 0x43ea, 0x87, 0xc4, 0x89, 0x06, 0x8b, 0xd7, 0x20, 0xd7);

		/// <summary>
		/// GeneralizationConnector Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public GeneralizationConnector(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// GeneralizationConnector Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public GeneralizationConnector(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		#endregion

		#region Shape overrides

		/// <summary>
		/// Initializes instance resources, on top of the ones created by base classes.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			SetDecorators(LinkDecorator.DecoratorHollowArrow, null, false);
		}

		#endregion
	}
	#endregion

	#region ImplementationConnector shape class

	/// <summary>
	/// ImplementationConnector.
	/// </summary>
	[CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ImplementationConnector.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ImplementationConnector.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DomainObjectId("795bfd58-8278-4832-b81b-a284ea189a64")]
	public class ImplementationConnector : BinaryLinkShape
	{
		#region ClassStyleSet and ShapeFields

		private static StyleSet classStyleSet;

		/// <summary>
		/// Returns ClassStyleSet.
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

		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Returns ShapeFields.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = base.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion

		#region Decorators

		/// <summary>
		/// This event is raised after the Decorators of all shape instances are initialized,
		/// so the decorator can be accessed when calling FindImplementationConnectorDecorator.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		private static IList<Decorator> decorators;

		/// <summary>
		/// Returns Decorators.
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = base.CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Returns the Decorator of type ImplementationConnector with the given name.
		/// </summary>
		public static Decorator FindImplementationConnectorDecorator(string decoratorName)
		{
			if (decorators == null) return null;
			return FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Constructor, domain class Id

		/// <summary>
		/// ImplementationConnector domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x795bfd58, 0x8278, 0x4832, 0xb8, 0x1b, 0xa2, 0x84, 0xea, 0x18, 0x9a, 0x64);

		/// <summary>
		/// ImplementationConnector Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public ImplementationConnector(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// ImplementationConnector Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public ImplementationConnector(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		#endregion

		#region Shape overrides

		/// <summary>
		/// Initializes resources that can be shared across shapes of this class.
		/// </summary>
		/// <param name="classStyleSet">StyleSet to set attributes on.</param>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings linePenSettings = new PenSettings();
			linePenSettings.DashStyle = DashStyle.Dash;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, linePenSettings);
		}

		/// <summary>
		/// Initializes instance resources, on top of the ones created by base classes.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			SetDecorators(LinkDecorator.DecoratorHollowArrow, null, false);
		}

		#endregion
	}
	#endregion
}
