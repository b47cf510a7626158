namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Drawing.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	#region ClassHasSubClassesBuilder class
	/// <summary>
	/// Build a ClassHasSubClasses link. Implements
	/// CanAcceptSource, CanAcceptTarget, and CanAcceptSourceAndTarget to validate
	/// the model tree, and implements Build to create an instance on a valid
	/// element tree.
	/// </summary>
	public static class ClassHasSubClassesBuilder
	{
		/// <summary>
		/// Return true if candidateSource is a valid source for a new link.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate != null)
			{
				if (candidate is Interface)
				{
					return true;
				}
				if (candidate is Class)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Return true if candidateTarget is a valid target for a new link.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate != null)
			{
				if (candidate is Class)
				{
					return true;
				}
				if (candidate is Class)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Validate that the candidateSource can connect to candidateTarget. Both
		/// elements are guaranteed to not be null.If a connection link already
		/// exists between the specified elements, then it is not valid. Linking an
		/// object to itself is not valid. Links that represent single element
		/// relationships (embedding, linking, etc), are not valid if the target
		/// already plays that role for another instance of the link. Links that
		/// represent multiple element relationships are not valid, if a link already
		/// exists between the specified elements, or if the domain constraints known
		/// to RelationshipDomainClass.AllowsDuplicates and RelationshipDomainClass.AllowsCycles
		/// are false and the source or target are already involved in a relationship with another
		/// instance of the same link.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}

			bool result;
			result = CanAcceptSource(candidateSource);
			if (!(result && candidateTarget != null))
				return result;

			if (candidateSource is Interface)
			{
				if (candidateTarget is Class)
				{
					Interface subClassSource = (Interface)candidateSource;
					Class subClassTarget = (Class)candidateTarget;
					if (subClassTarget != null && subClassSource != null && InterfaceHasImplementors.GetLinks(subClassSource, subClassTarget).Count > 0) return false;
					return true;
				}
			}

			if (candidateSource is Class)
			{
				if (candidateTarget is Class)
				{
					Class subClassSource = (Class)candidateSource;
					Class subClassTarget = (Class)candidateTarget;
					if (subClassTarget != null && ClassHasSubClasses.GetLinkToSuperClass(subClassTarget) != null) return false;
					if (subClassTarget != null && subClassSource != null && ClassHasSubClasses.GetLinks(subClassSource, subClassTarget).Count > 0) return false;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Create a new instance of ClassHasSubClasses between candidateSource and
		/// candidateTarget.This method is called when the framework has determined that
		/// candidateSource and candidateTarget are valid elements to link with
		/// ClassHasSubClasses link. ClassHasSubClasses instance will be
		/// added to the model by framework.
		/// </summary>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is Interface)
				{
					if (target is Class)
					{
						Interface subClassSource = (Interface)source;
						Class subClassTarget = (Class)target;
						InterfaceHasImplementors newRelationship = new InterfaceHasImplementors(subClassSource, subClassTarget);
						if (DomainClassInfo.HasNameProperty(newRelationship))
						{
							DomainClassInfo.SetUniqueName(newRelationship);
						}
						return newRelationship;
					}
				}
				if (source is Class)
				{
					if (target is Class)
					{
						Class subClassSource = (Class)source;
						Class subClassTarget = (Class)target;
						ClassHasSubClasses newRelationship = new ClassHasSubClasses(subClassSource, subClassTarget);
						if (DomainClassInfo.HasNameProperty(newRelationship))
						{
							DomainClassInfo.SetUniqueName(newRelationship);
						}
						return newRelationship;
					}
				}
			}
			global::System.Diagnostics.Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}
	}
	#endregion
	#region ClassHasAssociatedClassesBuilder class
	/// <summary>
	/// Build a ClassHasAssociatedClasses link. Implements
	/// CanAcceptSource, CanAcceptTarget, and CanAcceptSourceAndTarget to validate
	/// the model tree, and implements Build to create an instance on a valid
	/// element tree.
	/// </summary>
	public static class ClassHasAssociatedClassesBuilder
	{
		/// <summary>
		/// Return true if candidateSource is a valid source for a new link.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate != null)
			{
				if (candidate is Class)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Return true if candidateTarget is a valid target for a new link.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate != null)
			{
				if (candidate is Class)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Validate that the candidateSource can connect to candidateTarget. Both
		/// elements are guaranteed to not be null.If a connection link already
		/// exists between the specified elements, then it is not valid. Linking an
		/// object to itself is not valid. Links that represent single element
		/// relationships (embedding, linking, etc), are not valid if the target
		/// already plays that role for another instance of the link. Links that
		/// represent multiple element relationships are not valid, if a link already
		/// exists between the specified elements, or if the domain constraints known
		/// to RelationshipDomainClass.AllowsDuplicates and RelationshipDomainClass.AllowsCycles
		/// are false and the source or target are already involved in a relationship with another
		/// instance of the same link.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}

			bool result;
			result = CanAcceptSource(candidateSource);
			if (!(result && candidateTarget != null))
				return result;

			if (candidateSource is Class)
			{
				if (candidateTarget is Class)
				{
					Class associationSource = (Class)candidateSource;
					Class associationTarget = (Class)candidateTarget;
					if (associationTarget != null && ClassHasAssociatedClasses.GetLinkToSourceClass(associationTarget) != null) return false;
					if (associationTarget != null && associationSource != null && ClassHasAssociatedClasses.GetLinks(associationSource, associationTarget).Count > 0) return false;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Create a new instance of ClassHasAssociatedClasses between candidateSource and
		/// candidateTarget.This method is called when the framework has determined that
		/// candidateSource and candidateTarget are valid elements to link with
		/// ClassHasAssociatedClasses link. ClassHasAssociatedClasses instance will be
		/// added to the model by framework.
		/// </summary>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is Class)
				{
					if (target is Class)
					{
						Class associationSource = (Class)source;
						Class associationTarget = (Class)target;
						ClassHasAssociatedClasses newRelationship = new ClassHasAssociatedClasses(associationSource, associationTarget);
						if (DomainClassInfo.HasNameProperty(newRelationship))
						{
							DomainClassInfo.SetUniqueName(newRelationship);
						}
						return newRelationship;
					}
				}
			}
			global::System.Diagnostics.Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}
	}
	#endregion
	#region CommentBuilder class
	/// <summary>
	/// Build a Comment link. Implements
	/// CanAcceptSource, CanAcceptTarget, and CanAcceptSourceAndTarget to validate
	/// the model tree, and implements Build to create an instance on a valid
	/// element tree.
	/// </summary>
	public static class CommentBuilder
	{
		/// <summary>
		/// Return true if candidateSource is a valid source for a new link.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate != null)
			{
				if (candidate is Comment)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Return true if candidateTarget is a valid target for a new link.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate != null)
			{
				if (candidate is Namespace)
				{
					return true;
				}
				if (candidate is Interface)
				{
					return true;
				}
				if (candidate is Class)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Validate that the candidateSource can connect to candidateTarget. Both
		/// elements are guaranteed to not be null.If a connection link already
		/// exists between the specified elements, then it is not valid. Linking an
		/// object to itself is not valid. Links that represent single element
		/// relationships (embedding, linking, etc), are not valid if the target
		/// already plays that role for another instance of the link. Links that
		/// represent multiple element relationships are not valid, if a link already
		/// exists between the specified elements, or if the domain constraints known
		/// to RelationshipDomainClass.AllowsDuplicates and RelationshipDomainClass.AllowsCycles
		/// are false and the source or target are already involved in a relationship with another
		/// instance of the same link.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}

			bool result;
			result = CanAcceptSource(candidateSource);
			if (!(result && candidateTarget != null))
				return result;

			if (candidateSource is Comment)
			{
				if (candidateTarget is Namespace)
				{
					Comment commentSource = (Comment)candidateSource;
					Namespace commentTarget = (Namespace)candidateTarget;
					if (commentTarget != null && commentSource != null && CommentReferencesNamespace.GetLinks(commentSource, commentTarget).Count > 0) return false;
					return true;
				}
				if (candidateTarget is Interface)
				{
					Comment commentSource = (Comment)candidateSource;
					Interface commentTarget = (Interface)candidateTarget;
					if (commentTarget != null && commentSource != null && CommentReferencesInterface.GetLinks(commentSource, commentTarget).Count > 0) return false;
					return true;
				}
				if (candidateTarget is Class)
				{
					Comment commentSource = (Comment)candidateSource;
					Class commentTarget = (Class)candidateTarget;
					if (commentTarget != null && commentSource != null && CommentReferencesClass.GetLinks(commentSource, commentTarget).Count > 0) return false;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Create a new instance of Comment between candidateSource and
		/// candidateTarget.This method is called when the framework has determined that
		/// candidateSource and candidateTarget are valid elements to link with
		/// Comment link. Comment instance will be
		/// added to the model by framework.
		/// </summary>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is Comment)
				{
					if (target is Namespace)
					{
						Comment commentSource = (Comment)source;
						Namespace commentTarget = (Namespace)target;
						CommentReferencesNamespace newRelationship = new CommentReferencesNamespace(commentSource, commentTarget);
						if (DomainClassInfo.HasNameProperty(newRelationship))
						{
							DomainClassInfo.SetUniqueName(newRelationship);
						}
						return newRelationship;
					}
					if (target is Interface)
					{
						Comment commentSource = (Comment)source;
						Interface commentTarget = (Interface)target;
						CommentReferencesInterface newRelationship = new CommentReferencesInterface(commentSource, commentTarget);
						if (DomainClassInfo.HasNameProperty(newRelationship))
						{
							DomainClassInfo.SetUniqueName(newRelationship);
						}
						return newRelationship;
					}
					if (target is Class)
					{
						Comment commentSource = (Comment)source;
						Class commentTarget = (Class)target;
						CommentReferencesClass newRelationship = new CommentReferencesClass(commentSource, commentTarget);
						if (DomainClassInfo.HasNameProperty(newRelationship))
						{
							DomainClassInfo.SetUniqueName(newRelationship);
						}
						return newRelationship;
					}
				}
			}
			global::System.Diagnostics.Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}
	}
	#endregion
	#region AssociationConnectAction class
	/// <summary>
	/// A connect action tool to create associations connecting ClassHasAssociatedClasses.
	/// </summary>
	public class AssociationConnectAction : ConnectAction
	{
		/// <summary>
		/// Constructor. Initializes the tool.
		/// </summary>
		/// <param name="diagram">Diagram to create the action on.</param>
		public AssociationConnectAction(global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
			: base(diagram, true)
		{
		}

		/// <summary>
		/// The GetCursor method determines the cursor to display during drag. The tool calls GetCursor in response to a DiagramView.MouseMove 
		/// message in which the user is dragging the mouse cursor over the diagram. GetCursor should return Cursors.No if the connection cannot 
		/// be made under this tool. The default implementation of the CreateLinkTool tool follows these principles: 
		/// - If the hit node (where the mouse cursor is) is a pass-through compartment and the pass-through should be accepted, then use the node's parent node. 
		///   The connection will actually be made between the mouse-down node and the parent node of the mouse-hit node. 
		/// - If the mouse-hit node is equal to, or contained by, the mouse-down node, assume that the connection cannot be made. The same applies 
		///   if the link specifies false for both AllowsLoopToSelf and AllowsLoopToAncestor. 
		/// - Otherwise, if the link agrees to be made (that the link type has IsValidSourceAndTarget = true), then the cursor is not changed but will 
		///   remain the cursor passed in as the currentCursor. 
		/// Subclasses that override GetCursor should use the cursors defined by the main link tool. 
		/// </summary>
		/// <param name="currentCursor">The current cursor</param>
		/// <param name="diagramClientView">The diagram client view of the action.</param>
		/// <param name="mousePosition">The current mouse cursor position.</param>
		/// <returns>The cursor to use.</returns>
		public override global::System.Windows.Forms.Cursor GetCursor(global::System.Windows.Forms.Cursor currentCursor, global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition)
		{
			// avoid unnecessary calculation on very first mouse over - the tool has not been used yet
			if (this.MouseDownHitShape == null && currentCursor != global::System.Windows.Forms.Cursors.No)
			{
				// Get the shape directly from where this tool started
				global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo hitTestInfo = new global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitTestInfo);

				// we remove the pass-through shapes because we want this to work on compartments as well
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = hitTestInfo.HitDiagramItem.Shape;
				
				// get the connection type for this shape
				global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(shape, null)[0];

                string errorMessage = string.Empty;
				
				// check if the new connect action is allowed for the hit shape. If not, we return the No cursor.										
				if (!connectionType.CanCreateConnection(shape, null, ref errorMessage))
				{
					return global::System.Windows.Forms.Cursors.No;
				}
			}
			// call the base implementation
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);

		}

		private global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;
		/// <summary>
		/// Get the connection types corresponding to each combination of source and target shape. Note that the two parameters can be null. 
		/// You have to take both two parameters into account in order to decide which connection types you should return back. In case you want 
		/// to have a very simple logic based on just the source shape or just the target shape  (ignoring the other parameter) you can enforce 
		/// static connections regardless what the other parameter is after showing the visualizers to connect. Returns an array containing 
		/// one and only one connection type.
		/// </summary>
		/// <param name="sourceShapeElement">
		/// The shape element to be used for the source.
		/// 
		/// NOTE: This parameter can be a null reference (Nothing in VB.NET) when 
		/// the connection tool checks connectivity, e.g., verifying that the shape 
		/// the user clicked on has at least one connection type for valid connection. 
		/// </param>
		/// <param name="targetShapeElement">
		/// The shape element to be used for the target.
		/// 
		/// NOTE: This parameter can be a null reference (Nothing in VB.NET) when 
		/// the connection tool checks connectivity, e.g., verifying that the shape 
		/// the user clicked on has at least one connection type for valid connection. 
		/// </param>
		/// <returns>array of connection type</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
		{
			if (connectionTypes == null)
			{
				connectionTypes = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] { new AssociationConnectionType() };
			}
			return connectionTypes;
		}

		#region AssociationConnectionTypeBase class
		// the base class of type descriptor for connect action (not designable)
		private class AssociationConnectionTypeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType
		{
			protected AssociationConnectionTypeBase()
			{
			}
		
			// Some pass-through compartments have the ForwardDragDropToParent flag set. In this case we want to draw a relationship 
			// from the parent shape instead of the compartment.
			private static global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement RemovePassThroughShapes(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape)
			{
				if (shape is global::Microsoft.VisualStudio.Modeling.Diagrams.Compartment)
				{
					return shape.ParentShape;
				}
				else
				{
					global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape swimlaneShape = shape as global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape;
					if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
					{
						return shape.ParentShape;
					}
				}

				return shape;
			}
		
			/// <summary>
			/// Determines whether a connection of type ClassHasAssociatedClasses can be created from sourceShapeElement to targetShapeElement. 
			/// </summary>
			/// <param name="sourceShapeElement">
			/// The source shape element.
			/// </param>
			/// <param name="targetShapeElement">
			/// The target shape element.
			/// If this is a null reference, it indicates that the connection tool is checking that the source shape element has one or more connections available that can be created, 
			/// so this CanCreateConnection routine is expected to return true if the sourceShapeElement parameter is a valid source for the relationship connection.
			/// </param>
			/// <param name="connectionWarning">
			/// A warning message to display if this method returns false.
			/// </param>
			/// <returns>
			/// true if a link of type ClassHasAssociatedClasses is allowed between sourceShapeElement and targetShapeElement; otherwise, false.
			/// </returns>
			public override bool CanCreateConnection(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, ref string connectionWarning)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");

				//remove the pass-through shapes from the source shape
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement source = sourceShapeElement.ModelElement;
				if (source == null) source = sourceShapeElement;

				if (targetShapeElement == null)
				{
					// this is checking if the source is a valid source to get some connections out of
					return global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClassesBuilder.CanAcceptSource(source);
				}

				//remove the pass-through shapes from the target shape
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);

				ModelElement target = targetShapeElement.ModelElement;
				if (target == null) target = targetShapeElement;

				return global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClassesBuilder.CanAcceptSourceAndTarget(source, target);
			}

			/// <summary>
			/// Called after CanCreateConnection has been called (therefore all conditions regarding the elements are already checked) to determine if the source and target 
			/// are valid for drawing a visible connection between them, and the what the style of the line should be. Generally you should always return true. However you can
			/// return false to only allow the real relationship to be created (via creating a ConnectionType defined in the domain model and specifying a connection builder) without drawing
			/// the line on the diagram. 
			/// 
			/// NOTE:
			/// 
			/// (1) There are some cases where VALID is NOT always TRUE.  For example, we don’t want to draw a line from a swimlane to another swimlane if the first swimlane belongs to the second.  
			///     In this case our clearly-defined domain model status (the link “ClassHasAssociatedClasses” can be executed when both the source and target are of type “Swimlane”) would be allowed.  
			///     However, since we already know that we cannot draw any line from a parent swimlane to a child as either direct or indirect connection, we don’t allow any such link to be drawn. So we 
			///     return false for IsValidSourceAndTarget. 
			///     
			/// (2) Compared with CanCreateConnection, we should keep this version fast to execute. It could get called frequently in time such as when connect action tool get a mouse move message during connect activity. 
			///     
			/// (3) The second parameter targetShapeElement will never be null, so you will only see its type instead of type?.
			/// </summary>
			/// <param name="sourceShapeElement">
			/// The source shape.
			/// 
			/// NOTE: This parameter will never be null.
			/// </param>
			/// <param name="targetShapeElement">
			/// the target shape.
			/// 
			/// NOTE: This parameter will never be null.
			/// </param>
			/// <returns>
			/// Returns a boolean value indicating if the two shapes are valid for drawing a visible connection.
			/// </returns>
			public override bool IsValidSourceAndTarget(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
			{
				return true; // always return true to indicate this line should be visible from between these shapes.
			}

			/// <summary>
			/// Creates the connection between two shapes. The sub-class is supposed to create a new instance of 
			/// ClassHasAssociatedClasses type unless the connection is not persisted, in which case all the shapeEnds 
			/// would be null and there is no need to create model data.
			/// </summary>
			/// <param name="sourceShapeElement">The source shape.</param>
			/// <param name="targetShapeElement">the target shape.</param>
			/// <param name="paintFeedbackArgs">graphics for paint some feedback.</param>
			public override void CreateConnection(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null) throw new ArgumentNullException("targetShapeElement");

				//remove the pass-through shapes from the source shape
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);

				//remove the pass-through shapes from the target shape
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);

				ModelElement source = sourceShapeElement.ModelElement;
				if (source == null) source = sourceShapeElement;

				ModelElement target = targetShapeElement.ModelElement;
				if (target == null) target = targetShapeElement;
				
				global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClassesBuilder.Connect(source, target);
			}
		}
		#endregion  // AssociationConnectionTypeBase class
		
		#region AssociationConnectionType Class
		/// The type descriptor for ClassHasAssociatedClasses ConnectAction. 
		private class AssociationConnectionType : AssociationConnectionTypeBase
		{
			/// <summary>
			/// Initializes the AssociationConnectionType for use.
			/// </summary> 
			public AssociationConnectionType()
			{
			}
		}
		#endregion //AssociationConnectionType Class
	}
	#endregion  // AssociationConnectAction class
	#region GeneralizationConnectAction class
	/// <summary>
	/// A connect action tool to create generalizations connecting ClassHasSubClasses.
	/// </summary>
	public class GeneralizationConnectAction : ConnectAction
	{
		/// <summary>
		/// Constructor. Initializes the tool.
		/// </summary>
		/// <param name="diagram">Diagram to create the action on.</param>
		public GeneralizationConnectAction(global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram diagram)
			: base(diagram, true)
		{
		}

		/// <summary>
		/// The GetCursor method determines the cursor to display during drag. The tool calls GetCursor in response to a DiagramView.MouseMove 
		/// message in which the user is dragging the mouse cursor over the diagram. GetCursor should return Cursors.No if the connection cannot 
		/// be made under this tool. The default implementation of the CreateLinkTool tool follows these principles: 
		/// - If the hit node (where the mouse cursor is) is a pass-through compartment and the pass-through should be accepted, then use the node's parent node. 
		///   The connection will actually be made between the mouse-down node and the parent node of the mouse-hit node. 
		/// - If the mouse-hit node is equal to, or contained by, the mouse-down node, assume that the connection cannot be made. The same applies 
		///   if the link specifies false for both AllowsLoopToSelf and AllowsLoopToAncestor. 
		/// - Otherwise, if the link agrees to be made (that the link type has IsValidSourceAndTarget = true), then the cursor is not changed but will 
		///   remain the cursor passed in as the currentCursor. 
		/// Subclasses that override GetCursor should use the cursors defined by the main link tool. 
		/// </summary>
		/// <param name="currentCursor">The current cursor</param>
		/// <param name="diagramClientView">The diagram client view of the action.</param>
		/// <param name="mousePosition">The current mouse cursor position.</param>
		/// <returns>The cursor to use.</returns>
		public override global::System.Windows.Forms.Cursor GetCursor(global::System.Windows.Forms.Cursor currentCursor, global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramClientView diagramClientView, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD mousePosition)
		{
			// avoid unnecessary calculation on very first mouse over - the tool has not been used yet
			if (this.MouseDownHitShape == null && currentCursor != global::System.Windows.Forms.Cursors.No)
			{
				// Get the shape directly from where this tool started
				global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo hitTestInfo = new global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramHitTestInfo(diagramClientView);
				Diagram.DoHitTest(mousePosition, hitTestInfo);

				// we remove the pass-through shapes because we want this to work on compartments as well
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape = hitTestInfo.HitDiagramItem.Shape;
				
				// get the connection type for this shape
				global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType connectionType = this.GetConnectionTypes(shape, null)[0];

                string errorMessage = string.Empty;
				
				// check if the new connect action is allowed for the hit shape. If not, we return the No cursor.										
				if (!connectionType.CanCreateConnection(shape, null, ref errorMessage))
				{
					return global::System.Windows.Forms.Cursors.No;
				}
			}
			// call the base implementation
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);

		}

		private global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] connectionTypes;
		/// <summary>
		/// Get the connection types corresponding to each combination of source and target shape. Note that the two parameters can be null. 
		/// You have to take both two parameters into account in order to decide which connection types you should return back. In case you want 
		/// to have a very simple logic based on just the source shape or just the target shape  (ignoring the other parameter) you can enforce 
		/// static connections regardless what the other parameter is after showing the visualizers to connect. Returns an array containing 
		/// one and only one connection type.
		/// </summary>
		/// <param name="sourceShapeElement">
		/// The shape element to be used for the source.
		/// 
		/// NOTE: This parameter can be a null reference (Nothing in VB.NET) when 
		/// the connection tool checks connectivity, e.g., verifying that the shape 
		/// the user clicked on has at least one connection type for valid connection. 
		/// </param>
		/// <param name="targetShapeElement">
		/// The shape element to be used for the target.
		/// 
		/// NOTE: This parameter can be a null reference (Nothing in VB.NET) when 
		/// the connection tool checks connectivity, e.g., verifying that the shape 
		/// the user clicked on has at least one connection type for valid connection. 
		/// </param>
		/// <returns>array of connection type</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] GetConnectionTypes(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
		{
			if (connectionTypes == null)
			{
				connectionTypes = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType[] { new GeneralizationConnectionType() };
			}
			return connectionTypes;
		}

		#region GeneralizationConnectionTypeBase class
		// the base class of type descriptor for connect action (not designable)
		private class GeneralizationConnectionTypeBase : global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectionType
		{
			protected GeneralizationConnectionTypeBase()
			{
			}
		
			// Some pass-through compartments have the ForwardDragDropToParent flag set. In this case we want to draw a relationship 
			// from the parent shape instead of the compartment.
			private static global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement RemovePassThroughShapes(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement shape)
			{
				if (shape is global::Microsoft.VisualStudio.Modeling.Diagrams.Compartment)
				{
					return shape.ParentShape;
				}
				else
				{
					global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape swimlaneShape = shape as global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape;
					if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
					{
						return shape.ParentShape;
					}
				}

				return shape;
			}
		
			/// <summary>
			/// Determines whether a connection of type ClassHasSubClasses can be created from sourceShapeElement to targetShapeElement. 
			/// </summary>
			/// <param name="sourceShapeElement">
			/// The source shape element.
			/// </param>
			/// <param name="targetShapeElement">
			/// The target shape element.
			/// If this is a null reference, it indicates that the connection tool is checking that the source shape element has one or more connections available that can be created, 
			/// so this CanCreateConnection routine is expected to return true if the sourceShapeElement parameter is a valid source for the relationship connection.
			/// </param>
			/// <param name="connectionWarning">
			/// A warning message to display if this method returns false.
			/// </param>
			/// <returns>
			/// true if a link of type ClassHasSubClasses is allowed between sourceShapeElement and targetShapeElement; otherwise, false.
			/// </returns>
			public override bool CanCreateConnection(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, ref string connectionWarning)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");

				//remove the pass-through shapes from the source shape
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement source = sourceShapeElement.ModelElement;
				if (source == null) source = sourceShapeElement;

				if (targetShapeElement == null)
				{
					// this is checking if the source is a valid source to get some connections out of
					return global::SOLMEREN.Tools.Dsl.ClassHasSubClassesBuilder.CanAcceptTarget(source);
				}

				//remove the pass-through shapes from the target shape
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);

				ModelElement target = targetShapeElement.ModelElement;
				if (target == null) target = targetShapeElement;

				return global::SOLMEREN.Tools.Dsl.ClassHasSubClassesBuilder.CanAcceptSourceAndTarget(target, source);
			}

			/// <summary>
			/// Called after CanCreateConnection has been called (therefore all conditions regarding the elements are already checked) to determine if the source and target 
			/// are valid for drawing a visible connection between them, and the what the style of the line should be. Generally you should always return true. However you can
			/// return false to only allow the real relationship to be created (via creating a ConnectionType defined in the domain model and specifying a connection builder) without drawing
			/// the line on the diagram. 
			/// 
			/// NOTE:
			/// 
			/// (1) There are some cases where VALID is NOT always TRUE.  For example, we don’t want to draw a line from a swimlane to another swimlane if the first swimlane belongs to the second.  
			///     In this case our clearly-defined domain model status (the link “ClassHasSubClasses” can be executed when both the source and target are of type “Swimlane”) would be allowed.  
			///     However, since we already know that we cannot draw any line from a parent swimlane to a child as either direct or indirect connection, we don’t allow any such link to be drawn. So we 
			///     return false for IsValidSourceAndTarget. 
			///     
			/// (2) Compared with CanCreateConnection, we should keep this version fast to execute. It could get called frequently in time such as when connect action tool get a mouse move message during connect activity. 
			///     
			/// (3) The second parameter targetShapeElement will never be null, so you will only see its type instead of type?.
			/// </summary>
			/// <param name="sourceShapeElement">
			/// The source shape.
			/// 
			/// NOTE: This parameter will never be null.
			/// </param>
			/// <param name="targetShapeElement">
			/// the target shape.
			/// 
			/// NOTE: This parameter will never be null.
			/// </param>
			/// <returns>
			/// Returns a boolean value indicating if the two shapes are valid for drawing a visible connection.
			/// </returns>
			public override bool IsValidSourceAndTarget(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement)
			{
				return true; // always return true to indicate this line should be visible from between these shapes.
			}

			/// <summary>
			/// Creates the connection between two shapes. The sub-class is supposed to create a new instance of 
			/// ClassHasSubClasses type unless the connection is not persisted, in which case all the shapeEnds 
			/// would be null and there is no need to create model data.
			/// </summary>
			/// <param name="sourceShapeElement">The source shape.</param>
			/// <param name="targetShapeElement">the target shape.</param>
			/// <param name="paintFeedbackArgs">graphics for paint some feedback.</param>
			public override void CreateConnection(global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetShapeElement, global::Microsoft.VisualStudio.Modeling.Diagrams.PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null) throw new ArgumentNullException("targetShapeElement");

				//remove the pass-through shapes from the source shape
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);

				//remove the pass-through shapes from the target shape
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);

				ModelElement source = sourceShapeElement.ModelElement;
				if (source == null) source = sourceShapeElement;

				ModelElement target = targetShapeElement.ModelElement;
				if (target == null) target = targetShapeElement;
				
				global::SOLMEREN.Tools.Dsl.ClassHasSubClassesBuilder.Connect(target, source);
			}
		}
		#endregion  // GeneralizationConnectionTypeBase class
		
		#region GeneralizationConnectionType Class
		/// The type descriptor for ClassHasSubClasses ConnectAction. 
		private class GeneralizationConnectionType : GeneralizationConnectionTypeBase
		{
			/// <summary>
			/// Initializes the GeneralizationConnectionType for use.
			/// </summary> 
			public GeneralizationConnectionType()
			{
			}
		}
		#endregion //GeneralizationConnectionType Class
	}
	#endregion  // GeneralizationConnectAction class
}
