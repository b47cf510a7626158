namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// DomainRelationship CommentReferencesClass
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesClass.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesClass.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("c5addcf1-8823-4270-a68e-7d522556969b")]
	public class CommentReferencesClass : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors, domain class Id

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesClass"/>.
		/// </summary>
		/// <param name="source">Source comment role player.</param>
		/// <param name="target">Target class role player.</param>
		public CommentReferencesClass(global::SOLMEREN.Tools.Dsl.Comment source, global::SOLMEREN.Tools.Dsl.Class target)
			: base((source != null) ? source.Partition : null,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]
				{
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.CommentReferencesClass.ClassDomainRoleId, target),
				},
				null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesClass"/>.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		public CommentReferencesClass(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartition : null,
			roleAssignments,
			null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesClass"/>.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> to be applied to the newly created relationship.</param>
		public CommentReferencesClass(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null,
			roleAssignments,
			propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesClass"/>.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		public CommentReferencesClass(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition,
			roleAssignments,
			null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="CommentReferencesClass"/>.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> to be applied to the newly created relationship.</param>
		public CommentReferencesClass(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// CommentReferencesClass domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xc5addcf1, 0x8823, 0x4270, 0xa6, 0x8e, 0x7d, 0x52, 0x25, 0x56, 0x96, 0x9b);
		#endregion // Constructors, domain class Id

		#region Domain roles
		#region Comment domain role

		/// <summary>
		/// DomainRole Comment
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(0, PropertyName = "classes", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.CommentReferencesClass/Comment.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesClass/Comment.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesClass/Comment.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("016169d3-3b06-42be-a390-224c37faa0ad")]
		public virtual global::SOLMEREN.Tools.Dsl.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Comment)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets a <see cref="global::Microsoft.VisualStudio.Modeling.LinkedElementCollection`1"/> wrapper for role Comment.
		/// <see cref="SOLMEREN.Tools.Dsl.Class"/>.
		/// </summary>
		/// <param name="element">Modeling element at the far end of domain role 'Class'.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment> Getcomments(global::SOLMEREN.Tools.Dsl.Class element)
		{
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment>(element, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.ClassDomainRoleId);
		}


		/// <summary>
		/// Domain Role CommentDomainRoleId Id
		/// </summary>		
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0x016169d3, 0x3b06, 0x42be, 0xa3, 0x90, 0x22, 0x4c, 0x37, 0xfa, 0xa0, 0xad);
		#endregion // Comment domain role

		#region Class domain role

		/// <summary>
		/// DomainRole Class
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "comments", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.CommentReferencesClass/Class.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesClass/Class.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.CommentReferencesClass/Class.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("acf7626b-7f94-474d-9dc3-955fda5eb590")]
		public virtual global::SOLMEREN.Tools.Dsl.Class Class
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Class)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.ClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.ClassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets a <see cref="global::Microsoft.VisualStudio.Modeling.LinkedElementCollection`1"/> wrapper for role Class.
		/// <see cref="SOLMEREN.Tools.Dsl.Comment"/>.
		/// </summary>
		/// <param name="element">Modeling element at the far end of domain role 'Comment'.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class> Getclasses(global::SOLMEREN.Tools.Dsl.Comment element)
		{
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class>(element, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId);
		}


		/// <summary>
		/// Domain Role ClassDomainRoleId Id
		/// </summary>		
		public static readonly global::System.Guid ClassDomainRoleId = new global::System.Guid(0xacf7626b, 0x7f94, 0x474d, 0x9d, 0xc3, 0x95, 0x5f, 0xda, 0x5e, 0xb5, 0x90);
		#endregion // Class domain role
		#endregion // Domain roles

		#region Helpers

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesClass"/> 
		/// for which this <see cref="SOLMEREN.Tools.Dsl.Comment"/> is the Comment role player.
		/// </summary>
		/// <param name="commentInstance">Role player instance for the <see cref="Comment"/> role</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesClass"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.CommentReferencesClass> GetLinksToclasses(global::SOLMEREN.Tools.Dsl.Comment commentInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesClass>(commentInstance, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId);
		}

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesClass"/> 
		/// for which this <see cref="SOLMEREN.Tools.Dsl.Class"/> is the Class role player.
		/// </summary>
		/// <param name="classInstance">Role player instance for the <see cref="Class"/> role</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesClass"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.CommentReferencesClass> GetLinksTocomments(global::SOLMEREN.Tools.Dsl.Class classInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesClass>(classInstance, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.ClassDomainRoleId);
		}

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesClass"/> 
		/// for which the given elements are the role players.
		/// </summary>
		/// <param name="source">Source Element at role Comment.</param>
		/// <param name="target">Target Element at role Class.</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.CommentReferencesClass"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.CommentReferencesClass> GetLinks(global::SOLMEREN.Tools.Dsl.Comment source, global::SOLMEREN.Tools.Dsl.Class target)
		{
			System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.CommentReferencesClass> links = new System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.CommentReferencesClass>();
			foreach (global::SOLMEREN.Tools.Dsl.CommentReferencesClass link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesClass>(source, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId))
			{
				if (target.Equals(link.Class))
				{
					links.Add(link);
				}
			}
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets a <see cref="SOLMEREN.Tools.Dsl.CommentReferencesClass"/> relationship if one exists for the
		/// given role player elements.
		/// <param name="source">Source Element at role Comment.</param>
		/// <param name="target">Target Element at role Class.</param>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.CommentReferencesClass GetLink(global::SOLMEREN.Tools.Dsl.Comment source, global::SOLMEREN.Tools.Dsl.Class target)
		{
			foreach (global::SOLMEREN.Tools.Dsl.CommentReferencesClass link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.CommentReferencesClass>(source, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId))
			{
				if (target.Equals(link.Class))
				{
					return link;
				}
			}
			return null;
		}
		#endregion // Helpers
	}
}
