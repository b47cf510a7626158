/*
 * Tests the designer's host integration without a running Visual Studio. Models are opened through
 * the editor factory's document data and saved. The SOLMERENCodeGenerator custom tool is run on a
 * model and on a broken file. The code wizard is driven through proxies of the automation objects.
 * The generated code is compiled together with a hand-written part and checked by reflection. Each
 * test gets its own temporary folder, created in the constructor and deleted with its contents in
 * Dispose. CopyModel and WriteBrokenModel put the input files there, and Generate collects the
 * tool's output buffer as a string.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Text;
using Application = Core.solmeren.state.application;
using Microsoft.CSharp;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
using SOLMEREN.Tools.Dsl;
using SOLMEREN.Tools.DslPackage;
using SOLMEREN.Tools.DslPackage.CodeGenerator;
using Xunit;

namespace Dsl.Tests
{
	/// <summary>The designer in its host: the editor factory's document data, the SOLMERENCodeGenerator custom tool and the template wizard.</summary>
	public class HostTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "HostTests-" + Guid.NewGuid().ToString("N"));

		public HostTests()
		{
			Directory.CreateDirectory(this.folder);
		}

		public void Dispose()
		{
			Directory.Delete(this.folder, true);
		}

		private string CopyModel(string name)
		{
			// The model and its .diagram file must both sit in a Models folder beside the test
			// assembly; File.Copy throws if either is missing.
			string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Models", name);
			string target = Path.Combine(this.folder, name);
			File.Copy(source, target);
			File.Copy(source + ".diagram", target + ".diagram");
			return target;
		}

		/// <summary>Writes a model file that ends in the middle of its XML.</summary>
		private string WriteBrokenModel()
		{
			string path = Path.Combine(this.folder, "Broken.solmeren");
			File.WriteAllText(path, "<model xmlns=\"http://schemas.microsoft.com/dsltools/SOLMERENTools\" dslVersion=\"1.0.0.0\"><namespaces>");
			return path;
		}

		/// <summary>Opens a file as Visual Studio does: the editor factory makes the document data, which then loads the file.</summary>
		private static ModelingDocData Open(string path)
		{
			ModelingDocData docData = Create(path);
			Assert.Equal(VSConstants.S_OK, docData.LoadDocData(path));
			return docData;
		}

		private static ModelingDocData Create(string path)
		{
			IVsEditorFactory factory = new SOLMERENToolsEditorFactory(new ServiceContainer());
			IntPtr view, punk;
			string caption;
			Guid commandUI;
			int flags;
			// CEF_OPENFILE with no hierarchy or item id; the factory hands back the document data
			// as an IUnknown pointer in punk.
			Assert.Equal(VSConstants.S_OK, factory.CreateEditorInstance(VSConstants.CEF_OPENFILE, path, null, null, VSConstants.VSITEMID_NIL, IntPtr.Zero, out view, out punk, out caption, out commandUI, out flags));
			ModelingDocData docData = (ModelingDocData)Marshal.GetObjectForIUnknown(punk);
			// The IUnknown pointer that came out of the call holds a reference of its own. It is
			// released once the managed object has been obtained from it.
			Marshal.Release(punk);
			return docData;
		}

		private sealed class GeneratorProgress : IVsGeneratorProgress
		{
			public readonly List<string> Errors = new List<string>();

			public int GeneratorError(int fWarning, uint dwLevel, string bstrError, uint dwLine, uint dwColumn)
			{
				// Only errors are kept; a call with a nonzero fWarning is a warning and is
				// ignored.
				if (fWarning == 0) this.Errors.Add(bstrError);
				return VSConstants.S_OK;
			}

			public int Progress(uint nComplete, uint nTotal)
			{
				return VSConstants.S_OK;
			}
		}

		private static int Generate(string path, GeneratorProgress progress, out string code)
		{
			IntPtr[] output = new IntPtr[1];
			uint size;
			// The generator writes its result into a COM task-memory buffer and sets size to its
			// length in bytes.
			int hr = new SOLMERENCodeGenerator().Generate(path, File.ReadAllText(path), "", output, out size, progress);
			code = null;
			// Without a buffer there is no code: code stays null and only the result code is
			// returned.
			if (output[0] == IntPtr.Zero) return hr;
			byte[] bytes = new byte[size];
			Marshal.Copy(output[0], bytes, 0, bytes.Length);
			// The buffer is freed after it has been copied, because ownership passed to this
			// caller.
			Marshal.FreeCoTaskMem(output[0]);
			code = Encoding.UTF8.GetString(bytes);
			return hr;
		}

		[Fact]
		public void DocDataOfTheEditorFactoryLoadsAndSavesModelWithItsDiagram()
		{
			string path = this.CopyModel("Shop.solmeren");
			string diagramText = File.ReadAllText(path + ".diagram");
			using (ModelingDocData docData = Open(path))
			{
				Model model = Assert.IsType<Model>(docData.RootElement);
				Assert.Equal("Shop", model.Name);
				Assert.Single(PresentationViewsSubject.GetPresentation(model).OfType<ClassDiagram>());
				using (Transaction transaction = docData.Store.TransactionManager.BeginTransaction("Rename"))
				{
					model.Namespaces[0].Name = "Shop.Main";
					transaction.Commit();
				}
				string newName;
				int canceled;
				Assert.Equal(VSConstants.S_OK, docData.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out newName, out canceled));
			}
			// Only a namespace name changed, so the diagram file is written back as it was, apart
			// from trailing white space.
			Assert.Equal(diagramText.TrimEnd(), File.ReadAllText(path + ".diagram").TrimEnd());
			using (ModelingDocData reopened = Open(path))
			{
				Assert.Equal("Shop.Main", ((Model)reopened.RootElement).Namespaces[0].Name);
			}
		}

		[Fact]
		public void DocDataOfAFileThatDoesNotLoadFailsAndListsItsErrors()
		{
			string broken = this.WriteBrokenModel();
			using (ModelingDocData docData = Create(broken))
			{
				// Loading fails with an exception, leaves no root element and records at least one
				// error in the error list.
				Assert.Throws<InvalidOperationException>(() => docData.LoadDocData(broken));
				Assert.Null(docData.RootElement);
				Assert.Contains(docData.ErrorListItems, item => item.SerializationMessage.Kind == SerializationMessageKind.Error);
			}
		}

		[Fact]
		public void CustomToolGeneratesCodeOfAModelAndReportsAFileThatDoesNotLoad()
		{
			GeneratorProgress progress = new GeneratorProgress();
			string code;
			Assert.Equal(VSConstants.S_OK, Generate(this.CopyModel("Shop.solmeren"), progress, out code));
			Assert.Empty(progress.Errors);
			Assert.Contains("public partial class Cart", code);
			Assert.Contains("global::Core.solmeren.state.application.StatefulComponent(\"count\")]", code);

			string broken = this.WriteBrokenModel();
			// The same progress object is reused. It held no errors after the first run, so any
			// error now comes from the broken file.
			Assert.Equal(VSConstants.E_FAIL, Generate(broken, progress, out code));
			Assert.Null(code);
			Assert.NotEmpty(progress.Errors);
		}

		/// <summary>A transparent proxy of an EnvDTE interface whose calls go to the given function (method name, arguments).</summary>
		private sealed class Automation : RealProxy
		{
			private readonly Func<string, object[], object> call;

			private Automation(Type type, Func<string, object[], object> call) : base(type)
			{
				this.call = call;
			}

			public static T Of<T>(Func<string, object[], object> call)
			{
				return (T)new Automation(typeof(T), call).GetTransparentProxy();
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage message = (IMethodCallMessage)msg;
				// Every call on the proxy, including property getters named like get_Name, goes to
				// the function; its result is returned as the call's return value.
				return new ReturnMessage(this.call(message.MethodName, message.Args), null, 0, message.LogicalCallContext, message);
			}
		}

		/// <summary>Runs the wizard on a project item of the given name and returns its CustomTool property afterwards.</summary>
		private static object RunWizard(string itemName)
		{
			// Starts as "" and changes only if the wizard sets the property's value.
			object customTool = "";
			EnvDTE.Property property = Automation.Of<EnvDTE.Property>((name, args) =>
			{
				if (name == "set_Value") customTool = args[0];
				return name == "get_Name" ? "CustomTool" : name == "get_Value" ? customTool : null;
			});
			// Any call on the collection returns an enumerator over the single property.
			EnvDTE.Properties properties = Automation.Of<EnvDTE.Properties>((name, args) => new object[] { property }.GetEnumerator());
			// The item answers get_Name with the given name and every other call with the property
			// collection.
			EnvDTE.ProjectItem item = Automation.Of<EnvDTE.ProjectItem>((name, args) => name == "get_Name" ? itemName : (object)properties);
			((IWizard)new SOLMERENCodeWizard()).ProjectItemFinishedGenerating(item);
			return property.Value;
		}

		[Fact]
		public void WizardSetsTheCustomToolOnSolmerenItemsOnly()
		{
			Assert.Equal("SOLMERENCodeGenerator", RunWizard("Shop.solmeren"));
			// For a file that is not a .solmeren model, the property keeps its empty value.
			Assert.Equal("", RunWizard("Shop.cs"));
		}

		/// <summary>The part of the generated class that its programmer writes: the class is a SOLMEREN application.</summary>
		private const string ApplicationPart = @"
namespace Notes
{
	public partial class NoteApplication : Core.solmeren.state.application.SOLMERENApplication
	{
		public override string FriendlyApplicationName { get { return ""Notes""; } }
	}
}";

		[Fact]
		public void GeneratedCodeCompilesAgainstCoreAndItsStatefulComponentsAreFound()
		{
			string code;
			Assert.Equal(VSConstants.S_OK, Generate(this.CopyModel("Notes.solmeren"), new GeneratorProgress(), out code));
			// The generated code is compiled against the framework assemblies it uses and the
			// assembly that defines SOLMERENApplication.
			CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", typeof(Application.SOLMERENApplication).Assembly.Location });
			parameters.GenerateInMemory = true;
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, code, ApplicationPart);
			// Warnings are allowed; each error is listed as text, so a failure shows what did not
			// compile.
			Assert.Empty(results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ToString()));

			Assert.Equal("notes", results.CompiledAssembly.GetCustomAttribute<Application.StatefulNamespace>().Identifier);
			Type type = results.CompiledAssembly.GetType("Notes.NoteApplication");
			Assert.NotNull(type.GetCustomAttribute<Application.StatefulApplication>());
			// The application's own discovery, run on an instance that is not started (starting registers it with a registry).
			Application.SOLMERENApplication application = (Application.SOLMERENApplication)FormatterServices.GetUninitializedObject(type);
			// The discovery method is not public, so it is reached by reflection.
			typeof(Application.SOLMERENApplication).GetMethod("discoverStatefulComponents", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(application, null);
			// Sorted, so the check does not depend on the order in which discovery finds the
			// components.
			Assert.Equal(new string[] { "pinned", "text" }, application.getAllStateIds().OrderBy(id => id));
			Assert.Equal("False", application.getStateComponent("pinned"));
		}
	}
}
