namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// DomainRelationship CommentReferencesNamespace
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesNamespace.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesNamespace.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("80c871e9-b630-4eea-9698-8e15a489287a")]
	public class CommentReferencesNamespace : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors, domain class Id

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesNamespace"/>.
		/// </summary>
		/// <param name="source">Source comment role player.</param>
		/// <param name="target">Target namespace role player.</param>
		public CommentReferencesNamespace(global::SOLMEREN.Tools.Dsl.Comment source, global::SOLMEREN.Tools.Dsl.Namespace target)
			: base((source != null) ? source.Partition : null,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]
				{
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.NamespaceDomainRoleId, target),
				},
				null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesNamespace"/>.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		public CommentReferencesNamespace(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartition : null,
			roleAssignments,
			null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesNamespace"/>.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> to be applied to the newly created relationship.</param>
		public CommentReferencesNamespace(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null,
			roleAssignments,
			propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesNamespace"/>.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		public CommentReferencesNamespace(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition,
			roleAssignments,
			null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesNamespace"/>.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> to be applied to the newly created relationship.</param>
		public CommentReferencesNamespace(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// CommentReferencesNamespace domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x80c871e9, 0xb630, 0x4eea, 0x96, 0x98, 0x8e, 0x15, 0xa4, 0x89, 0x28, 0x7a);
		#endregion // Constructors, domain class Id

		#region Domain roles
		#region Comment domain role

		/// <summary>
		/// DomainRole Comment
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(0, PropertyName = "Namespace", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.CommentReferencesNamespace/Comment.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesNamespace/Comment.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesNamespace/Comment.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("6d0017cc-698d-424f-9350-96837c6ceb74")]
		public virtual global::SOLMEREN.Tools.Dsl.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Comment)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets a <see cref="global::Microsoft.VisualStudio.Modeling.LinkedElementCollection`1"/> wrapper for role Comment.
		/// <see cref="SOLMEREN.Tools.Dsl.Namespace"/>.
		/// </summary>
		/// <param name="element">Modeling element at the far end of domain role 'Namespace'.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment> Getcomments(global::SOLMEREN.Tools.Dsl.Namespace element)
		{
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment>(element, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.NamespaceDomainRoleId);
		}


		/// <summary>
		/// Domain Role CommentDomainRoleId Id
		/// </summary>		
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0x6d0017cc, 0x698d, 0x424f, 0x93, 0x50, 0x96, 0x83, 0x7c, 0x6c, 0xeb, 0x74);
		#endregion // Comment domain role

		#region Namespace domain role

		/// <summary>
		/// DomainRole Namespace
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "comments", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.CommentReferencesNamespace/Namespace.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesNamespace/Namespace.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesNamespace/Namespace.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("131fcf66-cb95-4b2d-afd2-d8b992b0ab83")]
		public virtual global::SOLMEREN.Tools.Dsl.Namespace Namespace
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Namespace)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.NamespaceDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.NamespaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets a <see cref="global::Microsoft.VisualStudio.Modeling.LinkedElementCollection`1"/> wrapper for role Namespace.
		/// <see cref="SOLMEREN.Tools.Dsl.Comment"/>.
		/// </summary>
		/// <param name="element">Modeling element at the far end of domain role 'Comment'.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Namespace> GetNamespace(global::SOLMEREN.Tools.Dsl.Comment element)
		{
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Namespace>(element, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId);
		}


		/// <summary>
		/// Domain Role NamespaceDomainRoleId Id
		/// </summary>		
		public static readonly global::System.Guid NamespaceDomainRoleId = new global::System.Guid(0x131fcf66, 0xcb95, 0x4b2d, 0xaf, 0xd2, 0xd8, 0xb9, 0x92, 0xb0, 0xab, 0x83);
		#endregion // Namespace domain role
		#endregion // Domain roles

		#region Helpers

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesNamespace"/> 
		/// for which this <see cref="SOLMEREN.Tools.Dsl.Comment"/> is the Comment role player.
		/// </summary>
		/// <param name="commentInstance">Role player instance for the <see cref="Comment"/> role</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesNamespace"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace> GetLinksToNamespace(global::SOLMEREN.Tools.Dsl.Comment commentInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace>(commentInstance, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId);
		}

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesNamespace"/> 
		/// for which this <see cref="SOLMEREN.Tools.Dsl.Namespace"/> is the Namespace role player.
		/// </summary>
		/// <param name="namespaceInstance">Role player instance for the <see cref="Namespace"/> role</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesNamespace"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace> GetLinksTocomments(global::SOLMEREN.Tools.Dsl.Namespace namespaceInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace>(namespaceInstance, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.NamespaceDomainRoleId);
		}

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesNamespace"/> 
		/// for which the given elements are the role players.
		/// </summary>
		/// <param name="source">Source Element at role Comment.</param>
		/// <param name="target">Target Element at role Namespace.</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesNamespace"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace> GetLinks(global::SOLMEREN.Tools.Dsl.Comment source, global::SOLMEREN.Tools.Dsl.Namespace target)
		{
			System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace> links = new System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace>();
			foreach (global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace>(source, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId))
			{
				if (target.Equals(link.Namespace))
				{
					links.Add(link);
				}
			}
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets a <see cref="SOLMEREN.Tools.Dsl.CommentReferencesNamespace"/> relationship if one exists for the
		/// given role player elements.
		/// <param name="source">Source Element at role Comment.</param>
		/// <param name="target">Target Element at role Namespace.</param>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace GetLink(global::SOLMEREN.Tools.Dsl.Comment source, global::SOLMEREN.Tools.Dsl.Namespace target)
		{
			foreach (global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace>(source, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId))
			{
				if (target.Equals(link.Namespace))
				{
					return link;
				}
			}
			return null;
		}
		#endregion // Helpers
	}
}
