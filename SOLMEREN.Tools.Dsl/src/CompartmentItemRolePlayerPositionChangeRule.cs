#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	[RuleOn(typeof(ClassHasAttributes), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(InterfaceHasOperation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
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
		/// <param name="e">Role order change event args</param>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			RolePlayerPositionChanged(e, false);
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
		/// <param name="e">Role order change event args</param>
		/// <param name="repaintOnly">
		/// If true then we simply call Invalidate on the
		/// compartment shape directly. If false then we
		/// initialize the compartment in order to lay it
		/// out from scratch again. The difference between the
		/// two is performance. Layout is more expensive than
		/// repainting.
		/// </param>
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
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
				if (!e.CounterpartDomainRole.IsSource)
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetClassForClassShapeAttributesCompartment((global::SOLMEREN.Tools.Dsl.Attribute)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "AttributesCompartment", repaintOnly);
				}
			}
			if (typeof(ClassHasOperations).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Use a complementary rule to the ElementAddRule to figure out what
				// root the wrapper box item belongs to.
				if (!e.CounterpartDomainRole.IsSource)
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetClassForClassShapeOperationsCompartment((global::SOLMEREN.Tools.Dsl.ClassOperation)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "OperationsCompartment", repaintOnly);
				}
			}
			if (typeof(InterfaceHasOperation).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// Use a complementary rule to the ElementAddRule to figure out what
				// root the wrapper box item belongs to.
				if (!e.CounterpartDomainRole.IsSource)
				{
					System.Collections.ICollection wrappers;
					wrappers = CompartmentItemAddRule.GetInterfaceForInterfaceShapeOperationsCompartment((global::SOLMEREN.Tools.Dsl.InterfaceOperation)e.CounterpartRolePlayer);
					CompartmentItemAddRule.UpdateCompartments(wrappers, typeof(Dsl.InterfaceShape), "OperationsCompartment", repaintOnly);
				}
			}
			#endregion
		}
	}
}
#pragma warning restore 1591
