namespace SOLMEREN.Tools.Dsl
{
	using System;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	#region SOLMERENToolsCopyClosureBase class
	/// <summary>
	/// Use this class as the base class rather than SOLMERENToolsCopyClosure, if you
	/// need to define any customizations to extend the behavior of copy-closure
	/// for copying or cloning elements in code
	/// </summary>
	public class SOLMERENToolsCopyClosureBase : IElementVisitorFilter
	{
		private System.Collections.Generic.Dictionary<System.Guid, bool> domainRoles;

		#region Constructor

		/// <summary>
		/// Default constructor, which will initialize the DomainRoles table with the
		/// default set of DomainRoles.
		/// </summary>
		public SOLMERENToolsCopyClosureBase()
		{
			DomainRoles.Add(NamespaceHasClasses.ClassDomainRoleId, true);
			DomainRoles.Add(NamespaceHasInterfaces.InterfaceDomainRoleId, true);
			DomainRoles.Add(ModelHasNamespaces.NamespaceDomainRoleId, true);
			DomainRoles.Add(ModelHasComments.CommentDomainRoleId, true);
		}
		#endregion // Constructor

		#region IElementVisitorFilter Members

		/// <summary>
		/// Given a source element and a relationship from it to a target element, this method
		/// checks whether the walker should traverse the relationship by checking its DomainRoleInfo
		/// array. Called by the provided copy closure.
		/// Implements IElementVisitorFilter.ShouldVisitRelationship.
		/// </summary>
		/// <param name="walker">The ElementWalker performing the traversal of the models.</param>
		/// <param name="sourceElement">The element being visited, the source element for any links being tested.</param>
		/// <param name="sourceRoleInfo">The role on the source side of the relationship.</param>
		/// <param name="domainRelationshipInfo">
		/// The type of relationship being tested.
		/// This can be null when processing an external relationshipr, in which case ShouldVisitRolePlayer and DidVisitRelationship will not be called.
		/// </param>
		/// <param name="targetRelationship">The target relationship.</param>
		/// <returns>VisitorFilterResult.Yes if the relationship should be traversed, VisitorFilterResult.DoNotCare if it should not.</returns>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return DomainRoles.ContainsKey(sourceRoleInfo.OppositeDomainRole.Id) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		/// <summary>
		/// Given a source element, a relationship from it to a target element, and a role
		/// pointing to a target element, determine whether or not the walker should
		/// follow this particular diagram link. Called by the provided copy closure.
		/// Implements IElementVisitorFilter.ShouldVisitRolePlayer.
		/// </summary>
		/// <param name="walker">The ElementWalker performing the traversal of the models.</param>
		/// <param name="sourceElement">The root element, the source element for any links being tested.</param>
		/// <param name="elementLink">The relationship that connects the source element to the role player.</param>
		/// <param name="targetDomainRole">The role on the target side of the relationship.</param>
		/// <param name="targetRolePlayer">The target ModelElement.</param>
		/// <returns>VisitorFilterResult.Yes if the relationship should be traversed, VisitorFilterResult.DoNotCare if it should not.</returns>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return DomainRoles.ContainsKey(targetDomainRole.Id) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		#endregion // IElementVisitorFilter Members

		#region Instance Properties

		/// <summary>
		/// The current set of DomainRoles to be used by this instance of the closure filter.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.Guid, bool> DomainRoles
		{
			get
			{
				if (domainRoles == null)
				{
					domainRoles = new System.Collections.Generic.Dictionary<System.Guid, bool>();
				}
				return domainRoles;
			}
		}

		#endregion // Instance Properties
	}
	#endregion // SOLMERENToolsCopyClosureBase class

	#region SOLMERENToolsCopyClosure class
	/// <summary>
	/// The copy closure is a set of rules used to determine whether or not a relationship
	/// and its role player should be traversed during an "ElementWalker" operation.
	/// This preference is expressed by maintaining a list of each domain role in the Dsl that
	/// should be included in a copy or clone operation. (No distinction is made
	/// between copy or clone for this code.) This does not affect Undo/Redo. This class can be derived from if necessary
	/// to implement a different set of rules for copy/clone, and/or to associate rules with
	/// the ruleset for a specific diagram. The default copy closure contains all relationship
	/// domain roles, and should always be used if there are no diagrams defined to exclude
	/// any relationships or role targets.
	/// </summary>
	[CLSCompliant(true)]
	public class SOLMERENToolsCopyClosure : SOLMERENToolsCopyClosureBase
	{
		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		public SOLMERENToolsCopyClosure()
		{
		}
		#endregion // Constructor
	}
	#endregion // SOLMERENToolsCopyClosure class
}
