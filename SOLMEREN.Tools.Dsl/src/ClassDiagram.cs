namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	/// <summary>
	/// Represents ClassDiagram diagram.
	/// </summary>
	[DomainObjectId("08de499e-193d-4d86-87bd-09e139598194")]
	[DisplayNameResource("SOLMEREN.Tools.Dsl.ClassDiagram.DisplayName", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DescriptionResource("SOLMEREN.Tools.Dsl.ClassDiagram.Description", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public partial class ClassDiagram : Diagram
	{
	#region Fields
		#region DomainClass ClassDiagram
		/// <summary>
		/// ClassDiagram domain class id.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x8de499e, 0x193d, 0x4d86, 0x87, 0xbd, 0x9, 0xe1, 0x39, 0x59, 0x81, 0x94);
		#endregion
		#region Type-specific
		/// <summary>
		/// Style set associated with the diagram type.
		/// </summary>
		private static StyleSet classStyleSet;
		/// <summary>
		/// A collection of shape field models available for this diagram type.
		/// </summary>
		private static IList<ShapeField> shapeFields;
		private bool subscribedCompartmentItemsEvents;
		private AssociationConnectAction associationConnectAction;
		private GeneralizationConnectAction generalizationConnectAction;
		private CommentsReferenceTypesConnectAction commentsReferenceTypesConnectAction;
		#endregion
	#endregion
	
	#region Constructors
		/// <summary>
		/// ClassDiagram Constructor.
		/// </summary>
		/// <param name="store">Store in which this element is to be created.</param>
		/// <param name="propertyAssignments">A list of domain property id/value pairs to be assigned once the element is properly initialized. Note that this list must contain id/value for all domain properties marked with IsElementNameSource="true", all properties marked Required="true", and must not contain any properties marked ReadOnly="true" and IsDerived="false".</param>
		public ClassDiagram(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		/// <summary>
		/// ClassDiagram Constructor.
		/// </summary>
		/// <param name="partition">Partition in which this element is to be created.</param>
		/// <param name="propertyAssignments">A list of domain property id/value pairs to be assigned once the element is properly initialized. Note that this list must contain id/value for all domain properties marked with IsElementNameSource="true", all properties marked Required="true", and must not contain any properties marked ReadOnly="true" and IsDerived="false".</param>
		public ClassDiagram(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	#endregion
	
	#region Methods
	#region Type-specific
		/// <summary>
		/// Gets a style set to apply to a <see cref="ShapeElement"/>
		/// corresponding to a <see cref="ModelElement"/> of this <see cref="Diagram"/>.<br/>
		/// When overriding this property you must return the same <see cref="StyleSet" /> for
		/// all calls to the getter.
		/// </summary>
		/// <value>The diagram-specific style set.</value>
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
		/// <summary>
		/// Returns a list of ShapeField data models available for this shapes on diagram of this type.
		/// When overriding this property new shape fields should not be added. Return the base ShapeFields property.
		/// </summary>
		/// <value>List of ShapeField models.</value>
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
		}
		/// <summary>
		/// Returns a collection of ToolboxItemFilterAttributes for this Diagram type.
		/// Satisfies implementation of ShapeElement.ToolboxItemFilterAttributes property.
		/// </summary>
		/// <value>Toolbox filters.</value>
		public override ICollection TargetToolboxItemFilterAttributes
		{
			get
			{
				return toolboxFilters;
			}
		}
		
		/// <summary>
		/// Returns a value indicating whether shapes should automatically
		/// be placed on the diagram's surface (invoking OnChildConfiguring
		/// and CreateChildShape for the model element's children, and
		/// its contained links)
		/// </summary>
		public override bool ShouldAutoPlaceChildShapes
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Subscribe the CompartmentItem events.
		/// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			
			if(!subscribedCompartmentItemsEvents && this.Store != null)			
			{
				subscribedCompartmentItemsEvents = true;
				// Couple CompartmentItemAddRule
				this.Store.EventManagerDirectory.ElementAdded.Add(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				// Couple CompartmentItemDeleteRule
				this.Store.EventManagerDirectory.ElementDeleted.Add(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				// Couple CompartmentItemChangeRule
				this.Store.EventManagerDirectory.ElementPropertyChanged.Add(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				// Couple CompartmentItemRolePlayerChangeRule
				this.Store.EventManagerDirectory.RolePlayerChanged.Add(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				// Couple CompartmentItemOwnerPositionChangeRule
				this.Store.EventManagerDirectory.RolePlayerOrderChanged.Add(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
			
			}
		}
		/// <summary>
		/// Unsubscribe the CompartmentItem events.
		/// </summary>
		public void UnsubscribeCompartmentItemsEvents()
		{
			
			if (subscribedCompartmentItemsEvents)
			{
				// Decouple CompartmentItemAddRule
				this.Store.EventManagerDirectory.ElementAdded.Remove(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				// Decouple CompartmentItemDeleteRule
				this.Store.EventManagerDirectory.ElementDeleted.Remove(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				// Decouple CompartmentItemChangeRule
				this.Store.EventManagerDirectory.ElementPropertyChanged.Remove(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				// Decouple CompartmentItemRolePlayerChangeRule
				this.Store.EventManagerDirectory.RolePlayerChanged.Remove(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				// Decouple CompartmentItemOwnerPositionChangeRule
				this.Store.EventManagerDirectory.RolePlayerOrderChanged.Remove(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
				subscribedCompartmentItemsEvents = false;
			}
		}
		/// <summary>
		/// The CompartmentItemAddRule event handler.
		/// </summary>
		private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
		{
			// Process the rule 
			SOLMEREN.Tools.Dsl.CompartmentItemAddRule.ElementAdded(e, true);
		}
		/// <summary>
		/// The CompartmentItemDeleteRule event handler.
		/// </summary>
		private void CompartmentItemDeleted(object sender, ElementDeletedEventArgs e)
		{
			// Process the rule 
			SOLMEREN.Tools.Dsl.CompartmentItemDeleteRule.ElementDeleted(e, true);
		}
		/// <summary>
		/// The CompartmentItemChangeRule event handler.
		/// </summary>
		private void CompartmentItemPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
		{
			// Process the rule 
			SOLMEREN.Tools.Dsl.CompartmentItemChangeRule.ElementPropertyChanged(e, true);
		}
		/// <summary>
		/// The CompartmentItemRolePlayerChangeRule event handler.
		/// </summary>
		private void CompartmentItemRolePlayerChanged(object sender, RolePlayerChangedEventArgs e)
		{
			// Process the rule 
			SOLMEREN.Tools.Dsl.CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, true);
		}
		/// <summary>
		/// The CompartmentItemOwnerPositionChangeRule event handler.
		/// </summary>
		private void CompartmentItemRolePlayerOrderChanged(object sender, RolePlayerOrderChangedEventArgs e)
		{
			// Process the rule 
			SOLMEREN.Tools.Dsl.CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, true);
		}

		/// <summary>
		/// Query method to gather shape types this diagram supports.
		/// </summary>
		/// <param name="element">Model element</param>
		/// <returns>A list of shape types this diagram supports.</returns>
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
			return true;
		}
		
		/// <summary>
		/// Called when nested child shape is created for the diagram.
		/// Used to attach newly created connectors to shapes on the diagram.
		/// </summary>
		/// <param name="child">The child node - typically a RectangularShape.</param>
		/// <param name="createdDuringViewFixup">Whether the shapes were created during ViewFixup, and
		/// accordingly whether position and other properties should not be set to model defaults.</param>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			// If the new child is a link create it between the shapes representing
			// its ends.
			BinaryLinkShape connector = child as BinaryLinkShape;
			if (connector != null)
			{
				// A diagram should be able to create connectors between shapes or could have connectors
				// without semantic links having been deserialized. The following call provides a good attempt
				// on locating the appropriate ends to connect.
				NodeShape source, target;
				GetSourceAndTargetForConnector(connector, out source, out target);
				System.Diagnostics.Debug.Assert(source != null && target != null, "Unable to find source and target shapes for connector.");
				connector.Connect(source, target);
			}
			else
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
			}
		}

		/// <summary>
		/// This method tries to figures out source and target
		/// of the given connector, in the case of semantically deserialized 
		/// connector. It is expected that when deserialized, the shape has populated its
		/// ModelElement property.
		/// </summary>
		/// <param name="connector">BinaryLinkShape to evaluate for ends.</param>
		/// <param name="sourceShape">Source shape for the connector.</param>
		/// <param name="targetShape">Target shape for the connector.</param>
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			sourceShape = null;
			targetShape = null;

			if (sourceShape == null || targetShape == null)
			{
				NodeShape[] endShapes = GetEndShapesForConnector(connector);
				if (sourceShape == null) sourceShape = endShapes[0];
				if (targetShape == null) targetShape = endShapes[1];
			}
		}
		/// <summary>
		/// Get the linked and connected shapes used by the connector.
		/// </summary>
		private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
		{
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape fromEnd = null;
			NodeShape toEnd = null;

			if (link != null)
			{
				ReadOnlyCollection<ModelElement> ends = link.LinkedElements;
				if (ends.Count == 2)
				{
					Diagram linkDiagram = Diagram;

					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(ends[0]))
					{
						NodeShape shape = pel as NodeShape;
						if (shape != null && shape.Diagram == linkDiagram)
						{
							fromEnd = shape;
							break;
						}
					}
					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(ends[1]))
					{
						NodeShape shape = pel as NodeShape;
						if (shape != null && shape.Diagram == linkDiagram)
						{
							toEnd = shape;
							break;
						}
					}
				}
			}
			return new NodeShape[] { fromEnd, toEnd };
		}
		
		
		
		
		/// <summary>
		/// Called when a nested child shape is about to be created for the diagram.
		/// Used to attach nested children to a presentation element.
		/// </summary>
		/// <param name="element">The model element for which to create the shape.</param>
		/// <returns></returns>
		protected override ShapeElement CreateChildShape(ModelElement element)
		{
			// StatefulNamespace maps to StatefulNamespaceShape.
			if (element is StatefulNamespace)
			{
				StatefulNamespaceShape newShape = new StatefulNamespaceShape(Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			// StatefulClass maps to StatefulClassShape.
			else if (element is StatefulClass)
			{
				StatefulClassShape newShape = new StatefulClassShape(Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			// Comment maps to CommentBoxShape.
			else if (element is Comment)
			{
				CommentBoxShape newShape = new CommentBoxShape(Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			// Interface maps to InterfaceShape.
			else if (element is Interface)
			{
				InterfaceShape newShape = new InterfaceShape(Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			// Namespace maps to NamespaceShape.
			else if (element is Namespace)
			{
				NamespaceShape newShape = new NamespaceShape(Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			// Class maps to ClassShape.
			else if (element is Class)
			{
				ClassShape newShape = new ClassShape(Partition);
				if (newShape != null) newShape.Size = newShape.DefaultSize;
				return newShape;
			}
			// ClassHasSubClasses maps to GeneralizationConnector.
			else if (element is ClassHasSubClasses)
			{
				GeneralizationConnector newConnection = new GeneralizationConnector(Partition);
				return newConnection;
			}
			// ClassHasAssociatedClasses maps to AssociationConnector.
			else if (element is ClassHasAssociatedClasses)
			{
				AssociationConnector newConnection = new AssociationConnector(Partition);
				return newConnection;
			}
			// InterfaceHasImplementors maps to ImplementationConnector.
			else if (element is InterfaceHasImplementors)
			{
				ImplementationConnector newConnection = new ImplementationConnector(Partition);
				return newConnection;
			}
			// CommentReferencesNamespace maps to CommentConnector.
			else if (element is CommentReferencesNamespace)
			{
				CommentConnector newConnection = new CommentConnector(Partition);
				return newConnection;
			}
			// CommentReferencesClass maps to CommentConnector.
			else if (element is CommentReferencesClass)
			{
				CommentConnector newConnection = new CommentConnector(Partition);
				return newConnection;
			}
			// CommentReferencesInterface maps to CommentConnector.
			else if (element is CommentReferencesInterface)
			{
				CommentConnector newConnection = new CommentConnector(Partition);
				return newConnection;
			}
			return base.CreateChildShape(element);
		}
	
		
		
	#endregion
	#region Type-specific
		/// <summary>
		/// Initializes ModelElementShapeField.
		/// </summary>
		/// <param name="shapeFields">List of shape fields.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			ClassShapeBase.DecoratorsInitialized += ClassShapeDecoratorMap.OnDecoratorsInitialized;
			StatefulClassShape.DecoratorsInitialized += StatefulClassShapeDecoratorMap.OnDecoratorsInitialized;
			InterfaceShapeBase.DecoratorsInitialized += InterfaceShapeDecoratorMap.OnDecoratorsInitialized;
			CommentBoxShapeBase.DecoratorsInitialized += CommentBoxShapeDecoratorMap.OnDecoratorsInitialized;
			NamespaceShape.DecoratorsInitialized += NamespaceShapeDecoratorMap.OnDecoratorsInitialized;
			StatefulNamespaceShape.DecoratorsInitialized += StatefulNamespaceShapeDecoratorMap.OnDecoratorsInitialized;
			AssociationConnector.DecoratorsInitialized += AssociationConnectorDecoratorMap.OnDecoratorsInitialized;
		}
		#endregion
	#endregion

	#region Events
		#region OnViewMouseEnter
		/// <summary>
		/// Called when the mouse enters a <see cref="DiagramClientView"/>
		/// corresponding to this <see cref="Diagram"/>.
		/// </summary>
		/// <param name="pointArgs">Contains all information for identifying the view and mouse event.</param>
		public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null) throw new ArgumentNullException("pointArgs");

			DiagramView activeView = ActiveDiagramView;
			if (activeView != null)
			{
				MouseAction action = null;
				if (activeView.SelectedToolboxItemSupportsFilterString("Association.1.0"))
				{
					if (associationConnectAction == null)
					{
						associationConnectAction = new AssociationConnectAction(this);
						associationConnectAction.MouseActionDeactivated += OnConnectActionDeactivated;
					}
					action = associationConnectAction;
				}
				else if (activeView.SelectedToolboxItemSupportsFilterString("Generalization.1.0"))
				{
					if (generalizationConnectAction == null)
					{
						generalizationConnectAction = new GeneralizationConnectAction(this);
						generalizationConnectAction.MouseActionDeactivated += OnConnectActionDeactivated;
					}
					action = generalizationConnectAction;
				}
				else if (activeView.SelectedToolboxItemSupportsFilterString("CommentsReferenceTypes.1.0"))
				{
					if (commentsReferenceTypesConnectAction == null)
					{
						commentsReferenceTypesConnectAction = new CommentsReferenceTypesConnectAction(this);
						commentsReferenceTypesConnectAction.MouseActionDeactivated += OnConnectActionDeactivated;
					}
					action = commentsReferenceTypesConnectAction;
				}
				if (pointArgs.DiagramClientView.ActiveMouseAction != action)
				{
					pointArgs.DiagramClientView.ActiveMouseAction = action;
				}
			}
		}
		private void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			DiagramView activeView = ActiveDiagramView;
			if (activeView != null && activeView.Toolbox != null)
			{
				activeView.Toolbox.SelectedToolboxItemUsed();
			}
		}
		#endregion
	#endregion
	
	#region Disposal
		/// <summary>
		/// Releases owned resources.
		/// </summary>
		/// <param name="disposing">Indicating whether this method is called from IDispose.Dispose or from the finalizer.</param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (associationConnectAction != null)
					{
						associationConnectAction.Dispose();
						associationConnectAction = null;
					}
					if (generalizationConnectAction != null)
					{
						generalizationConnectAction.Dispose();
						generalizationConnectAction = null;
					}
					if (commentsReferenceTypesConnectAction != null)
					{
						commentsReferenceTypesConnectAction.Dispose();
						commentsReferenceTypesConnectAction = null;
					}
					UnsubscribeCompartmentItemsEvents();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	#endregion
	}
}
