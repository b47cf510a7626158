/*
 * Tests that .solmeren models and their .diagram files load and save through
 * SOLMERENToolsSerializationHelper, using the Shop model copied from the Models folder next to the
 * test binary. Each test copies or writes its files into a private temporary folder, loads them
 * into a new Store, and checks the SerializationResult messages along with the loaded elements and
 * shapes. AssertShop is the shared check of the Shop model's contents, so every test that reaches
 * a usable model holds it to the same expectations. Failure cases check that an error leaves no
 * model elements in the store, and that a warning still lets the model open.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using SOLMEREN.Tools.Dsl;
using Xunit;

namespace Dsl.Tests
{
	/// <summary>Loading and saving .solmeren models and their .diagram files through SOLMERENToolsSerializationHelper.</summary>
	public class SerializationTests : IDisposable
	{
		/// <summary>
		/// The folder name carries a new Guid, and xUnit builds a new instance of this class for
		/// each test, so every test works in its own empty folder.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "DslTests-" + Guid.NewGuid().ToString("N"));

		public SerializationTests()
		{
			Directory.CreateDirectory(this.folder);
		}

		public void Dispose()
		{
			// Deletes recursively, so the copied models, their diagrams and any saved files are
			// removed together after each test.
			Directory.Delete(this.folder, true);
		}

		private static Store NewStore()
		{
			// The store needs both domain models, because diagrams and shapes come from the core
			// design surface model and the Shop elements come from the tool's model.
			Store store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(SOLMERENToolsDomainModel));
			// Diagram rules are turned on before any load, and the shape assertions in these tests
			// rely on a store set up this way.
			SOLMERENToolsDomainModel.EnableDiagramRules(store);
			return store;
		}

		/// <summary>Copies a model of Models/ (and its .diagram when asked) into the test folder and returns the model's path there.</summary>
		private string CopyModel(string name, bool withDiagram)
		{
			string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Models", name);
			string target = Path.Combine(this.folder, name);
			// File.Copy without overwrite throws if the target exists; the per-test folder keeps
			// targets unique.
			File.Copy(source, target);
			// The diagram is found by appending ".diagram" to the model's path, which is the same
			// convention Load uses.
			if (withDiagram) File.Copy(source + ".diagram", target + ".diagram");
			return target;
		}

		private static Model Load(Store store, string path, SerializationResult result)
		{
			// The diagram path is always derived from the model path, so a missing or broken
			// diagram file is tested simply by not copying it or by overwriting it.
			return SOLMERENToolsSerializationHelper.Instance.LoadModelAndDiagram(result, store, path, path + ".diagram", null, null);
		}

		private static string Messages(SerializationResult result)
		{
			// Used as the message of Assert.False(result.Failed, ...), so a failing test shows
			// everything the serializer reported.
			return string.Join(Environment.NewLine, result.Select(m => m.ToString()));
		}

		private static ClassDiagram DiagramOf(Model model)
		{
			// Single() throws unless the model has exactly one presentation, which makes every
			// caller also assert that a single diagram exists.
			return (ClassDiagram)PresentationViewsSubject.GetPresentation(model).Single();
		}

		private static T Find<T>(Store store, string id) where T : ModelElement
		{
			// The cast throws if the element under that id has a different type, so Find also
			// checks the element's class, for example StatefulClass for the cart.
			return (T)store.ElementDirectory.GetElement(new Guid(id));
		}

		/// <summary>Checks every element and link of Models/Shop.solmeren.</summary>
		private static void AssertShop(Model model)
		{
			Store store = model.Store;
			Assert.Equal("Shop", model.Name);
			// Namespace order matters: index 0 must be the plain namespace and index 1 the
			// stateful one.
			Assert.Equal(2, model.Namespaces.Count);
			Namespace core = model.Namespaces[0];
			Assert.IsNotType<StatefulNamespace>(core);
			Assert.Equal("Shop.Core", core.Name);
			StatefulNamespace state = Assert.IsType<StatefulNamespace>(model.Namespaces[1]);
			Assert.Equal("Shop.State", state.Name);
			Assert.Equal("shopState", state.Identifier);

			Class item = Find<Class>(store, "00000000-0000-0000-0000-000000000010");
			StatefulClass cart = Find<StatefulClass>(store, "00000000-0000-0000-0000-000000000011");
			Class customer = Find<Class>(store, "00000000-0000-0000-0000-000000000012");
			// Assert.Equal on arrays compares in order, so this also checks that the classes keep
			// the order item, cart, customer.
			Assert.Equal(new Class[] { item, cart, customer }, core.Classes.ToArray());
			Assert.Equal("Item", item.Name);
			Assert.True(item.Abstract);
			Assert.False(item.Sealed);
			Assert.Equal(ModifierTypeDecl.Public, item.Modifier);
			Assert.Equal(ModifierTypeDecl.Internal, customer.Modifier);
			SOLMEREN.Tools.Dsl.Attribute price = item.Attributes.Single();
			Assert.Equal(new[] { "int", "price", "in cents" }, new[] { price.Type, price.Name, price.Description });
			ClassOperation describe = item.Operations.Single();
			Assert.Equal(new[] { "string", "Describe", "int width" }, new[] { describe.Type, describe.Name, describe.Parameters });

			Assert.Equal("cart", cart.Identifier);
			Assert.True(cart.Sealed);
			StatefulAttribute count = Assert.IsType<StatefulAttribute>(cart.Attributes.Single());
			Assert.Equal("count", count.Identifier);
			// The cart is a subclass of the item, and owner is an association from the item to the
			// customer.
			Assert.Equal(new Class[] { cart }, item.SubClasses.ToArray());
			ClassHasAssociatedClasses owner = ClassHasAssociatedClasses.GetLinksToAssociations(item).Single();
			Assert.Equal("owner", owner.Name);
			Assert.Same(customer, owner.TargetClass);

			Interface priced = Find<Interface>(store, "00000000-0000-0000-0000-000000000020");
			Assert.Equal(new Interface[] { priced }, core.Interfaces.ToArray());
			InterfaceOperation priceOperation = priced.Operations.Single();
			Assert.Equal(new[] { "int", "Price", "total" }, new[] { priceOperation.Type, priceOperation.Name, priceOperation.Description });
			Assert.Equal(new Class[] { item }, priced.Classes.ToArray());

			Comment comment = model.Comments.Single();
			Assert.Equal("Core types", comment.Text);
			Assert.Equal(new Namespace[] { core }, comment.Namespace.ToArray());
			Assert.Equal(new Class[] { customer }, comment.classes.ToArray());
			Assert.Equal(new Interface[] { priced }, comment.interfaces.ToArray());
		}

		[Fact]
		public void LoadReadsModelAndItsDiagram()
		{
			string path = this.CopyModel("Shop.solmeren", true);
			Store store = NewStore();
			SerializationResult result = new SerializationResult();

			Model model = Load(store, path, result);

			Assert.False(result.Failed, Messages(result));
			AssertShop(model);
			ClassDiagram diagram = DiagramOf(model);
			Class item = Find<Class>(store, "00000000-0000-0000-0000-000000000010");
			ShapeElement itemShape = (ShapeElement)PresentationViewsSubject.GetPresentation(item).Single();
			// The shape keeps the id given in the diagram file, which shows that the shape was
			// read rather than newly made.
			Assert.Equal(new Guid("00000000-0000-0000-0000-000000000101"), itemShape.Id);
			Assert.Same(diagram, itemShape.Diagram);
		}

		[Fact]
		public void MalformedFileIsReportedWithoutThrowing()
		{
			string path = Path.Combine(this.folder, "Broken.solmeren");
			// The XML stops inside an open namespace element, so parsing fails partway through the
			// document.
			File.WriteAllText(path, "<?xml version=\"1.0\"?>\n<model xmlns=\"http://schemas.microsoft.com/dsltools/SOLMERENTools\" dslVersion=\"1.0.0.0\" Id=\"00000000-0000-0000-0000-000000000001\">\n  <namespaces>\n    <namespace Id=\"00000000-0000-0000-0000-000000000002\" name=\"A\">\n");
			Store store = NewStore();
			SerializationResult result = new SerializationResult();

			Model model = Load(store, path, result);

			Assert.Null(model);
			Assert.True(result.Failed);
			// Single requires exactly one error message, and its Location must be the model file.
			SerializationMessage error = result.Single(m => m.Kind == SerializationMessageKind.Error);
			Assert.Equal(path, error.Location);
			// A failed load must leave no Model in the store, not even a partly built one.
			Assert.Empty(store.ElementDirectory.FindElements<Model>());
		}

		[Fact]
		public void SavedFilesLoadBackWithNothingLost()
		{
			string path = this.CopyModel("Shop.solmeren", true);
			SerializationResult result = new SerializationResult();
			// One result collects messages from this load, the save, the reload and the second
			// save, so the Failed check below covers all four.
			Model model = Load(NewStore(), path, result);
			string savedPath = Path.Combine(this.folder, "Saved.solmeren");

			SOLMERENToolsSerializationHelper.Instance.SaveModelAndDiagram(result, model, savedPath, DiagramOf(model), savedPath + ".diagram", Encoding.UTF8, false);
			// Reloading into a new store means every element checked afterwards came from the
			// saved files.
			Model reloaded = Load(NewStore(), savedPath, result);

			Assert.False(result.Failed, Messages(result));
			AssertShop(reloaded);
			// Diagram shape ids must survive the round trip, in the same order.
			Assert.Equal(DiagramOf(model).NestedChildShapes.Select(s => s.Id), DiagramOf(reloaded).NestedChildShapes.Select(s => s.Id));
			string againPath = Path.Combine(this.folder, "Again.solmeren");
			SOLMERENToolsSerializationHelper.Instance.SaveModelAndDiagram(result, reloaded, againPath, DiagramOf(reloaded), againPath + ".diagram", Encoding.UTF8, false);
			// Saving the reloaded model again must give the same text as the first save, both for
			// the model and for the diagram.
			Assert.Equal(File.ReadAllText(savedPath), File.ReadAllText(againPath));
			Assert.Equal(File.ReadAllText(savedPath + ".diagram"), File.ReadAllText(againPath + ".diagram"));
		}

		[Fact]
		public void ModelWithoutDiagramGetsNewDiagram()
		{
			// No .diagram is copied, so the load has only the model file to work from.
			string path = this.CopyModel("Shop.solmeren", false);
			Store store = NewStore();
			SerializationResult result = new SerializationResult();

			Model model = Load(store, path, result);

			Assert.False(result.Failed, Messages(result));
			ClassDiagram diagram = DiagramOf(model);
			Class item = Find<Class>(store, "00000000-0000-0000-0000-000000000010");
			ShapeElement itemShape = (ShapeElement)PresentationViewsSubject.GetPresentation(item).Single();
			// The item still gets a shape, and that shape sits on the model's single diagram.
			Assert.Same(diagram, itemShape.Diagram);
		}

		[Theory]
		[InlineData("dslVersion=\"1.0.0.0\"", "dslVersion=\"2.0.0.0\"", "2.0.0.0")]
		[InlineData("<classMoniker Id=\"00000000-0000-0000-0000-000000000010\" />", "<classMoniker Id=\"00000000-0000-0000-0000-0000000000aa\" />", "00000000-0000-0000-0000-0000000000aa")]
		public void WrongVersionOrMonikerFailsTheLoad(string original, string replacement, string reported)
		{
			string path = this.CopyModel("Shop.solmeren", true);
			File.WriteAllText(path, File.ReadAllText(path).Replace(original, replacement));
			Store store = NewStore();
			SerializationResult result = new SerializationResult();

			Model model = Load(store, path, result);

			Assert.Null(model);
			Assert.True(result.Failed);
			Assert.Contains(result, m => m.Kind == SerializationMessageKind.Error && m.Message.Contains(reported));
			// No Class may be left in the store, so a failed load puts in none of the elements it
			// read.
			Assert.Empty(store.ElementDirectory.FindElements<Class>());
		}

		[Fact]
		public void UnreadableDiagramIsReplacedAndTheModelStillOpens()
		{
			string path = this.CopyModel("Shop.solmeren", true);
			// The diagram text ends with unclosed elements, while the model file stays intact.
			File.WriteAllText(path + ".diagram", "<classDiagram dslVersion=\"1.0.0.0\"><nestedChildShapes>");
			Store store = NewStore();
			SerializationResult result = new SerializationResult();

			Model model = Load(store, path, result);

			Assert.False(result.Failed, Messages(result));
			// The diagram problem is only a warning located at the diagram file, and it does not
			// fail the load.
			Assert.Contains(result, m => m.Kind == SerializationMessageKind.Warning && m.Location == path + ".diagram");
			AssertShop(model);
			Class item = Find<Class>(store, "00000000-0000-0000-0000-000000000010");
			ShapeElement itemShape = (ShapeElement)PresentationViewsSubject.GetPresentation(item).Single();
			Assert.Same(DiagramOf(model), itemShape.Diagram);
		}

		[Fact]
		public void UnknownElementIsSkippedWithAWarning()
		{
			string path = this.CopyModel("Shop.solmeren", false);
			// string.Replace inserts the unknown colour element before each subClasses element in
			// the file.
			File.WriteAllText(path, File.ReadAllText(path).Replace("<subClasses>", "<colour value=\"red\" /><subClasses>"));
			SerializationResult result = new SerializationResult();

			Model model = Load(NewStore(), path, result);

			Assert.False(result.Failed, Messages(result));
			Assert.Contains(result, m => m.Kind == SerializationMessageKind.Warning && m.Message.Contains("colour"));
			// Skipping the unknown element must not disturb anything else in the model.
			AssertShop(model);
		}
	}
}
