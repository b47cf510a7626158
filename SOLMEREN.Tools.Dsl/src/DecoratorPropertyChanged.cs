/*
 * When the Name property of a ClassHasAssociatedClasses link changes, finds the association
 * connector's "Name" decorator and has it refresh every shape hosting that link, so the connector
 * label shows the new value.
 */
#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;
using Diagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	[RuleOn(typeof(ClassHasAssociatedClasses), InitiallyDisabled = true)]
	internal sealed class DecoratorPropertyChanged : ChangeRule
	{
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			#region applyAdditionalFixups
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}
			if (ClassHasAssociatedClasses.NameDomainPropertyId == e.DomainProperty.Id)
			{
				Diagrams.Decorator decorator = AssociationConnector.FindAssociationConnectorDecorator("Name");
				// A missing decorator leaves the change unshown, with no error.
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, ClassHasAssociatedClasses.DomainClassId);
				} 				
			} 			
			#endregion
		}
	}
}
#pragma warning restore 1591
