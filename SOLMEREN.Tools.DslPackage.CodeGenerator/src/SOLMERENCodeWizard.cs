/*
 * A Visual Studio template wizard that assigns "SOLMERENCodeGenerator" as the custom tool for each
 * generated item whose name ends in ".solmeren". It also approves every template file for adding,
 * and its other wizard hooks do nothing.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;

namespace SOLMEREN.Tools.DslPackage.CodeGenerator
{
    public class SOLMERENCodeWizard : IWizard
    {
        public SOLMERENCodeWizard()
        {
        }

        void IWizard.BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        void IWizard.ProjectFinishedGenerating(Project project)
        {
        }

        void IWizard.ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
            // The suffix check is case-sensitive, so a name ending in ".SOLMEREN" keeps its
            // existing custom tool.
            if(projectItem != null && projectItem.Name.EndsWith(".solmeren"))
            {
                // Only a property named exactly "CustomTool" is changed.
                foreach (Property property in projectItem.Properties)
                {
                    if(property.Name == "CustomTool")
                    {
                        property.Value = "SOLMERENCodeGenerator";
                    }
                }
            }
        }

        void IWizard.RunFinished()
        {
        }

        void IWizard.RunStarted(Object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, Object[] customParams)
        {
        }

        bool IWizard.ShouldAddProjectItem(string filePath)
        {
            // Approving every path means no template file is ever skipped.
            return true;
        }
    }
}
