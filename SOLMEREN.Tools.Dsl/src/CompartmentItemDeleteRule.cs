#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	[RuleOn(typeof(ClassHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(InterfaceHasOperation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasAttributes), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		/// <summary>
		/// This method is called when an element is deleted from the
		/// model.&#160; If the deleted element is related to one or 
		/// more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the deleted presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Delete event args containing the element in question</param>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ElementDeleted(e, false);
		}
		
		/// <summary>
		/// This method is called when an element is deleted from the
		/// model.&#160; If the deleted element is related to one or 
		/// more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the deleted presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Delete event args containing the element in question</param>
		/// <param name="repaintOnly">
		/// If true then we simply call Invalidate on the
		/// compartment shape directly. If false then we
		/// initialize the compartment in order to lay it
		/// out from scratch again. The difference between the
		/// two is performance. Layout is more expensive than
		/// repainting.
		/// </param>
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}

			#region applyAdditionalFixups
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.ClassHasAttributes)
			{
				System.Collections.ICollection wrappers;
				wrappers = CompartmentItemAddRule.GetClassForClassShapeAttributesCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.ClassHasAttributes)e.ModelElement));
				CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "AttributesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.ClassHasOperations)
			{
				System.Collections.ICollection wrappers;
				wrappers = CompartmentItemAddRule.GetClassForClassShapeOperationsCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.ClassHasOperations)e.ModelElement));
				CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "OperationsCompartment", repaintOnly);
			}
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.InterfaceHasOperation)
			{
				System.Collections.ICollection wrappers;
				wrappers = CompartmentItemAddRule.GetInterfaceForInterfaceShapeOperationsCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.InterfaceHasOperation)e.ModelElement));
				CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.InterfaceShape), "OperationsCompartment", repaintOnly);
			}
			#endregion
		}
	}
}
#pragma warning restore 1591
