/*
 * The designer's host, as far as this example goes: it opens a .solmeren model as Visual Studio does,
 * through the package's editor factory, whose document data loads the model and the .diagram beside
 * it; saves it; runs the SOLMERENCodeGenerator custom tool on it and writes the generated .cs beside
 * the model. Argument: the model (default: Notes.solmeren beside the program).
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SOLMEREN.Tools.DslPackage;
using SOLMEREN.Tools.DslPackage.CodeGenerator;

public static class Program
{
	private sealed class GeneratorProgress : IVsGeneratorProgress
	{
		public int GeneratorError(int fWarning, uint dwLevel, string bstrError, uint dwLine, uint dwColumn)
		{
			Console.WriteLine("{0}({1},{2}): {3}", fWarning == 0 ? "error" : "warning", dwLine + 1, dwColumn + 1, bstrError);
			return VSConstants.S_OK;
		}

		public int Progress(uint nComplete, uint nTotal)
		{
			return VSConstants.S_OK;
		}
	}

	public static int Main(string[] args)
	{
		string path = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Notes.solmeren"));

		IVsEditorFactory factory = new SOLMERENToolsEditorFactory(new ServiceContainer());
		IntPtr view, punk;
		string caption;
		Guid commandUI;
		int flags;
		Marshal.ThrowExceptionForHR(factory.CreateEditorInstance(VSConstants.CEF_OPENFILE, path, null, null, VSConstants.VSITEMID_NIL, IntPtr.Zero, out view, out punk, out caption, out commandUI, out flags));
		using (ModelingDocData docData = (ModelingDocData)Marshal.GetObjectForIUnknown(punk))
		{
			Marshal.Release(punk);
			Marshal.ThrowExceptionForHR(docData.LoadDocData(path));
			Console.WriteLine("Opened {0} and {1}", path, File.Exists(path + ".diagram") ? path + ".diagram" : "a new diagram");
			string newName;
			int canceled;
			Marshal.ThrowExceptionForHR(docData.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out newName, out canceled));
			Console.WriteLine("Saved {0} and {0}.diagram", path);
			foreach (SerializationErrorListItem item in docData.ErrorListItems)
			{
				Console.WriteLine(item);
			}
		}

		IVsSingleFileGenerator generator = new SOLMERENCodeGenerator();
		string extension;
		Marshal.ThrowExceptionForHR(generator.DefaultExtension(out extension));
		IntPtr[] output = new IntPtr[1];
		uint size;
		int hr = generator.Generate(path, File.ReadAllText(path), "", output, out size, new GeneratorProgress());
		if (output[0] == IntPtr.Zero)
		{
			Console.WriteLine("The custom tool gave no code.");
			return 1;
		}
		byte[] code = new byte[size];
		Marshal.Copy(output[0], code, 0, (int)size);
		Marshal.FreeCoTaskMem(output[0]);
		string codePath = Path.ChangeExtension(path, extension);
		File.WriteAllBytes(codePath, code);
		Console.WriteLine("Generated {0}", codePath);
		return hr == VSConstants.S_OK ? 0 : 1;
	}
}
