/*
 * Stand-in for Visual Studio's template wizard interface (Microsoft.VisualStudio.TemplateWizard, not
 * served by a registry), written from its one implementer, SOLMERENCodeWizard (002): the calls that
 * Visual Studio makes on a wizard while it adds a project or item from a template.
 */
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.TemplateWizard
{
	/// <summary>How the template that runs the wizard is being added.</summary>
	public enum WizardRunKind
	{
	}

	/// <summary>The calls that the host makes on a template wizard.</summary>
	public interface IWizard
	{
		void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);
		void ProjectFinishedGenerating(Project project);
		void ProjectItemFinishedGenerating(ProjectItem projectItem);
		bool ShouldAddProjectItem(string filePath);
		void BeforeOpeningFile(ProjectItem projectItem);
		void RunFinished();
	}
}
