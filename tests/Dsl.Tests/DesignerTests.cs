/*
 * Tests the designer's editing behaviour on an in-memory store with the diagram rules enabled. The
 * constructor builds a model with its diagram, then a namespace holding two classes and an
 * interface, plus a comment. Tests change the store through InTransaction and read the result back
 * through the shapes PresentationViewsSubject links to each element, the decorator texts and the
 * compartment item lists. Draw replays a mouse gesture on a DiagramView with a selected connection
 * tool, as a user would draw a link. Closure walks the domain model's delete or copy filter from
 * one root. Toolbox supplies the selected tool and counts each use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using SOLMEREN.Tools.Dsl;
using Xunit;

namespace Dsl.Tests
{
	/// <summary>The designer's editing jobs: toolbox and merge, links, diagram fix-up, compartments, closures, validation.</summary>
	public class DesignerTests
	{
		private readonly Store store;
		private readonly Partition partition;
		private Model model;
		private ClassDiagram diagram;
		private Namespace ns;
		private Class item;
		private Class customer;
		private Interface priced;
		private Comment comment;

		/// <summary>A store as the designer opens it: the diagram rules on, a model with its diagram, then a namespace with two classes, an interface and a comment.</summary>
		public DesignerTests()
		{
			// The store loads the core design-surface domain model and this designer's own domain
			// model; shapes and connectors need both.
			this.store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(SOLMERENToolsDomainModel));
			// Turning the rules on is what makes the later transactions create and update shapes
			// and connectors for the model elements.
			SOLMERENToolsDomainModel.EnableDiagramRules(this.store);
			this.partition = this.store.DefaultPartition;
			// The diagram is associated with the model in a transaction of its own, so the
			// namespace, classes, interface and comment are added to a model that already has its
			// diagram.
			this.InTransaction(() =>
			{
				this.model = new Model(this.partition);
				this.diagram = new ClassDiagram(this.partition);
				this.diagram.Associate(this.model);
			});
			this.InTransaction(() =>
			{
				this.ns = new Namespace(this.partition) { Name = "Shop" };
				this.model.Namespaces.Add(this.ns);
				this.item = new Class(this.partition) { Name = "Item" };
				this.customer = new Class(this.partition) { Name = "Customer" };
				this.ns.Classes.Add(this.item);
				this.ns.Classes.Add(this.customer);
				this.priced = new Interface(this.partition) { Name = "IPriced" };
				this.ns.Interfaces.Add(this.priced);
				this.comment = new Comment(this.partition) { Text = "note" };
				this.model.Comments.Add(this.comment);
			});
		}

		/// <summary>
		/// Runs the action in one store transaction and commits it. If the action throws, the
		/// transaction is disposed without a commit and its changes are rolled back.
		/// </summary>
		private void InTransaction(Action action)
		{
			using (Transaction transaction = this.store.TransactionManager.BeginTransaction("test"))
			{
				action();
				transaction.Commit();
			}
		}

		private static T ShapeOf<T>(ModelElement element) where T : ShapeElement
		{
			// Returns null when the element has no presentation of type T, and throws when it has
			// more than one.
			return PresentationViewsSubject.GetPresentation(element).OfType<T>().SingleOrDefault();
		}

		private static string Text(ShapeElement shape, string decorator)
		{
			// Looks the decorator up by name, such as "Name" or "Comment", and returns the text it
			// would draw for this shape.
			return ShapeElement.FindDecorator(shape.Decorators, decorator).GetDisplayText(shape);
		}

		private static string[] Items(CompartmentShape shape, string compartment)
		{
			// Throws an InvalidCastException if the named compartment is not an element list.
			return ((ElementListCompartment)shape.FindCompartment(compartment)).ItemTexts.ToArray();
		}

		private static PointD Inside(ShapeElement shape)
		{
			// A point just inside the top-left corner of the shape's absolute bounds. For example,
			// bounds at (1.0, 2.0) give (1.05, 2.05), so a click lands on this shape rather than
			// beside it.
			return new PointD(shape.AbsoluteBounds.X + 0.05, shape.AbsoluteBounds.Y + 0.05);
		}

		/// <summary>
		/// Built once when the class is first used and shared by every test; the items themselves
		/// are only read.
		/// </summary>
		private static readonly IList<ModelingToolboxItem> ToolboxItems = new SOLMERENToolsToolboxHelper(new ServiceContainer()).CreateToolboxItems();

		private static ModelingToolboxItem Tool(string id)
		{
			// Single throws if no toolbox item has this id, or if more than one does.
			return ToolboxItems.Single(item => item.Id == id);
		}

		/// <summary>Draws with a connection tool of the toolbox from one shape to another, as a view of the diagram would.</summary>
		private Toolbox Draw(string toolId, ShapeElement from, ShapeElement to)
		{
			// Each drawing gets a new toolbox, so its Used count reflects this single gesture.
			Toolbox toolbox = new Toolbox();
			toolbox.SetSelectedToolboxItem(Tool(toolId));
			DiagramView view = new DiagramView { Diagram = this.diagram, Toolbox = toolbox };
			// The mouse enters the view before the press, then the press lands on the source shape
			// and the release on the target shape.
			view.DiagramClientView.OnMouseEnter(new PointD(0, 0));
			view.DiagramClientView.OnMouseDown(Inside(from));
			view.DiagramClientView.OnMouseUp(Inside(to));
			// Detaching the diagram leaves the view holding no reference to the shared diagram
			// once the gesture is done.
			view.Diagram = null;
			return toolbox;
		}

		[Fact]
		public void ToolboxPrototypesMergeIntoTheirParents()
		{
			ElementOperations operations = new ElementOperations(this.store);
			// Each entry pairs a tool with the parent it is dropped on and the type of element the
			// drop must create.
			var drops = new[]
			{
				new { Tool = "NamespaceToolboxItem", Parent = (ModelElement)this.model, Type = typeof(Namespace) },
				new { Tool = "StatefulNamespaceToolboxItem", Parent = (ModelElement)this.model, Type = typeof(StatefulNamespace) },
				new { Tool = "CommentToolboxItem", Parent = (ModelElement)this.model, Type = typeof(Comment) },
				new { Tool = "ClassToolboxItem", Parent = (ModelElement)this.ns, Type = typeof(Class) },
				new { Tool = "StatefulClassToolboxItem", Parent = (ModelElement)this.ns, Type = typeof(StatefulClass) },
				new { Tool = "InterfaceToolboxItem", Parent = (ModelElement)this.ns, Type = typeof(Interface) },
				new { Tool = "AttributeToolboxItem", Parent = (ModelElement)this.item, Type = typeof(SOLMEREN.Tools.Dsl.Attribute) },
				new { Tool = "StatefulAttributeToolboxItem", Parent = (ModelElement)this.item, Type = typeof(StatefulAttribute) },
				new { Tool = "ClassOperationToolboxItem", Parent = (ModelElement)this.item, Type = typeof(ClassOperation) },
				new { Tool = "InterfaceOperationToolboxItem", Parent = (ModelElement)this.priced, Type = typeof(InterfaceOperation) },
			};
			foreach (var drop in drops)
			{
				// Single asserts that each merge creates exactly one element; the next two lines
				// check its type and that the parent embeds it.
				ModelElement created = operations.Merge(drop.Parent, Tool(drop.Tool).Prototype).Elements.Single();
				Assert.IsType(drop.Type, created);
				Assert.Same(drop.Parent, DomainClassInfo.FindEmbeddingElement(created));
			}
			// Item and Customer, plus the two classes dropped from the Class and StatefulClass
			// tools.
			Assert.Equal(4, this.ns.Classes.Count);
			// Classes[2] is the first dropped class, and its shape is placed inside the
			// namespace's shape.
			Assert.Same(ShapeOf<NamespaceShape>(this.ns), ShapeOf<ClassShape>(this.ns.Classes[2]).ParentShape);
			// The two attributes dropped on Item show as two entries with empty text.
			Assert.Equal(new[] { "", "" }, Items(ShapeOf<ClassShape>(this.item), "AttributesCompartment"));
			// A parent refuses what it does not embed, and nothing is created.
			int count = this.store.ElementDirectory.AllElements.Count;
			// The model takes namespaces and comments but not classes, so CanMerge is false and
			// Merge returns null.
			Assert.False(operations.CanMerge(this.model, Tool("ClassToolboxItem").Prototype));
			Assert.Null(operations.Merge(this.model, Tool("ClassToolboxItem").Prototype));
			Assert.Null(operations.Merge(this.ns, Tool("AttributeToolboxItem").Prototype));
			Assert.Null(operations.Merge(this.item, Tool("InterfaceOperationToolboxItem").Prototype));
			Assert.Null(operations.Merge(this.priced, Tool("ClassOperationToolboxItem").Prototype));
			// A namespace cannot be dropped on another namespace; only the model embeds
			// namespaces.
			Assert.Null(operations.Merge(this.ns, Tool("NamespaceToolboxItem").Prototype));
			// The element count before and after the refused merges proves that nothing was
			// created.
			Assert.Equal(count, this.store.ElementDirectory.AllElements.Count);
		}

		[Fact]
		public void ConnectActionsCreateLinksBetweenTheRightEnds()
		{
			ClassShape itemShape = ShapeOf<ClassShape>(this.item), customerShape = ShapeOf<ClassShape>(this.customer);
			// Drawn from Customer to Item, the generalization makes Customer a subclass of Item.
			Toolbox toolbox = this.Draw("GeneralizationToolboxItem", customerShape, itemShape);
			Assert.Equal(new[] { this.customer }, this.item.SubClasses.ToArray());
			// The diagram reported the tool as used exactly once.
			Assert.Equal(1, toolbox.Used);
			// The same generalization tool, drawn from a class to an interface, makes the class an
			// implementor of the interface.
			this.Draw("GeneralizationToolboxItem", itemShape, ShapeOf<InterfaceShape>(this.priced));
			Assert.Equal(new[] { this.item }, this.priced.Classes.ToArray());
			this.Draw("AssociationToolboxItem", itemShape, customerShape);
			Assert.Equal(new[] { this.customer }, this.item.Associations.ToArray());
			this.Draw("CommentsReferenceTypesToolboxItem", ShapeOf<CommentBoxShape>(this.comment), ShapeOf<NamespaceShape>(this.ns));
			Assert.Equal(new[] { this.ns }, this.comment.Namespace.ToArray());
			// The link between the comment and the namespace gets a connector running from the
			// comment's box to the namespace's shape.
			CommentConnector commentConnector = ShapeOf<CommentConnector>(CommentReferencesNamespace.GetLinks(this.comment, this.ns).Single());
			Assert.Same(ShapeOf<CommentBoxShape>(this.comment), commentConnector.FromShape);
			Assert.Same(ShapeOf<NamespaceShape>(this.ns), commentConnector.ToShape);
			// The implementation connector runs from the interface to the class, the reverse of
			// the direction in which it was drawn.
			ImplementationConnector implementation = ShapeOf<ImplementationConnector>(InterfaceHasImplementors.GetLinks(this.priced, this.item).Single());
			Assert.Same(ShapeOf<InterfaceShape>(this.priced), implementation.FromShape);
			Assert.Same(itemShape, implementation.ToShape);
		}

		[Fact]
		public void BuildersRefuseWrongEnds()
		{
			// Other is created and the association from Item to Customer is connected in one
			// transaction, before the refusals are checked.
			Class other = null;
			this.InTransaction(() =>
			{
				other = new Class(this.partition) { Name = "Other" };
				this.ns.Classes.Add(other);
				ClassHasAssociatedClassesBuilder.Connect(this.item, this.customer);
			});
			// A class that already is the target of an association accepts no second one.
			Assert.False(ClassHasAssociatedClassesBuilder.CanAcceptSourceAndTarget(other, this.customer));
			// Drawing the refused association makes no link either, so the check covers both the
			// builder and the gesture.
			this.Draw("AssociationToolboxItem", ShapeOf<ClassShape>(other), ShapeOf<ClassShape>(this.customer));
			Assert.Empty(other.Associations);
			// A comment refers to namespaces, classes and interfaces, not to comments.
			Comment second = null;
			this.InTransaction(() => { second = new Comment(this.partition); this.model.Comments.Add(second); });
			Assert.False(CommentBuilder.CanAcceptSourceAndTarget(this.comment, second));
			this.Draw("CommentsReferenceTypesToolboxItem", ShapeOf<CommentBoxShape>(this.comment), ShapeOf<CommentBoxShape>(second));
			// No comment connector exists after the refused drawing; the earlier test's connector
			// is not in this store.
			Assert.Empty(this.store.ElementDirectory.AllElements.OfType<CommentConnector>());
			// An interface is no subclass.
			Assert.False(ClassHasSubClassesBuilder.CanAcceptSourceAndTarget(this.item, this.priced));
		}

		[Fact]
		public void FixUpGivesEachElementAndLinkItsShape()
		{
			NamespaceShape nsShape = ShapeOf<NamespaceShape>(this.ns);
			ClassShape itemShape = ShapeOf<ClassShape>(this.item), customerShape = ShapeOf<ClassShape>(this.customer);
			// Fix-up places namespace shapes and comment boxes directly on the diagram, and class
			// and interface shapes inside their namespace's shape.
			Assert.Same(this.diagram, nsShape.ParentShape);
			Assert.Same(nsShape, itemShape.ParentShape);
			Assert.Same(nsShape, ShapeOf<InterfaceShape>(this.priced).ParentShape);
			Assert.Same(this.diagram, ShapeOf<CommentBoxShape>(this.comment).ParentShape);
			StatefulClass cart = null;
			ClassHasAssociatedClasses association = null;
			this.InTransaction(() =>
			{
				cart = new StatefulClass(this.partition) { Name = "Cart" };
				this.ns.Classes.Add(cart);
				// The association and the generalization are created in code, not drawn, so their
				// connectors come only from the diagram rules.
				association = (ClassHasAssociatedClasses)ClassHasAssociatedClassesBuilder.Connect(this.item, this.customer);
				ClassHasSubClassesBuilder.Connect(this.item, cart);
			});
			// A stateful class gets a shape of its own type.
			Assert.NotNull(ShapeOf<StatefulClassShape>(cart));
			AssociationConnector connector = ShapeOf<AssociationConnector>(association);
			Assert.Same(itemShape, connector.FromShape);
			Assert.Same(customerShape, connector.ToShape);
			// Single holds because this is the only generalization in the store.
			GeneralizationConnector generalization = this.store.ElementDirectory.AllElements.OfType<GeneralizationConnector>().Single();
			Assert.Same(itemShape, generalization.FromShape);
			Assert.Same(ShapeOf<StatefulClassShape>(cart), generalization.ToShape);
			// Changing a role player moves the connector's end; deleting an element removes its shape and connectors.
			this.InTransaction(() => association.Name = "owns");
			Assert.Equal("owns", Text(connector, "Name"));
			// Retargeting the link to Cart moves the connector's end to Cart's shape.
			this.InTransaction(() => association.TargetClass = cart);
			Assert.Same(ShapeOf<StatefulClassShape>(cart), connector.ToShape);
			// Deleting Item removes its shape and both connectors that touch it, while the other
			// end's shape stays.
			this.InTransaction(() => this.item.Delete());
			Assert.True(itemShape.IsDeleted);
			Assert.True(connector.IsDeleted);
			Assert.True(generalization.IsDeleted);
			Assert.False(customerShape.IsDeleted);
		}

		[Fact]
		public void CompartmentsAndDecoratorsFollowTheModel()
		{
			ClassShape itemShape = ShapeOf<ClassShape>(this.item);
			Assert.Equal("Item", Text(itemShape, "Name"));
			Assert.Equal("Shop", Text(ShapeOf<NamespaceShape>(this.ns), "Name"));
			Assert.Equal("note", Text(ShapeOf<CommentBoxShape>(this.comment), "Comment"));
			this.InTransaction(() =>
			{
				// The name change and the new attributes and operations arrive in one transaction,
				// and each compartment reflects them afterwards.
				this.item.Name = "Product";
				foreach (string name in new[] { "a", "b", "c" }) this.item.Attributes.Add(new SOLMEREN.Tools.Dsl.Attribute(this.partition) { Name = name });
				this.item.Operations.Add(new ClassOperation(this.partition) { Name = "Run" });
				this.priced.Operations.Add(new InterfaceOperation(this.partition) { Name = "Price" });
			});
			Assert.Equal("Product", Text(itemShape, "Name"));
			Assert.Equal(new[] { "a", "b", "c" }, Items(itemShape, "AttributesCompartment"));
			Assert.Equal(new[] { "Run" }, Items(itemShape, "OperationsCompartment"));
			Assert.Equal(new[] { "Price" }, Items(ShapeOf<InterfaceShape>(this.priced), "OperationsCompartment"));
			this.InTransaction(() =>
			{
				this.item.Attributes[1].Name = "B";
				// Worked example: after the rename the list is a, B, c; moving index 2 to index 0
				// gives c, a, B.
				this.item.Attributes.Move(2, 0);
				this.item.Operations[0].Delete();
			});
			Assert.Equal(new[] { "c", "a", "B" }, Items(itemShape, "AttributesCompartment"));
			Assert.Empty(Items(itemShape, "OperationsCompartment"));
			// Attributes[0] is now "c". Changing the class on its link moves it to Customer's
			// compartment and out of Item's.
			this.InTransaction(() => ClassHasAttributes.GetLinkToClass(this.item.Attributes[0]).Class = this.customer);
			Assert.Equal(new[] { "c" }, Items(ShapeOf<ClassShape>(this.customer), "AttributesCompartment"));
			Assert.Equal(new[] { "a", "B" }, Items(itemShape, "AttributesCompartment"));
		}

		[Fact]
		public void CompartmentEventsRefreshWhenTheRulesAreOff()
		{
			// With the diagram rules off, the compartment would only refresh through the events
			// that the next line subscribes to.
			SOLMERENToolsDomainModel.DisableDiagramRules(this.store);
			this.diagram.SubscribeCompartmentItemsEvents();
			this.InTransaction(() => this.item.Operations.Add(new ClassOperation(this.partition) { Name = "Run" }));
			Assert.Equal(new[] { "Run" }, Items(ShapeOf<ClassShape>(this.item), "OperationsCompartment"));
		}

		[Fact]
		public void ClosuresWalkWhatTheDomainModelChains()
		{
			SOLMEREN.Tools.Dsl.Attribute attribute = null;
			ClassOperation operation = null;
			ClassHasAssociatedClasses association = null;
			this.InTransaction(() =>
			{
				this.item.Attributes.Add(attribute = new SOLMEREN.Tools.Dsl.Attribute(this.partition) { Name = "a" });
				this.item.Operations.Add(operation = new ClassOperation(this.partition) { Name = "Run" });
				this.priced.Operations.Add(new InterfaceOperation(this.partition) { Name = "Price" });
				association = (ClassHasAssociatedClasses)ClassHasAssociatedClassesBuilder.Connect(this.item, this.customer);
			});
			ClassShape itemShape = ShapeOf<ClassShape>(this.item);
			// The delete closure of Item takes its attributes, its operation, its association
			// link, its shape and the link's connector.
			IList<ModelElement> delete = this.Closure(ClosureType.DeleteClosure, this.item);
			// Assert.Subset checks that every listed element is in the closure; the closure may
			// hold more.
			Assert.Subset(new HashSet<ModelElement>(delete), new HashSet<ModelElement> { this.item, attribute, operation, association, itemShape, ShapeOf<AssociationConnector>(association) });
			// The association's other end and Item's parent namespace are left out.
			Assert.DoesNotContain(this.customer, delete);
			Assert.DoesNotContain(this.ns, delete);
			// The copy closure of the namespace includes the embedding link to Item and Item
			// itself, but no shapes.
			IList<ModelElement> copy = this.Closure(ClosureType.CopyClosure, this.ns);
			Assert.Contains(NamespaceHasClasses.GetLinkToNamespace(this.item), copy);
			Assert.Contains(this.item, copy);
			// Copying a class does not take its parent along.
			Assert.DoesNotContain(this.ns, this.Closure(ClosureType.CopyClosure, this.item));
			Assert.DoesNotContain(itemShape, copy);
			// The store propagates the delete the same way: an element takes what it embeds along, not its parent.
			Assert.DoesNotContain(this.ns, this.Closure(ClosureType.DeleteClosure, this.priced));
			// Deleting the interface removes its operation but leaves the namespace.
			this.InTransaction(() => this.priced.Delete());
			Assert.False(this.ns.IsDeleted);
			Assert.Empty(this.store.ElementDirectory.AllElements.OfType<InterfaceOperation>());
			// Deleting the namespace takes everything it embeds, the association and the shapes
			// with it, but not the model above it.
			this.InTransaction(() => this.ns.Delete());
			Assert.True(this.item.IsDeleted && attribute.IsDeleted && operation.IsDeleted && association.IsDeleted && itemShape.IsDeleted);
			Assert.False(this.model.IsDeleted);
		}

		private IList<ModelElement> Closure(ClosureType type, ModelElement root)
		{
			// The filter comes from the domain model for the given closure type; the walker visits
			// from the root and returns its visits in order.
			IElementVisitorFilter filter = this.store.GetDomainModel<SOLMERENToolsDomainModel>().GetClosureFilter(type, new[] { root });
			ElementWalker walker = new ElementWalker(filter);
			walker.DoVisitElements(new[] { root });
			return walker.Visited;
		}

		/// <summary>A host's toolbox: it hands out the selected item and counts the uses the diagram reports.</summary>
		private sealed class Toolbox : IToolboxService
		{
			/// <summary>
			/// Set by SetSelectedToolboxItem and cleared when the diagram reports the item used.
			/// Only the selection and usage members do anything; the rest return null, false or
			/// nothing.
			/// </summary>
			private ToolboxItem selected;
			public int Used { get; private set; }
			public CategoryNameCollection CategoryNames { get { return new CategoryNameCollection(new string[0]); } }
			public string SelectedCategory { get; set; }
			public ToolboxItem GetSelectedToolboxItem() { return this.selected; }
			public ToolboxItem GetSelectedToolboxItem(IDesignerHost host) { return this.selected; }
			public void SetSelectedToolboxItem(ToolboxItem toolboxItem) { this.selected = toolboxItem; }
			/// <summary>
			/// Counts the use and clears the selection, so one selected tool serves a single
			/// gesture.
			/// </summary>
			public void SelectedToolboxItemUsed() { this.Used++; this.selected = null; }
			public void AddCreator(ToolboxItemCreatorCallback creator, string format) { }
			public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host) { }
			public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host) { }
			public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host) { }
			public void AddToolboxItem(ToolboxItem toolboxItem) { }
			public void AddToolboxItem(ToolboxItem toolboxItem, string category) { }
			public ToolboxItem DeserializeToolboxItem(object serializedObject) { return null; }
			public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host) { return null; }
			public ToolboxItemCollection GetToolboxItems() { return null; }
			public ToolboxItemCollection GetToolboxItems(IDesignerHost host) { return null; }
			public ToolboxItemCollection GetToolboxItems(string category) { return null; }
			public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host) { return null; }
			public bool IsSupported(object serializedObject, IDesignerHost host) { return false; }
			public bool IsSupported(object serializedObject, ICollection filterAttributes) { return false; }
			public bool IsToolboxItem(object serializedObject) { return false; }
			public bool IsToolboxItem(object serializedObject, IDesignerHost host) { return false; }
			public void Refresh() { }
			public void RemoveCreator(string format) { }
			public void RemoveCreator(string format, IDesignerHost host) { }
			public void RemoveToolboxItem(ToolboxItem toolboxItem) { }
			public void RemoveToolboxItem(ToolboxItem toolboxItem, string category) { }
			public object SerializeToolboxItem(ToolboxItem toolboxItem) { return null; }
			public bool SetCursor() { return false; }
		}
	}
}
