/*
 * Supplies the delete-closure filter that, when a model element is deleted, tells the element
 * walker which child elements to take along with it. The constructor records seven target role
 * ids: the attribute and operation sides of class and interface ownership, the class and interface
 * sides of namespace ownership, and the namespace and comment sides of model ownership.
 * ShouldVisitRolePlayer answers Yes only when the walker reaches a role player through one of
 * those roles. The empty subclass is the type that SOLMERENToolsDomainModel chains ahead of
 * CoreDesignSurfaceDeleteClosure.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	#region SOLMERENToolsDeleteClosureBase class

	/// <summary>
	/// SOLMERENToolsDeleteClosureBase.
	/// </summary>
	public class SOLMERENToolsDeleteClosureBase : IElementVisitorFilter
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public SOLMERENToolsDeleteClosureBase()
		{
			// Only the key matters, since ShouldVisitRolePlayer calls ContainsKey and never reads
			// the bool; Dictionary.Add throws ArgumentException if the same role id is added
			// twice.
			DomainRoles.Add(ClassHasAttributes.AttributeDomainRoleId, true);
			DomainRoles.Add(ClassHasOperations.OperationDomainRoleId, true);
			DomainRoles.Add(InterfaceHasOperation.OperationDomainRoleId, true);
			DomainRoles.Add(NamespaceHasClasses.ClassDomainRoleId, true);
			DomainRoles.Add(NamespaceHasInterfaces.InterfaceDomainRoleId, true);
			DomainRoles.Add(ModelHasNamespaces.NamespaceDomainRoleId, true);
			DomainRoles.Add(ModelHasComments.CommentDomainRoleId, true);
		}
		/// <summary>
		/// Get target for role type.
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			// Every relationship is allowed to be walked, so the decision about what gets deleted
			// rests entirely on ShouldVisitRolePlayer.
			return VisitorFilterResult.Yes;
		}
		/// <summary>
		/// Get target for role type.
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			// For example, deleting a namespace reaches its classes through
			// NamespaceHasClasses.ClassDomainRoleId, which is listed, so they are visited; a role
			// that is not listed gets DoNotCare and leaves the choice to the other filters in the
			// chain.
			return DomainRoles.ContainsKey(targetDomainRole.Id) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
		private Dictionary<Guid, bool> domainRoles;
		private Dictionary<Guid, bool> DomainRoles
		{
			get
			{
				// The dictionary is created on first access, which happens in the constructor, so
				// it is populated before either filter method can run.
				if (domainRoles == null)
				{
					domainRoles = new Dictionary<Guid, bool>();
				}
				return domainRoles;
			}
		}
	}
#endregion
	#region SOLMERENToolsDeleteClosure delete Visitor filter
	/// <summary>
	/// SOLMERENToolsDeleteClosure delete Visitor filter
	/// </summary>
	[CLSCompliant(true)]
	public class SOLMERENToolsDeleteClosure : SOLMERENToolsDeleteClosureBase, IElementVisitorFilter
	{
	}
#endregion // SOLMERENToolsDeleteClosure delete Visitor filter
}
