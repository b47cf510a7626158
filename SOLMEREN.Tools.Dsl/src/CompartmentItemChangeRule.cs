#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	[RuleOn(typeof(Attribute), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassOperation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(InterfaceOperation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// <summary>
		/// This method is called when an element is changed in the model.&#160;
		/// If the changed element is related to one or 
		/// more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the changed presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Change event args containing the element in question</param>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ElementPropertyChanged(e, false);
		}
		
		/// <summary>
		/// This method is called when an element is changed in the model.&#160;
		/// If the changed element is related to one or 
		/// more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the changed presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Change event args containing the element in question</param>
		/// <param name="repaintOnly">
		/// If true then we simply call Invalidate on the
		/// compartment shape directly. If false then we
		/// initialize the compartment in order to lay it
		/// out from scratch again. The difference between the
		/// two is performance. Layout is more expensive than
		/// repainting.
		/// </param>
		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}

			#region applyAdditionalFixups
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.Attribute &&
				e.DomainProperty.Id == Attribute.NameDomainPropertyId)
			{
				System.Collections.ICollection wrappers;
				wrappers = CompartmentItemAddRule.GetClassForClassShapeAttributesCompartment(((global::SOLMEREN.Tools.Dsl.Attribute)e.ModelElement));
				CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "AttributesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.ClassOperation &&
				e.DomainProperty.Id == ClassOperation.NameDomainPropertyId)
			{
				System.Collections.ICollection wrappers;
				wrappers = CompartmentItemAddRule.GetClassForClassShapeOperationsCompartment(((global::SOLMEREN.Tools.Dsl.ClassOperation)e.ModelElement));
				CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "OperationsCompartment", repaintOnly);
			}
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.InterfaceOperation &&
				e.DomainProperty.Id == InterfaceOperation.NameDomainPropertyId)
			{
				System.Collections.ICollection wrappers;
				wrappers = CompartmentItemAddRule.GetInterfaceForInterfaceShapeOperationsCompartment(((global::SOLMEREN.Tools.Dsl.InterfaceOperation)e.ModelElement));
				CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.InterfaceShape), "OperationsCompartment", repaintOnly);
			}
			#endregion
		}
	}
}
#pragma warning restore 1591
