using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace SOLMEREN.Tools.Dsl
{
	#region CommentReferencesInterface domain relationship class

	/// <summary>
	/// Relationship <see cref="CommentReferencesInterface.Comment">Comment</see> to <see cref="CommentReferencesInterface.Interface">Interface</see>.
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("SOLMEREN.Tools.Dsl.CommentReferencesInterface.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DescriptionResource("SOLMEREN.Tools.Dsl.CommentReferencesInterface.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DomainRelationship]
	[DomainObjectId("f9b3946e-03a3-48b6-abf8-9fd014b9437d")]
	public class CommentReferencesInterface : ElementLink
	{
		/// <summary>
		/// DomainClass Id for CommentReferencesInterface.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0xf9b3946eU, 0x3a3, 0x48b6, 0xab, 0xf8, 0x9f, 0xd0, 0x14, 0xb9, 0x43, 0x7d);
		#region Constructor, domain properties and link creation methods

		/// <summary>
		/// CommentReferencesInterface domain relationship constructor.
		/// </summary>
		/// <param name="source">Source role player.</param>
		/// <param name="target">Target role player.</param>
		public CommentReferencesInterface(Comment source, global::SOLMEREN.Tools.Dsl.Interface target)
			:base((source != null) ? source.Partition : null, new RoleAssignment[]{new RoleAssignment(CommentReferencesInterface.CommentDomainRoleId, source), new RoleAssignment(CommentReferencesInterface.InterfaceDomainRoleId, target)}, null)
		{
		}

		
		/// <summary>
		/// CommentReferencesInterface domain relationship constructor.
		/// </summary>
		public CommentReferencesInterface(Store store, params RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartition : null, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// CommentReferencesInterface domain relationship constructor.
		/// </summary>
		public CommentReferencesInterface(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, roleAssignments, propertyAssignments)
		{
		}

		
		/// <summary>
		/// CommentReferencesInterface domain relationship constructor.
		/// </summary>
		public CommentReferencesInterface(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// CommentReferencesInterface domain relationship constructor.
		/// </summary>
		public CommentReferencesInterface(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		#endregion
		#region Domain role 'Comment' getter and setter methods

		/// <summary>
		/// Id of role 'Comment'.
		/// </summary>
		public static readonly Guid CommentDomainRoleId = new Guid(0x1955b40fU, 0x46d6, 0x4905, 0x95, 0x7d, 0x4e, 0xf4, 0x6b, 0xc6, 0x9b, 0x6a);

		/// <summary>
		/// Gets Comment instance referenced by role Comment.
		/// </summary>
		[DisplayNameResource("SOLMEREN.Tools.Dsl.CommentReferencesInterface/Comment.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DescriptionResource("SOLMEREN.Tools.Dsl.CommentReferencesInterface/Comment.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "interfaces", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.CommentReferencesInterface/Comment.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("1955b40f-46d6-4905-957d-4ef46bc69b6a")]
		public virtual Comment Comment
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (Comment)DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value);
			}
		}

		#endregion

		#region LinkedElementCollection getter methods

		/// <summary>
		/// Gets Interface instance referenced by role Interface.
		/// </summary>
		[DisplayNameResource("SOLMEREN.Tools.Dsl.CommentReferencesInterface/Interface.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DescriptionResource("SOLMEREN.Tools.Dsl.CommentReferencesInterface/Interface.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "comments", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.CommentReferencesInterface/Interface.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("3b230364-0bc7-48b1-a6c7-a6b3bae229fe")]
		public virtual Interface Interface
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (Interface)DomainRoleInfo.GetRolePlayer(this, InterfaceDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, InterfaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Id of role 'Interface'.
		/// </summary>
		public static readonly Guid InterfaceDomainRoleId = new Guid(0x3b230364U, 0xbc7, 0x48b1, 0xa6, 0xc7, 0xa6, 0xb3, 0xba, 0xe2, 0x29, 0xfe);

		/// <summary>
		/// Gets LinkedElementCollection&lt;Interface&gt; referenced by role Comment.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface> Getinterfaces(Comment element)
		{
			return new LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface>(element, CommentDomainRoleId);
		}

		/// <summary>
		/// Gets LinkedElementCollection&lt;Comment&gt; referenced by role Interface.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<Comment> Getcomments(Interface element)
		{
			return new LinkedElementCollection<Comment>(element, InterfaceDomainRoleId);
		}

		#endregion

		#region Domain relationship 'CommentReferencesInterface' static link collection getter methods

		/// <summary>
		/// Gets the collection of CommentReferencesInterface instances from the commentInstance role player.
		/// </summary>
		/// <param name="commentInstance">Role player for the Comment role.</param>
		/// <returns>Read-only collection of CommentReferencesInterface links.</returns>
		[System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<CommentReferencesInterface> GetLinksTointerfaces(Comment commentInstance)
		{
			return DomainRoleInfo.GetElementLinks<CommentReferencesInterface>(commentInstance, CommentDomainRoleId);
		}
		
		/// <summary>
		/// Gets the collection of CommentReferencesInterface instances from the interfaceInstance role player.
		/// </summary>
		/// <param name="interfaceInstance">Role player for the Interface role.</param>
		/// <returns>Read-only collection of CommentReferencesInterface links.</returns>
		[System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<CommentReferencesInterface> GetLinksTocomments(Interface interfaceInstance)
		{
			return DomainRoleInfo.GetElementLinks<CommentReferencesInterface>(interfaceInstance, InterfaceDomainRoleId);
		}

		/// <summary>
		/// Gets the collection of CommentReferencesInterface instances in which the specified 
		/// <paramref name="source"/> and <paramref name="target"/> role players are found.
		/// </summary>
		/// <param name="source">Role player for the Comment role.</param>
		/// <param name="target">Role player for the Interface role.</param>
		/// <returns>Read-only collection of CommentReferencesInterface links.</returns>
		[System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<CommentReferencesInterface> GetLinks(Comment source, Interface target)
		{
			List<CommentReferencesInterface> tempList = new List<CommentReferencesInterface>();
			IList<CommentReferencesInterface> tempTargetRelTypes = DomainRoleInfo.GetElementLinks<CommentReferencesInterface>(source, CommentDomainRoleId);
			foreach( CommentReferencesInterface instance in tempTargetRelTypes )
			{
				if(target.Equals(instance.Interface)) 
				{
					tempList.Add(instance);
				}
			}
			return tempList.AsReadOnly();
		}

		/// <summary>
		/// Gets the first instance of the <see cref="CommentReferencesInterface"/> instance 
		/// in which the specified <paramref name="source"/> and 
		/// <paramref name="target"/> role players are found.
		/// </summary>
		/// <param name="source">Role player for the Comment role.</param>
		/// <param name="target">Role player for the Interface role.</param>
		/// <returns>The first matching CommentReferencesInterface link, or null if there is none.</returns>
		[System.Diagnostics.DebuggerStepThrough]
		public static CommentReferencesInterface GetLink(Comment source, Interface target)
		{
			IList<CommentReferencesInterface> linksToTargetRelTypes = DomainRoleInfo.GetElementLinks<CommentReferencesInterface>(source, CommentDomainRoleId);
			foreach(CommentReferencesInterface link in linksToTargetRelTypes)
			{
				if (target.Equals(link.Interface))
				{
					return link;
				}
			}
			return null;
		}

		#endregion
	}

	#endregion
}
