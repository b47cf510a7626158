/*
 * The custom tool that SOLMERENCodeWizard puts on .solmeren items: Visual Studio runs it on the item
 * and writes what it returns into the .cs file beside it. It loads the model from the item's file
 * through SOLMERENToolsSerializationHelper and returns CodeGenerationHelper's code. The messages of
 * the load go to the progress callback; a file that doesn't load gives no output.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell.Interop;
using SOLMEREN.Tools.Dsl;
using SOLMEREN.Tools.Dsl.CodeGenerator;

namespace SOLMEREN.Tools.DslPackage.CodeGenerator
{
    public class SOLMERENCodeGenerator : IVsSingleFileGenerator
    {
        public int DefaultExtension(out string pbstrDefaultExtension)
        {
            pbstrDefaultExtension = ".cs";
            return VSConstants.S_OK;
        }

        public int Generate(string wszInputFilePath, string bstrInputFileContents, string wszDefaultNamespace, IntPtr[] rgbOutputFileContents, out uint pcbOutput, IVsGeneratorProgress pGenerateProgress)
        {
            rgbOutputFileContents[0] = IntPtr.Zero;
            pcbOutput = 0;
            string code = null;
            SerializationResult result = new SerializationResult();
            using (Store store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(SOLMERENToolsDomainModel)))
            {
                Model model = SOLMERENToolsSerializationHelper.Instance.LoadModelAndDiagram(result, store, wszInputFilePath, wszInputFilePath + ".diagram", null, null);
                if (model != null && !result.Failed)
                {
                    code = new CodeGenerationHelper(model).Generate();
                }
            }
            foreach (SerializationMessage message in result)
            {
                if (pGenerateProgress != null)
                {
                    pGenerateProgress.GeneratorError(message.Kind == SerializationMessageKind.Error ? 0 : 1, 0, message.Message, (uint)Math.Max(message.Line - 1, 0), (uint)Math.Max(message.Column - 1, 0));
                }
            }
            if (code == null)
            {
                return VSConstants.E_FAIL;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(code);
            rgbOutputFileContents[0] = Marshal.AllocCoTaskMem(bytes.Length);
            Marshal.Copy(bytes, 0, rgbOutputFileContents[0], bytes.Length);
            pcbOutput = (uint)bytes.Length;
            return VSConstants.S_OK;
        }
    }
}
