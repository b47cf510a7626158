/*
 * Provides a connect tool that links comments to other diagram elements, and defines the node
 * shapes for comment boxes and stateful classes. The connect action builds one connection type on
 * first use. That type steps past compartments and forwarding swimlanes to the real shape and uses
 * the shape itself when it has no model element. It then hands both the validation and the linking
 * to CommentBuilder; the hover cursor check calls the same validation with no target. Both shape
 * classes keep their style set, shape fields and decorators in static fields, so the first
 * instance that reads them builds them once for every instance of that class. InitializeDecorators
 * looks up fields by the names given in InitializeShapeFields, so those names must stay in step.
 * The stateful class shape also caches compartment descriptions and per-type compartment mappings,
 * and falls back to the nearest registered base type.
 */
namespace SOLMEREN.Tools.Dsl
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms.Design;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Design;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    
    
    /// <summary>
    /// ConnectAction subclass for CommentsReferenceTypes diagrams.
    /// </summary>
    public class CommentsReferenceTypesConnectAction : ConnectAction
    {
        /// <summary>
        /// Created on the first call to GetConnectionTypes and then reused for the life of this
        /// action. It is an instance field, so each connect action has its own array rather than
        /// one shared across diagrams.
        /// </summary>
        private ConnectionType[] connectionTypes;
        
        /// <summary>
        /// Constructor for CommentsReferenceTypesConnectAction. 
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        public CommentsReferenceTypesConnectAction(Diagram diagram) : 
                base(diagram, true)
        {
        }
        
        /// <summary>
        /// Gets the cursor to use for the ConnectAction.
        /// </summary>
        /// <param name="currentCursor">The cursor to use if no cursor for the ConnectAction could be determined. Can be a null reference for the base
        /// ConnectAction.</param>
        /// <param name="diagramClientView">The DiagramClientView under the cursor. This value will never be a null reference.</param>
        /// <param name="mousePosition">The position of the mouse. This value will never be a null reference.</param>
        /// <returns>The Cursor that representing the ConnectAction. This value can never be a null reference.</returns>
        public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
        {
            // The check runs only while hovering before a press, when no shape was hit on mouse
            // down. It is also skipped when the caller has already chosen the No cursor. Once a
            // drag has begun from a hit shape, the base class alone decides the cursor.
            if ((MouseDownHitShape == null) 
                        && (currentCursor != Cursors.No))
            {
                // Binding the hit-test info to the client view lets the test resolve the item
                // under the mouse for that particular view.
                DiagramHitTestInfo hitTestInfo = new DiagramHitTestInfo(diagramClientView);
                // Fills hitTestInfo with the diagram item found at the mouse position; the next
                // lines read the shape from it.
                this.Diagram.DoHitTest(mousePosition, hitTestInfo);
                // The hovered shape is treated as the would-be source of a new connection, before
                // any target is known.
                ShapeElement sourceShapeElement = hitTestInfo.HitDiagramItem.Shape;
                // GetConnectionTypes returns the same one-element array whatever its arguments, so
                // index 0 is the only connection type. Passing a null target asks only whether a
                // connection may start from this shape.
                ConnectionType connectionType = this.GetConnectionTypes(hitTestInfo.HitDiagramItem.Shape, null)[0];
                // Exists only to satisfy the ref parameter. Any warning text the check writes is
                // discarded, because hovering shows a cursor and no message.
                string warning = string.Empty;
                // With a null target, CanCreateConnection reduces to
                // CommentBuilder.CanAcceptSource on the normalized source element. As a result,
                // shapes that cannot begin a comment link show the No cursor as soon as the mouse
                // is over them.
                if (!connectionType.CanCreateConnection(sourceShapeElement, null, ref warning))
                {
                    // only other case where currentCursor can be No is when we are not allowed to
                    // start the connection for some reason at mouse down (eg. mouse down over a Compartment)
                    return Cursors.No;
                }
            }
            // Reached when a shape was hit at mouse down, when the cursor is already No, or when
            // the hovered shape is allowed to start a connection.
            return base.GetCursor(currentCursor, diagramClientView, mousePosition);
        }
        
        /// <summary>
        /// Gets the available ConnectionTypes for the ConnectAction.
        /// </summary>
        /// <param name="sourceShapeElement">The source shape. This value can be a null reference if the shape is unknown.</param>
        /// <param name="targetShapeElement">The target shape. This value can be a null reference if the shape is unknown.</param>
        /// <returns>An array of ConnectionTypes. This value can never be a null reference.</returns>
        protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
        {
            // Both parameters are ignored because the same single type applies to every source and
            // target pair, which is why the list can be built once and cached.
            if ((this.connectionTypes == null))
            {
                // This is the only connection type. GetCursor always uses element 0, so adding a
                // type before this one would change which type the hover check consults.
                this.connectionTypes = new ConnectionType[] {
                        new CommentsReferenceTypesConnectionType()};
            }
            // Callers receive the cached array itself rather than a copy, so any change a caller
            // makes to its contents is seen by later calls on this action.
            return this.connectionTypes;
        }
        
        /// <summary>
        /// Internal base class for CommentsReferenceTypesConnectionType classes.
        /// </summary>
        private class CommentsReferenceTypesConnectionTypeBase : ConnectionType
        {
            
            /// <summary>
            /// Constructor for CommentsReferenceTypesConnectionTypeBase. This constructor is protected.
            /// </summary>
            protected CommentsReferenceTypesConnectionTypeBase()
            {
            }

            /// <summary>
            /// Find the first shape/diagram item which is not a Compartment and does not have ForwardDragDropToParent set to true.
            /// </summary>
            /// <param name="shape">Shape element to examine.</param>
            /// <returns>First shape/diagram item which is not a Compartment and does not have ForwardDragDropToParent set to true.</returns>
            static private ShapeElement RemovePassThroughShapes(ShapeElement shape)
            {
                // A compartment stands in for the shape that holds it. For example, pressing the
                // mouse on a compartment inside a class shape makes that class shape the
                // connection end.
                if (shape is Compartment)
                {
                    // Steps up exactly one level; the returned parent is not checked again for
                    // being a pass-through shape.
                    return shape.ParentShape;
                }
                // The as-cast yields null for every shape that is not a swimlane, and the null
                // check on the next line then lets it through unchanged.
                SwimlaneShape swimlaneShape = shape as SwimlaneShape;
                // A swimlane forwards to its parent only when its ForwardDragDropToParent flag is
                // set. A swimlane without the flag is treated as a connection end itself.
                if (swimlaneShape != null && swimlaneShape.ForwardDragDropToParent)
                {
                    return shape.ParentShape;
                }
                // Every other shape is already a real endpoint and is returned as given.
                return shape;
            }
            /// <summary>
            /// Determines whether a connection can be created between source shape and target shapes.
            /// </summary>
            /// <param name="sourceShapeElement">Source shape.</param>
            /// <param name="targetShapeElement">Target shape, or null if the source shape can be the start of a connection.</param>
            /// <param name="connectionWarning">Warning that should be presented to the user before changing the model.</param>
            /// <returns>
            /// 	<see langword="true" /> if the connection can be created between the source and target; otherwise, <see langword="false" />.
            /// </returns>
            public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
            {
                // A missing source is an error here, unlike a missing target, which only means the
                // question is whether a drag may start.
                if ((sourceShapeElement == null))
                {
                    throw new ArgumentNullException("sourceShapeElement");
                }
                // The source is normalized before validation so that it matches the shape
                // CreateConnection will later connect; otherwise a link could be approved for one
                // element and made for another.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                // CommentBuilder works on model elements, not shapes, so the check is made against
                // the element behind the shape.
                ModelElement sourceBusinessElement = sourceShapeElement.ModelElement;
                // A shape with no backing model element is not rejected at this point.
                if ((sourceBusinessElement == null))
                {
                    // Every ShapeElement is also a ModelElement, so the shape itself can be handed
                    // on, and CommentBuilder decides whether to accept it.
                    sourceBusinessElement = sourceShapeElement;
                }
                // A null target marks the start-of-drag question, and this is the path GetCursor
                // takes while hovering.
                if ((targetShapeElement == null))
                {
                    // Only the source is judged here; whether a particular target fits is left to
                    // the two-element check below.
                    return CommentBuilder.CanAcceptSource(sourceBusinessElement);
                }
                // The target goes through the same step-up as the source, so a compartment under
                // the mouse at release counts as its parent shape.
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                // The target gets the same element lookup and shape fallback as the source, so
                // both ends are judged by the same rules.
                ModelElement targetBusinessElement = targetShapeElement.ModelElement;
                if ((targetBusinessElement == null))
                {
                    targetBusinessElement = targetShapeElement;
                }
                // The final answer comes entirely from CommentBuilder. This class adds no rule of
                // its own about which kinds of element may be joined, and it never sets
                // connectionWarning.
                return CommentBuilder.CanAcceptSourceAndTarget(sourceBusinessElement, targetBusinessElement);
            }
            
            /// <summary>
            /// Determines if the ConnectionType could exist between source and target shapes.
            /// </summary>
            /// <param name="sourceShapeElement">Source shape. This cannot be a null reference.</param>
            /// <param name="targetShapeElement">Target shape. This cannot be a null reference.</param>
            /// <returns>
            /// 	<see langword="true" /> if a Connection of this ConnectionType could exist between those shapes; otherwise, <see langword="false" />.
            /// </returns>
            public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
            {
                // Accepts every pair of shapes and leaves all filtering to CanCreateConnection,
                // which is where the CommentBuilder rules apply.
                return true;
            }
            
            /// <summary>
            /// Creates a connection between the specifed source and target shapes.
            /// </summary>
            /// <param name="sourceShapeElement">Source shape.</param>
            /// <param name="targetShapeElement">Target shape.</param>
            /// <param name="paintFeedbackArgs">The paint feedback to store state on.</param>
            public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
            {
                // Both ends are required when creating a link, whereas CanCreateConnection accepts
                // a null target.
                if ((sourceShapeElement == null))
                {
                    throw new ArgumentNullException("sourceShapeElement");
                }
                if ((targetShapeElement == null))
                {
                    throw new ArgumentNullException("targetShapeElement");
                }
                // The same normalization that CanCreateConnection applies, so the link joins
                // exactly the elements that were validated.
                sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
                targetShapeElement = RemovePassThroughShapes(targetShapeElement);
                // Each end falls back to its shape when it has no model element, mirroring the
                // validation path so that approval and creation stay consistent.
                ModelElement sourceModelElement = sourceShapeElement.ModelElement;
                if ((sourceModelElement == null))
                {
                    sourceModelElement = sourceShapeElement;
                }
                ModelElement targetModelElement = targetShapeElement.ModelElement;
                if ((targetModelElement == null))
                {
                    targetModelElement = targetShapeElement;
                }
                // The link is requested between model elements, not shapes; this method builds no
                // connector shape itself.
                CommentBuilder.Connect(sourceModelElement, targetModelElement);
            }
        }
        
        /// <summary>
        /// ConnectionType for CommentsReferenceTypes connections.
        /// </summary>
        private class CommentsReferenceTypesConnectionType : CommentsReferenceTypesConnectionTypeBase
        {
            
            /// <summary>
            /// Constructor for CommentsReferenceTypesConnectionType.
            /// </summary>
            public CommentsReferenceTypesConnectionType()
            {
            }
        }
    }
    
    /// <summary>
    /// <para>
    /// The <see cref="CommentBoxShape"/> represents the associated
    /// graphical element for the Comment element.
    /// </para>
    /// </summary>
    [CLSCompliant(true)]
    public class CommentBoxShape : CommentBoxShapeBase
    {
        
        #region Constructor, domain properties
        
        /// <summary>
        /// Initializes a new instance of <see cref="CommentBoxShape"/>.
        /// </summary>
        /// <param name="store">
        /// <see cref="Store"/> where the new element is to be initialized.
        /// </param>
        /// <param name="propertyAssignments">
        /// List of domain property id/value pairs to set once the element is initialized.
        /// These handlers are invoked in the context of the element's partition,
        /// so the partition does not have to be set explicitly in this constructor.
        /// </param>
        public CommentBoxShape(Store store, params PropertyAssignment[] propertyAssignments)
                : 
                this((store != null) ? store.DefaultPartition : null, propertyAssignments)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of <see cref="CommentBoxShape"/>.
        /// </summary>
        /// <param name="partition">
        /// <see cref="Partition"/> where the new element is to be initialized.
        /// </param>
        /// <param name="propertyAssignments">
        /// List of domain property id/value pairs to set once the element is initialized.
        /// These handlers are invoked in the context of the element's partition,
        /// so the partition does not have to be set explicitly in this constructor.
        /// </param>
        public CommentBoxShape(Partition partition, params PropertyAssignment[] propertyAssignments)
                : 
                base(partition, propertyAssignments)
        {
        }
        #endregion
    }
    
    /// <summary>
    /// <para>
    /// Base class for <see cref="CommentBoxShape"/>: a node shape that
    /// shows the comment text centered in the shape, with a khaki
    /// horizontal gradient background and a brown outline.
    /// </para>
    /// </summary>
    [DomainObjectId("9050e2ce-9d04-4220-b106-f0ba147c7f33")]
    [DisplayNameResource("SOLMEREN.Tools.Dsl.CommentBoxShape.DisplayName", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
    [DescriptionResource("SOLMEREN.Tools.Dsl.CommentBoxShape.Description", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    public abstract class CommentBoxShapeBase : NodeShape
    {
        /// <summary>
        /// Static, so every CommentBoxShape instance shares one style set, built by the first
        /// instance that reads ClassStyleSet.
        /// </summary>
        private static StyleSet classStyleSet;
        /// <summary>
        /// Shared, field-name-keyed list of shape fields for every comment box instance, filled
        /// once through CreateShapeFields.
        /// </summary>
        private static IList<ShapeField> shapeFields;
        /// <summary>
        /// Shared decorator list. It stays null until the Decorators getter first runs, which is
        /// why FindCommentBoxShapeDecorator can return null.
        /// </summary>
        private static IList<Decorator> decorators;

        /// <summary>
        /// Raised when decorator shapes are created before the completion of the shape initialization phase.
        /// Handlers are responsible for doing the actual decorator initialization.
        /// </summary>
        public static event EventHandler DecoratorsInitialized;

        /// <summary>
        /// Gets the base class <see cref="StyleSet"/> for the class. Note that
        /// returning a non-null value from this property disables the rendering of
        /// all decorators other than the primary shape
        /// outline. To draw decorators set the property to a null reference.
        /// This property is rarely overridden.
        /// </summary>
        /// <value>Returns a read-only StyleSet that provides the presentation styles for the shape            
        /// </value>
        protected override StyleSet ClassStyleSet
        {
            // On first access the first instance builds the set through CreateClassStyleSet; every
            // later instance returns the cached one. As a result, pen and brush overrides made in
            // InitializeResources take effect once for the whole class.
            get
            {
                if ((classStyleSet == null))
                {
                    classStyleSet = this.CreateClassStyleSet();
                }
                return classStyleSet;
            }
        }
        
        /// <summary>
        /// Gets the shape fields rendered on the shape. The shape fields of a shapes are
        /// used for built-in elements (such as title text) and custom presentation
        /// aspects defined in the DSL file. The base method creates a resizable
        /// shape field with a <see cref="FixedBoundsPointAnchoringBehavior"/> object
        /// which controls the resizing behaviors.
        /// </summary>
        /// <value>Returns a colletion of shape fields</value>
        /// <seealso cref="FixedBoundsPointAnchoringBehavior"/>
        public override IList<ShapeField> ShapeFields
        {
            // Built once from the first instance that asks. InitializeShapeFields therefore runs
            // only once, and later shapes reuse the same field objects.
            get
            {
                if ((shapeFields == null))
                {
                    shapeFields = this.CreateShapeFields();
                }
                return shapeFields;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="Decorator"/> objects used in one-to-many relationship maps.
        /// Minimally, decorators must specify the host shape to attach
        /// the decorator to. If the decorator requires a host shape (<c>RequiresHost = true</c>)
        /// then the decorator will need to be initialized. For base classes, this is typically
        /// done by handling the <see cref="DecoratorsInitialized"/>, then using a static
        /// <c>Find*ShapeDecorator</c> method to locate the decorator to set the <c>HostShape</c>
        /// property. For Comments reference types, all that is required is to handle the
        /// <see cref="Initialize"/> event and set the <c>HostShape</c> property to this instance, but
        /// this requires that the DSL file specifies the target one-to-many subshape for the relationship map
        /// that uses the decorator.
        /// </summary>
        /// <value>Returns a colletion of shape decorators</value>
        public override IList<Decorator> Decorators
        {
            // The list is assigned before DecoratorsInitialized is raised, so handlers can already
            // find decorators by name during the event.
            get
            {
                if ((decorators == null))
                {
                    decorators = this.CreateDecorators();
                    // Raised only once, just after the shared list is first built. A handler
                    // attached after that never receives the event.
                    if ((CommentBoxShapeBase.DecoratorsInitialized != null))
                    {
                        CommentBoxShapeBase.DecoratorsInitialized(this, EventArgs.Empty);
                    }
                }
                return decorators;
            }
        }
        
        /// <summary>
        /// Returns the decorator with the given name using a statically cached set of
        /// decorators.
        /// </summary>
        /// <returns>Returns the shape decorator specified by the decoratorName parameter or null if no such item exists.</returns>
        /// <param name="decoratorName">Decorator name</param>
        /// <remarks>This method may only be called while DecoratorsInitialized is raised, or after an instance
        /// of a DDD-generated diagram has been created.</remarks>
        public static Decorator FindCommentBoxShapeDecorator(string decoratorName)
        {
            // Returns null before any instance has built the list, rather than building it,
            // because a static method has no instance on which to call CreateDecorators.
            if ((decorators == null))
            {
                return null;
            }
            // Searches the shared list by decorator name. The decorator added in
            // InitializeDecorators is tied to the field named "Comment".
            return ShapeElement.FindDecorator(decorators, decoratorName);
        }
        
        /// <summary>
        /// This is the event handler for the base class initialization
        /// method. Note that shapes are dynamically moved in the Store where
        /// they are not present in any diagram (such as during diagram
        /// autolayout), so the handler for this will always cause the code in
        /// the handler to be run at least twice. To exit from repeated calling
        /// of the code, check the value of the <c>this.PresentationRole</c>
        /// property for not being <c>PresentationRoles.None</c>
        /// </summary>
        /// <returns>Returns nothing</returns>
        public override void OnInitialize()
        {
            // Base initialization runs first so the shape is fully set up before decorators are
            // attached to it.
            base.OnInitialize();
            Decorator hostDecorator;
            // Configure any decorators that require a host shape.
            IEnumerator<Decorator> decoratorEnumerator = this.Decorators.GetEnumerator();
            // The explicit enumerator with try/finally does what a foreach does: it walks the
            // decorators and disposes the enumerator even if configuring one of them throws.
            // Reading Decorators just above may be what builds the shared list on the first shape.
            try
            {
                while (decoratorEnumerator.MoveNext())
                {
                    hostDecorator = decoratorEnumerator.Current;
                    // Only decorators that need a host shape are configured; the others need no
                    // per-instance setup.
                    if (hostDecorator.RequiresHost)
                    {
                        // Binds the decorator to this particular instance. Because the decorator
                        // objects are shared, this runs for each shape as it is initialized.
                        hostDecorator.ConfigureHostShape(this);
                    }
                }
            }
            finally
            {
                if ((decoratorEnumerator != null))
                {
                    decoratorEnumerator.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Gets the size to use when automatically resizing the shape based on the
        /// content provided by the shape. The return value is in meters.
        /// </summary>
        /// <value>Returns the size of the shape to support auto sizing behavior</value>
        public override SizeD DefaultSize
        {
            get
            {
                // A fixed starting size of 1.5 wide by 0.3 high in diagram units: a wide, shallow
                // box for a line of text. It does not depend on the comment's content.
                return new SizeD(1.5D, 0.3D);
            }
        }
        
        /// <summary>
        /// Initialize the <see cref="StyleSet"/> for this shape, using the
        /// passed-in StyleSet as the base style variation. Initialize style
        /// and presentation elements specific to the custom appearance for
        /// this shape, and call the base method at the beginning to
        /// initialize any base presentation elements.
        /// </summary>
        /// <param name="classStyleSet"/>
        /// <returns>Returns nothing</returns>
        /// <seealso cref="StyleSet"/>
        protected override void InitializeResources(StyleSet classStyleSet)
        {
            // Base resources come first, and the two overrides then replace only the outline pen
            // and the background brush, leaving every other style as the base set it.
            base.InitializeResources(classStyleSet);
            PenSettings drawingPenSettings = new PenSettings();
            drawingPenSettings.Color = Color.Brown;
            // Changing the ShapeOutline pen here affects every comment box, because the style set
            // is cached statically.
            classStyleSet.OverridePen(DiagramPens.ShapeOutline, drawingPenSettings);
            BrushSettings drawingBrushSettings = new BrushSettings();
            drawingBrushSettings.Color = Color.Khaki;
            // The ShapeBackground brush supplies the fill colour that the gradient enabled by
            // HasBackgroundGradient is drawn with.
            classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, drawingBrushSettings);
        }
        
        /// <summary>
        /// Gets a value indicating of the shape has a background gradient. This can be shadowed in
        /// derived classes to present a <see cref="BrushSettings"/> applied to the top
        /// of the overall drawing.
        /// </summary>
        /// <value>
        /// 	<see langword="true" /> if the shape has a background gradient; otherwise, <see langword="false" />.
        /// <para>Set the value of this property to true to support a gradient.</para></value>
        public override bool HasBackgroundGradient
        {
            get
            {
                // Always true, so the background is always painted as a gradient and never as a
                // flat fill.
                return true;
            }
        }
        
        /// <summary>
        /// Gets the mode of the background gradient.
        /// </summary>
        /// <value>
        /// One of the <see cref="LinearGradientMode"/> values, or a <see langword="null" /> reference if the shape has no
        /// gradient (i.e. <see cref="HasBackgroundGradient"/> returns <see langword="false"/>).
        /// </value>
        public override LinearGradientMode BackgroundGradientMode
        {
            get
            {
                // Horizontal mode makes the colour vary from left to right across the shape.
                return LinearGradientMode.Horizontal;
            }
        }
        
        /// <summary>
        /// Initialize the <see cref="ShapeField"/> collection for this shape. Add
        /// any custom shape fields for this shape. Shape fields are used to
        /// render text and images along the lines of the model elements. The
        /// diagram recognizes properties and methods in the <c>partial</c>
        /// class for this shape providing text and image string data. Set
        /// shape field styles in the <see cref="InitializeResources"/> call.
        /// </summary>
        /// <param name="shapeFields"/>
        /// <returns>Returns nothing</returns>
        /// <seealso cref="ShapeField"/>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            // Base fields are added first, and the comment field is appended after them.
            base.InitializeShapeFields(shapeFields);
            // Comment shape definition
            TextField CommentTextFieldShapeField = new TextField("Comment");
            // The default text comes from the domain model's resource manager by key, so a missing
            // resource entry leaves the field without default text.
            CommentTextFieldShapeField.DefaultText = SOLMERENToolsDomainModel.SingletonResourceManager.GetString("CommentBoxShapeCommentDefaultText");
            // Focusable, so the text field can take focus inside the shape.
            CommentTextFieldShapeField.DefaultFocusable = true;
            // Auto-size lets the field grow with its text.
            CommentTextFieldShapeField.DefaultAutoSize = true;
            // Anchoring keeps the field at least one line high and one character wide, even when
            // the comment is empty.
            CommentTextFieldShapeField.AnchoringBehavior.MinimumHeightInLines = 1;
            CommentTextFieldShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1;
            // Marked invisible to accessibility clients.
            CommentTextFieldShapeField.DefaultAccessibleState = AccessibleStates.Invisible;
            // The name "Comment" given to this field above is the key InitializeDecorators uses to
            // find it again.
            shapeFields.Add(CommentTextFieldShapeField);
        }
        
        /// <summary>
        /// Initializes the decorator collection for this shape, using the provided shape
        /// field collection. The base class handles all one-to-many subshape relationships
        /// and decorates the shape with the labels for those subshapes. This method is rarely overridden.
        /// </summary>
        /// <param name="shapeFields">Shape field collection</param>
        /// <param name="decorators">Decorator collection</param>
        /// <returns>Returns nothing</returns>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            // Base decorators are kept, and the comment decorator is added after them.
            base.InitializeDecorators(shapeFields, decorators);
            // Comment shape definition
            ShapeField CommentTextFieldShapeField = ShapeElement.FindShapeField(shapeFields, "Comment");
            // Centres the comment field in the shape with no offset. If the field name did not
            // match the one in InitializeShapeFields, the lookup would find no field.
            Decorator CommentTextFieldMapShapeDecorator = new ShapeDecorator(CommentTextFieldShapeField, ShapeDecoratorPosition.Center, PointD.Empty);
            decorators.Add(CommentTextFieldMapShapeDecorator);
        }
        
        /// <summary>
        /// Perform any tasks necessary to fix up the bounds. This is called
        /// between the model-to-shape and shape-to-view synchronization points.
        /// </summary>
        /// <param name="fixupState">Manages the step-based size computation of all subshapes.</param>
        /// <param name="iteration">The number of subshape fixup iterations which have been performed so far.</param>
        /// <param name="createdDuringViewFixup">Indicates if the subshapes were created during view-period fixups.</param>
        /// <remarks>This method is used to define dynamic relationships between points.
        /// The base method uses this to compute sizes of shape fields.</remarks>
        public override void OnBoundsFixup(
                    BoundsFixupState fixupState, 
                    int iteration, 
                    bool createdDuringViewFixup)
        {
            // The base fixup runs first so that field sizes are computed before any host shapes
            // are repositioned.
            base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
            Decorator hostDecorator;
            // Update the position of any decorated sub-shapes.
            if ((iteration == 0))
            {
                // Repositioning happens only on the first fixup iteration (iteration 0), so later
                // passes in the same fixup do not move host shapes again.
                IEnumerator<Decorator> decoratorEnumerator = this.Decorators.GetEnumerator();
                try
                {
                    while (decoratorEnumerator.MoveNext())
                    {
                        hostDecorator = decoratorEnumerator.Current;
                        if (hostDecorator.RequiresHost)
                        {
                            // Each decorator that needs a host finds the host shape belonging to
                            // this instance and moves it to the decorator's position.
                            hostDecorator.RepositionHostShape(hostDecorator.GetHostShape(this));
                        }
                    }
                }
                finally
                {
                    // Disposing in finally releases the enumerator even if repositioning throws.
                    if ((decoratorEnumerator != null))
                    {
                        decoratorEnumerator.Dispose();
                    }
                }
            }
        }

        #region Constructor, domain properties
        /// <summary>
        /// Initializes a new instance of <see cref="CommentBoxShapeBase"/>.
        /// </summary>
        /// <param name="partition">
        /// <see cref="Partition"/> where the new element is to be initialized.
        /// </param>
        /// <param name="propertyAssignments">
        /// List of domain property id/value pairs to set once the element is initialized.
        /// These handlers are invoked in the context of the element's partition,
        /// so the partition does not have to be set explicitly in this constructor.
        /// </param>
        protected CommentBoxShapeBase(Partition partition, PropertyAssignment[] propertyAssignments)
            : 
                base(partition, propertyAssignments)
        {
        }
        
        /// <summary>
        /// <see cref="DomainObjectInfo"/> defining the Diagram Element
        /// associated with the Model Element <see cref="CommentBoxShape"/>.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0x9050E2CEU, 0x9D04, 0x4220, 0xB1, 0x06, 0xF0, 0xBA, 0x14, 0x7C, 0x7F, 0x33);
        #endregion
    }
    
    /// <summary>
    /// <para>
    /// The <see cref="StatefulClassShape"/> represents the associated
    /// graphical element for the Class element.
    /// </para>
    /// </summary>
    [DisplayNameResource("SOLMEREN.Tools.Dsl.StatefulClassShape.DisplayName", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
    [DomainObjectId("8735a755-38a5-4fb4-987d-6d11cfd98d0a")]
    [DescriptionResource("SOLMEREN.Tools.Dsl.StatefulClassShape.Description", typeof(SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
    [CLSCompliant(true)]
    public class StatefulClassShape : ClassShape
    {
        #region Constructor, domain properties
        /// <summary>
        /// Initializes a new instance of <see cref="StatefulClassShape"/>.
        /// </summary>
        /// <param name="store">
        /// <see cref="Store"/> where the new element is to be initialized.
        /// </param>
        /// <param name="propertyAssignments">
        /// List of domain property id/value pairs to set once the element is initialized.
        /// These handlers are invoked in the context of the element's partition,
        /// so the partition does not have to be set explicitly in this constructor.
        /// </param>
        public StatefulClassShape(Store store, params PropertyAssignment[] propertyAssignments)
                : 
                this((store != null) ? store.DefaultPartition : null, propertyAssignments)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of <see cref="StatefulClassShape"/>.
        /// </summary>
        /// <param name="partition">
        /// <see cref="Partition"/> where the new element is to be initialized.
        /// </param>
        /// <param name="propertyAssignments">
        /// List of domain property id/value pairs to set once the element is initialized.
        /// These handlers are invoked in the context of the element's partition,
        /// so the partition does not have to be set explicitly in this constructor.
        /// </param>
        public StatefulClassShape(Partition partition, params PropertyAssignment[] propertyAssignments)
                : 
                base(partition, propertyAssignments)
        {
        }

        /// <summary>
        /// <see cref="DomainObjectInfo"/> defining the Diagram Element
        /// associated with the Model Element <see cref="StatefulClassShape"/>.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0x8735a755, 0x38a5, 0x4fb4, 0x98, 0x7d, 0x6d, 0x11, 0xcf, 0xd9, 0x8d, 0x0a);
        #endregion

        #region Fields
        /// <summary>
        /// Declared on this class, so its instances share one style set that is separate from the
        /// comment box's cache.
        /// </summary>
        private static StyleSet classStyleSet;
        private static IList<ShapeField> shapeFields;
        private static IList<Decorator> decorators;
        /// <summary>
        /// Built once from the base descriptions on the first call to GetCompartmentDescriptions.
        /// </summary>
        private static CompartmentDescription[] compartmentDescriptions;
        /// <summary>
        /// Keyed by model element type. Only StatefulClass is ever added, and lookups for other
        /// types fall back to a registered base type.
        /// </summary>
        private static Dictionary<Type, CompartmentMapping[]> compartmentMappings;
        #endregion

        #region Events
        /// <summary>
        /// Raised when decorator shapes are created before the completion of the shape initialization phase.
        /// Handlers are responsible for doing the actual decorator initialization.
        /// </summary>
        public static event EventHandler DecoratorsInitialized;
        #endregion

        #region Base overrides
        /// <summary>
        /// Gets the base class <see cref="StyleSet"/> for the class. Note that
        /// returning a non-null value from this property disables the rendering of
        /// all decorators other than the primary shape
        /// outline. To draw decorators set the property to a null reference.
        /// This property is rarely overridden.
        /// </summary>
        /// <value>Returns a read-only StyleSet that provides the presentation styles for the shape            
        /// </value>
        protected override StyleSet ClassStyleSet
        {
            get
            {
                if ((classStyleSet == null))
                {
                    // The first instance to read the property builds the style set, which carries
                    // the light blue outline and light steel blue fill from InitializeResources.
                    classStyleSet = this.CreateClassStyleSet();
                }
                return classStyleSet;
            }
        }
        /// <summary>
        /// Gets the shape fields rendered on the shape. The shape fields of a shapes are
        /// used for built-in elements (such as title text) and custom presentation
        /// aspects defined in the DSL file. The base method creates a resizable
        /// shape field with a <see cref="FixedBoundsPointAnchoringBehavior"/> object
        /// which controls the resizing behaviors.
        /// </summary>
        /// <value>Returns a colletion of shape fields</value>
        /// <seealso cref="FixedBoundsPointAnchoringBehavior"/>
        public override IList<ShapeField> ShapeFields
        {
            get
            {
                if ((shapeFields == null))
                {
                    // Shared across instances and holds the base fields plus the icon field and
                    // the "Sterotype" field.
                    shapeFields = this.CreateShapeFields();
                }
                return shapeFields;
            }
        }
        /// <summary>
        /// Gets the <see cref="Decorator"/> objects used in one-to-many relationship maps.
        /// Minimally, decorators must specify the host shape to attach
        /// the decorator to. If the decorator requires a host shape (<c>RequiresHost = true</c>)
        /// then the decorator will need to be initialized. For base classes, this is typically
        /// done by handling the <see cref="DecoratorsInitialized"/>, then using a static
        /// <c>Find*ShapeDecorator</c> method to locate the decorator to set the <c>HostShape</c>
        /// property. For StatefulClassShape, all that is required is to handle the
        /// <see cref="Initialize"/> event and set the <c>HostShape</c> property to this instance, but
        /// this requires that the DSL file specifies the target one-to-many subshape for the relationship map
        /// that uses the decorator.
        /// </summary>
        /// <value>Returns a colletion of shape decorators</value>
        public override IList<Decorator> Decorators
        {
            get
            {
                if ((decorators == null))
                {
                    // Assigned before the event is raised, so FindStatefulClassShapeDecorator
                    // works inside handlers.
                    decorators = this.CreateDecorators();
                    if ((StatefulClassShape.DecoratorsInitialized != null))
                    {
                        // Fires once for the lifetime of the static cache and is seen only by
                        // handlers already attached.
                        StatefulClassShape.DecoratorsInitialized(this, EventArgs.Empty);
                    }
                }
                return decorators;
            }
        }

        /// <summary>
        /// Returns the decorator with the given name using a statically cached set of
        /// decorators.
        /// </summary>
        /// <returns>Returns the shape decorator specified by the decoratorName parameter or null if no such item exists.</returns>
        /// <param name="decoratorName">Decorator name</param>
        /// <remarks>This method may only be called while DecoratorsInitialized is raised, or after an instance
        /// of a DDD-generated diagram has been created.</remarks>
        public static Decorator FindStatefulClassShapeDecorator(string decoratorName)
        {
            if ((decorators == null))
            {
                // Null until some instance has read Decorators, because a static method cannot
                // build the list.
                return null;
            }
            return ShapeElement.FindDecorator(decorators, decoratorName);
        }

        /// <summary>
        /// Initialize the <see cref="StyleSet"/> for this shape, using the
        /// passed-in StyleSet as the base style variation. Initialize style
        /// and presentation elements specific to the custom appearance for
        /// this shape, and call the base method at the beginning to
        /// initialize any base presentation elements.
        /// </summary>
        /// <param name="classStyleSet"/>
        /// <returns>Returns nothing</returns>
        /// <seealso cref="StyleSet"/>
        protected override void InitializeResources(StyleSet classStyleSet)
        {
            // Base resources come first; only the outline pen and background brush are replaced.
            base.InitializeResources(classStyleSet);
            PenSettings drawingPenSettings = new PenSettings();
            drawingPenSettings.Color = Color.LightBlue;
            // The outline colour is set on the shared style set, so it applies to every stateful
            // class shape at once.
            classStyleSet.OverridePen(DiagramPens.ShapeOutline, drawingPenSettings);
            BrushSettings drawingBrushSettings = new BrushSettings();
            drawingBrushSettings.Color = Color.LightSteelBlue;
            // The gradient fill enabled below is drawn from this background brush.
            classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, drawingBrushSettings);
        }
        /// <summary>
        /// Gets a value indicating of the shape has a background gradient. This can be shadowed in
        /// derived classes to present a <see cref="BrushSettings"/> applied to the top
        /// of the overall drawing.
        /// </summary>
        /// <value>
        /// 	<see langword="true" /> if the shape has a background gradient; otherwise, <see langword="false" />.
        /// <para>Set the value of this property to true to support a gradient.</para></value>
        public override bool HasBackgroundGradient
        {
            get
            {
                // Always true, so the class shape, like the comment box, is painted with a
                // gradient.
                return true;
            }
        }
        /// <summary>
        /// Gets the mode of the background gradient.
        /// </summary>
        /// <value>
        /// One of the <see cref="LinearGradientMode"/> values, or a <see langword="null" /> reference if the shape has no
        /// gradient (i.e. <see cref="HasBackgroundGradient"/> returns <see langword="false"/>).
        /// </value>
        public override LinearGradientMode BackgroundGradientMode
        {
            get
            {
                // Horizontal mode makes the colour vary from left to right.
                return LinearGradientMode.Horizontal;
            }
        }
        /// <summary>
        /// Gets the <see cref="ShapeGeometry"/> used to draw the shape. The base class provides
        /// a rectangular shape, while this methods provides a rounded rectangle.
        /// </summary>
        /// <value>Shape geometry</value>
        public override ShapeGeometry ShapeGeometry
        {
            get
            {
                // Replaces the base rectangle, so the outline of every stateful class shape has
                // rounded corners.
                return ShapeGeometries.RoundedRectangle;
            }
        }
        /// <summary>
        /// Initialize the <see cref="ShapeField"/> collection for this shape. Add
        /// any custom shape fields for this shape. Shape fields are used to
        /// render text and images along the lines of the model elements. The
        /// diagram recognizes properties and methods in the <c>partial</c>
        /// class for this shape providing text and image string data. Set
        /// shape field styles in the <see cref="InitializeResources"/> call.
        /// </summary>
        /// <param name="shapeFields"/>
        /// <returns>Returns nothing</returns>
        /// <seealso cref="ShapeField"/>
        protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
        {
            // Base fields come first, and the icon field and stereotype field are appended after
            // them.
            base.InitializeShapeFields(shapeFields);
            // SOLMERENIconDecorator shape definition
            ImageField SOLMERENIconDecoratorImageShapeField = new ImageField("SOLMERENIconDecorator");
            // The image is read from the domain model's resources by key and passed through
            // ImageHelper.GetImage before being set as the default.
            SOLMERENIconDecoratorImageShapeField.DefaultImage = ImageHelper.GetImage(SOLMERENToolsDomainModel.SingletonResourceManager.GetObject("StatefulClassShapeSOLMERENIconDecoratorDefaultImage"));
            // InitializeDecorators finds this field by the name "SOLMERENIconDecorator", so the
            // two strings must stay identical.
            shapeFields.Add(SOLMERENIconDecoratorImageShapeField);

            // Sterotype shape definition
            TextField SterotypeTextFieldShapeField = new TextField("Sterotype");
            // Default label text comes from resources by key, the same way as the comment box's
            // default text.
            SterotypeTextFieldShapeField.DefaultText = SOLMERENToolsDomainModel.SingletonResourceManager.GetString("StatefulClassShapeSterotypeDefaultText");
            SterotypeTextFieldShapeField.DefaultFocusable = true;
            SterotypeTextFieldShapeField.DefaultAutoSize = true;
            // At least one line high and one character wide, so the label keeps a visible area
            // even when its text is empty.
            SterotypeTextFieldShapeField.AnchoringBehavior.MinimumHeightInLines = 1;
            SterotypeTextFieldShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1;
            // Hidden from accessibility clients, as the comment text field is.
            SterotypeTextFieldShapeField.DefaultAccessibleState = AccessibleStates.Invisible;
            // InitializeDecorators looks this field up by the name "Sterotype", so both strings
            // must stay spelled the same.
            shapeFields.Add(SterotypeTextFieldShapeField);
        }
        /// <summary>
        /// Initializes the decorator collection for this shape, using the provided shape
        /// field collection. The base class handles all one-to-many subshape relationships
        /// and decorates the shape with the labels for those subshapes. This method is rarely overridden.
        /// </summary>
        /// <param name="shapeFields">Shape field collection</param>
        /// <param name="decorators">Decorator collection</param>
        /// <returns>Returns nothing</returns>
        protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
        {
            base.InitializeDecorators(shapeFields, decorators);
            // SOLMERENIconDecorator shape definition
            ShapeField SOLMERENIconDecoratorImageShapeField = ShapeElement.FindShapeField(shapeFields, "SOLMERENIconDecorator");
            // The icon is pinned to the inner top-left corner with no offset.
            Decorator SOLMERENIconDecoratorMapShapeDecorator = new ShapeDecorator(SOLMERENIconDecoratorImageShapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
            decorators.Add(SOLMERENIconDecoratorMapShapeDecorator);

            // Sterotype shape definition
            ShapeField SterotypeTextFieldShapeField = ShapeElement.FindShapeField(shapeFields, "Sterotype");
            // The label is centred along the inner top edge and offset 0 horizontally and 0.15
            // vertically, which moves it down so it does not sit on the top border.
            Decorator SterotypeTextFieldMapShapeDecorator = new ShapeDecorator(SterotypeTextFieldShapeField, ShapeDecoratorPosition.InnerTopCenter, new PointD(0, 0.15));
            // Added after the icon decorator, so the list order is base decorators, then the icon,
            // then the label.
            decorators.Add(SterotypeTextFieldMapShapeDecorator);
        }

        #endregion

        /// <summary>
        /// Gets whether the header is always displayed if there is only one compartment displayed.
        /// </summary>
        /// <value>Whether the header is always displayed if there is only one compartment displayed</value>
        public override bool IsSingleCompartmentHeaderVisible
        {
            get
            {
                // The compartment header stays visible even when only one compartment is shown.
                return true;
            }
        }
        /// <summary>
        /// Stores the descriptions of the compartments that make up this class. Typically one per one-to-many relationship map.
        /// </summary>
        /// <returns>Compartment description array</returns>
        public override CompartmentDescription[] GetCompartmentDescriptions()
        {
            // Use a static array so that we only create one per element type.
            if ((compartmentDescriptions == null))
            {
                // This class adds no descriptions of its own, so the cached array is a copy of
                // what the base class returns.
                CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
                // A null result from the base becomes a zero-length array, so callers never
                // receive null.
                int baseDescriptionsLength = 0;
                if ((baseDescriptions != null))
                {
                    baseDescriptionsLength = baseDescriptions.Length;
                }
                // For example, two base descriptions give an array of length 2 with both copied
                // in, while a null base result gives an empty array.
                compartmentDescriptions = new ElementListCompartmentDescription[baseDescriptionsLength];
                if ((baseDescriptions != null))
                {
                    baseDescriptions.CopyTo(compartmentDescriptions, 0);
                }
            }
            // Every instance receives the same cached array.
            return compartmentDescriptions;
        }
        
        /// <summary>
        /// Stores the <see cref="CompartmentMapping"/> descriptions for the compartments that make up this class. There is typically one per one-to-many relationship map.
        /// The value must correspond to the value provided by <see cref="GetCompartmentDescriptions"/>.
        /// </summary>
        /// <param name="melType">Type of the model element rendered by the shape.</param>
        /// <returns>Compartment mapping array</returns>
        protected override CompartmentMapping[] GetCompartmentMappings(Type melType)
        {
            // A null type throws before any cache work is done.
            if ((melType == null))
            {
                throw new ArgumentNullException("melType");
            }
            // Built on the first call, whatever type that call asks about.
            if ((compartmentMappings == null))
            {
                compartmentMappings = new Dictionary<Type, CompartmentMapping[]>();
                // The base mappings are always fetched for StatefulClass, not for the melType of
                // this first call.
                CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(global::SOLMEREN.Tools.Dsl.StatefulClass));
                int baseMappingsLength = 0;
                if ((baseMappings != null))
                {
                    baseMappingsLength = baseMappings.Length;
                }
                // Copy of the base mappings; a null base result gives an empty array rather than
                // null.
                CompartmentMapping[] localMappings = new CompartmentMapping[baseMappingsLength];
                if ((baseMappings != null))
                {
                    baseMappings.CopyTo(localMappings, 0);
                }
                // The only key ever added, so every lookup ends up resolving against
                // StatefulClass.
                compartmentMappings.Add(typeof(global::SOLMEREN.Tools.Dsl.StatefulClass), localMappings);
            }
            CompartmentMapping[] mappings;
            // An exact type match returns the cached array directly.
            if (compartmentMappings.TryGetValue(melType, out mappings))
            {
                return mappings;
            }
            // The loop keeps the most derived registered key that melType is assignable to. A key
            // replaces the current choice only if it is itself derived from that choice.
            Type melBaseType = null;
            foreach (Type candidateBaseType in compartmentMappings.Keys)
            {
                // For example, a type derived from StatefulClass matches the StatefulClass key and
                // receives its mappings.
                if ((candidateBaseType.IsAssignableFrom(melType) 
                            && ((melBaseType == null) 
                            || melBaseType.IsAssignableFrom(candidateBaseType))))
                {
                    melBaseType = candidateBaseType;
                }
            }
            if ((melBaseType != null))
            {
                // Returns the shared cached array for the matched base type.
                return compartmentMappings[melBaseType];
            }
            // A type unrelated to every key gets a new empty array on each call; the result is not
            // cached.
            return new CompartmentMapping[0];
        }
    }
}
