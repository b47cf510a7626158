#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	[RuleOn(typeof(InterfaceHasOperation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasAttributes), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// <summary>
		/// This method is called when a relationship for an element
		/// is changed.&#160; If the relationship is connected to 
		/// one or more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the new presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Role change event args containing the role of the relationship in question</param>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			RolePlayerChanged(e, false);
		}
		
		/// <summary>
		/// This method is called when a relationship for an element
		/// is changed.&#160; If the relationship is connected to 
		/// one or more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the new presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Role change event args containing the role of the relationship in question</param>
		/// <param name="repaintOnly">
		/// If true then we simply call Invalidate on the
		/// compartment shape directly. If false then we
		/// initialize the compartment in order to lay it
		/// out from scratch again. The difference between the
		/// two is performance. Layout is more expensive than
		/// repainting.
		/// </param>
		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}
			#region applyAdditionalFixups
			if (typeof(ClassHasAttributes).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Use a complementary rule to the ElementAddRule to figure out what
				// root the wrapper box item belongs to.
				if (e.DomainRole.IsSource)
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetClassForClassShapeAttributesCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.ClassHasAttributes)e.ElementLink));
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "AttributesCompartment", repaintOnly);
					CompartmentItemAddRule.UpdateCompartments(new ModelElement[] { e.OldRolePlayer }, typeof(Dsl.ClassShape), "AttributesCompartment", repaintOnly);
				}
				else
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetClassForClassShapeAttributesCompartment((global::SOLMEREN.Tools.Dsl.Attribute)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "AttributesCompartment", repaintOnly);
	
				}
			}
			if (typeof(ClassHasOperations).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Use a complementary rule to the ElementAddRule to figure out what
				// root the wrapper box item belongs to.
				if (e.DomainRole.IsSource)
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetClassForClassShapeOperationsCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.ClassHasOperations)e.ElementLink));
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "OperationsCompartment", repaintOnly);
					CompartmentItemAddRule.UpdateCompartments(new ModelElement[] { e.OldRolePlayer }, typeof(Dsl.ClassShape), "OperationsCompartment", repaintOnly);
				}
				else
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetClassForClassShapeOperationsCompartment((global::SOLMEREN.Tools.Dsl.ClassOperation)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "OperationsCompartment", repaintOnly);
	
				}
			}
			if (typeof(InterfaceHasOperation).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Use a complementary rule to the ElementAddRule to figure out what
				// root the wrapper box item belongs to.
				if (e.DomainRole.IsSource)
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetInterfaceForInterfaceShapeOperationsCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.InterfaceHasOperation)e.ElementLink));
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.InterfaceShape), "OperationsCompartment", repaintOnly);
					CompartmentItemAddRule.UpdateCompartments(new ModelElement[] { e.OldRolePlayer }, typeof(Dsl.InterfaceShape), "OperationsCompartment", repaintOnly);
				}
				else
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetInterfaceForInterfaceShapeOperationsCompartment((global::SOLMEREN.Tools.Dsl.InterfaceOperation)e.NewRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.InterfaceShape), "OperationsCompartment", repaintOnly);
	
				}
			}
			#endregion
		}
	}
}
#pragma warning restore 1591
