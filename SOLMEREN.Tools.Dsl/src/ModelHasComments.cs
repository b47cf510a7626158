namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// DomainRelationship ModelHasComments
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding=true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ModelHasComments.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ModelHasComments.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("a79c3793-38ab-4109-ab9d-993470244120")]
	public class ModelHasComments : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors, domain class Id

		/// <summary>
		/// Initializes a new instance of <see cref="ModelHasComments"/>.
		/// </summary>
		/// <param name="source">Source model role player.</param>
		/// <param name="target">Target comment role player.</param>
		public ModelHasComments(global::SOLMEREN.Tools.Dsl.Model source, global::SOLMEREN.Tools.Dsl.Comment target)
			: base((source != null) ? source.Partition : null,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]
				{
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId, source),
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId, target),
				},
				null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ModelHasComments"/>.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		public ModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this((store != null) ? store.DefaultPartition : null,
			roleAssignments,
			null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ModelHasComments"/>.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> to be applied to the newly created relationship.</param>
		public ModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null,
			roleAssignments,
			propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ModelHasComments"/>.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		public ModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition,
			roleAssignments,
			null)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ModelHasComments"/>.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">List of <see cref="Microsoft.VisualStudio.Modeling.RoleAssignment"/> to be applied to 
		/// newly created relationship.</param>
		/// <param name="propertyAssignments">List of <see cref="PropertyAssignment"/> to be applied to the newly created relationship.</param>
		public ModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// ModelHasComments domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xa79c3793, 0x38ab, 0x4109, 0xab, 0x9d, 0x99, 0x34, 0x70, 0x24, 0x41, 0x20);
		#endregion // Constructors, domain class Id

		#region Domain roles
		#region Model domain role

		/// <summary>
		/// DomainRole Model
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(0, PropertyName = "Comments", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ModelHasComments/Model.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ModelHasComments/Model.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ModelHasComments/Model.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ef86f6ef-76c0-4f88-aef9-52caefae9322")]
		public virtual global::SOLMEREN.Tools.Dsl.Model Model
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Model)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets <see cref="SOLMEREN.Tools.Dsl.Model"/>.
		/// </summary>
		/// <param name="element">Modeling element at the far end of domain role 'Model'.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.Model GetModel(global::SOLMEREN.Tools.Dsl.Comment element)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId) as global::SOLMEREN.Tools.Dsl.Model;
		}

		/// <summary>
		/// Sets <see cref="SOLMEREN.Tools.Dsl.Model"/>.
		/// </summary>
		/// <param name="element">Modeling element at the far end of domain role 'Model'.</param>
		/// <param name="newModel">Value to be set for 'Model' property</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetModel(global::SOLMEREN.Tools.Dsl.Comment element, global::SOLMEREN.Tools.Dsl.Model newModel)
		{
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId, newModel);
		}


		/// <summary>
		/// Domain Role ModelDomainRoleId Id
		/// </summary>		
		public static readonly global::System.Guid ModelDomainRoleId = new global::System.Guid(0xef86f6ef, 0x76c0, 0x4f88, 0xae, 0xf9, 0x52, 0xca, 0xef, 0xae, 0x93, 0x22);
		#endregion // Model domain role

		#region Comment domain role

		/// <summary>
		/// DomainRole Comment
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRoleAttribute(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Model", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ModelHasComments/Comment.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesDelete = true, PropagatesCopy = true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ModelHasComments/Comment.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ModelHasComments/Comment.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("5878f187-df11-4223-82f8-4c6947e079e7")]
		public virtual global::SOLMEREN.Tools.Dsl.Comment Comment
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Comment)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets a <see cref="global::Microsoft.VisualStudio.Modeling.LinkedElementCollection`1"/> wrapper for role Comment.
		/// <see cref="SOLMEREN.Tools.Dsl.Model"/>.
		/// </summary>
		/// <param name="element">Modeling element at the far end of domain role 'Model'.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment> GetComments(global::SOLMEREN.Tools.Dsl.Model element)
		{
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment>(element, global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId);
		}


		/// <summary>
		/// Domain Role CommentDomainRoleId Id
		/// </summary>		
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0x5878f187, 0xdf11, 0x4223, 0x82, 0xf8, 0x4c, 0x69, 0x47, 0xe0, 0x79, 0xe7);
		#endregion // Comment domain role
		#endregion // Domain roles

		#region Helpers

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.ModelHasComments"/> 
		/// for which this <see cref="SOLMEREN.Tools.Dsl.Model"/> is the Model role player.
		/// </summary>
		/// <param name="modelInstance">Role player instance for the <see cref="Model"/> role</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.ModelHasComments"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ModelHasComments> GetLinksToComments(global::SOLMEREN.Tools.Dsl.Model modelInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ModelHasComments>(modelInstance, global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId);
		}

		/// <summary>
		/// Gets the link of type <see cref="SOLMEREN.Tools.Dsl.ModelHasComments"/> 
		/// for which this <see cref="SOLMEREN.Tools.Dsl.Comment"/> is the Comment role player.
		/// </summary>
		/// <param name="commentInstance">Role player instance for the <see cref="Comment"/> role</param>
		/// <returns>The link of type <see cref="SOLMEREN.Tools.Dsl.ModelHasComments"/>, or null if there is none</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ModelHasComments GetLinkToModel(global::SOLMEREN.Tools.Dsl.Comment commentInstance)
		{
			global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.ModelHasComments> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ModelHasComments>(commentInstance, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId);
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Comment not obeyed.");
			if (links.Count == 0)
				return null;
			
			return links[0];
		}

		/// <summary>
		/// Gets a reaadonly collection of all links of type <see cref="SOLMEREN.Tools.Dsl.ModelHasComments"/> 
		/// for which the given elements are the role players.
		/// </summary>
		/// <param name="source">Source Element at role Model.</param>
		/// <param name="target">Target Element at role Comment.</param>
		/// <returns>List of all links of type <see cref="SOLMEREN.Tools.Dsl.ModelHasComments"/></returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ModelHasComments> GetLinks(global::SOLMEREN.Tools.Dsl.Model source, global::SOLMEREN.Tools.Dsl.Comment target)
		{
			System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ModelHasComments> links = new System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ModelHasComments>();
			foreach (global::SOLMEREN.Tools.Dsl.ModelHasComments link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ModelHasComments>(source, global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId))
			{
				if (target.Equals(link.Comment))
				{
					links.Add(link);
				}
			}
			return links.AsReadOnly();
		}

		/// <summary>
		/// Gets a <see cref="SOLMEREN.Tools.Dsl.ModelHasComments"/> relationship if one exists for the
		/// given role player elements.
		/// <param name="source">Source Element at role Model.</param>
		/// <param name="target">Target Element at role Comment.</param>
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ModelHasComments GetLink(global::SOLMEREN.Tools.Dsl.Model source, global::SOLMEREN.Tools.Dsl.Comment target)
		{
			foreach (global::SOLMEREN.Tools.Dsl.ModelHasComments link in global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ModelHasComments>(source, global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId))
			{
				if (target.Equals(link.Comment))
				{
					return link;
				}
			}
			return null;
		}
		#endregion // Helpers
	}
}
