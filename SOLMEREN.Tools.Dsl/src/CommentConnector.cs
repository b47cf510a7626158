using System;
using System.Collections.Generic;
using System.Drawing;					// needed for default Pen and Brush Settings
using System.Drawing.Drawing2D;		// needed for Dash style
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	#region CommentConnector class

	/// <summary>
	/// CommentConnector relationship connects Comment Shape to any other shape
	/// </summary>
	[CLSCompliant(true)]
	[DomainObjectId("5e3d5132-a37d-423d-8535-5bdb02255d04")]
	[DisplayNameResource("SOLMEREN.Tools.Dsl.CommentConnector.DisplayName", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DescriptionResource("SOLMEREN.Tools.Dsl.CommentConnector.Description", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	public class CommentConnector : BinaryLinkShape
	{
		#region Static members and constructor
		/// <summary>
		/// CommentConnector domain class Id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x5e3d5132, 0xa37d, 0x423d, 0x85, 0x35, 0x5b, 0xdb, 0x02, 0x25, 0x5d, 0x04);
		#endregion

		#region shape overrides
		#region Class style
		/// <summary>
		/// Called when new class-based shape requires a style.
		/// </summary>
		private static StyleSet classStyleSet = null;
		protected override Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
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
		#endregion
		#region Fields
		private static IList<ShapeField> shapeFields;

		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
					shapeFields = CreateShapeFields();
				return shapeFields;
			}
		}
		#endregion
		#region Decorators

		private static IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Called after <see cref="Decorators"/> initialization.
		/// </summary>
		public static event System.EventHandler DecoratorsInitialized;

		public override IList<Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				//It is safer to explicitly check for null than to use 
				//?? operator because it will prevent halting build 
				//in case if generated code will be moved into library.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		///  Returns the Decorator with the given decoratorName, or null if no match found.
		/// </summary>
		public static Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCommentConnectorDecorator(string decoratorName)
		{
			if (decorators == null)
				return null;
			return ShapeElement.FindDecorator(decorators, decoratorName);
		}
		#endregion
		#region Resource strings

		/// <summary>
		/// Sets the pens and brushes used to draw the connector.
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			PenSettings denSettings;

			// brown decorators
			denSettings = new PenSettings();
			denSettings.Color = Color.FromKnownColor(System.Drawing.KnownColor.Brown);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, denSettings);

			// brown, dotted line
			denSettings.DashStyle = DashStyle.Dot;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, denSettings);

			// Fill in Decorators shape is default black - change it to the line color value
			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromKnownColor(KnownColor.Brown);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, brushSettings);
		}
		#endregion
		#region Routing style

		/// <summary>
		/// Returns the default VGRoutingStyle style for the diagram shapes.
		/// </summary>
		/// <value>The default VGRoutingStyle value for the shape.</value>
		[CLSCompliant(false)]
		protected override Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle DefaultRoutingStyle
		{
			get { return Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle.VGRSStraight; }
		}
		#endregion
		#endregion
		#region Constructor
		/// <summary>
		/// CommentConnector relationship connects Comment Shape to any other shape
		/// </summary>
		/// <param name="store">Store in which new instance should be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		public CommentConnector(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		/// <summary>
		/// CommentConnector relationship connects Comment Shape to any other shape
		/// </summary>
		/// <param name="partition">Partition in which new instance should be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		public CommentConnector(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
	#endregion
}
