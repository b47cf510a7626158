/*
 * Declares the embedding relationship through which a Namespace owns Class elements, and gives
 * typed access to both ends of each link. The store holds each link's two players under
 * NamespaceDomainRoleId and ClassDomainRoleId, and every property and static helper reaches them
 * through DomainRoleInfo with one of those ids. Helpers called on a Namespace return its classes
 * or its links to them, and helpers called on a Class return its single owning namespace or link.
 * The Class role's attributes set the rules: multiplicity One allows one owner per class,
 * PropagatesDelete carries deletion from the link to the class, and PropagatesCopy marks the class
 * to be included when the relationship is copied.
 */
namespace SOLMEREN.Tools.Dsl
{
	#region NamespaceHasClasses
	// MetaRelationship: NamespaceHasClasses (e8b61339-52fc-45c3-ab6b-b55983ad3c97)
	/// <summary>
	/// Defines a link between a Namespace and a Class.
	/// </summary>
	// Relationship class.
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.NamespaceHasClasses.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.NamespaceHasClasses.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("e8b61339-52fc-45c3-ab6b-b55983ad3c97")]
	public class NamespaceHasClasses : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor

		/// <summary>
		/// NamespaceHasClasses domain class constructor.
		/// </summary>
		/// <param name="source">Namespace instance that plays the role of 'Namespace'.</param>
		/// <param name="target">Class instance that plays the role of 'Class'.</param>
		public NamespaceHasClasses(global::SOLMEREN.Tools.Dsl.Namespace source, global::SOLMEREN.Tools.Dsl.Class target) : 
				base(source == null ? null : source.Partition,
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {new global::Microsoft.VisualStudio.Modeling.RoleAssignment(NamespaceDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ClassDomainRoleId, target)},
					null)
		{
		}
		
		/// <summary>
		/// NamespaceHasClasses domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player instance associations to be set up at the creation
		///                               time.</param>
		public NamespaceHasClasses(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this(store == null ? null : store.DefaultPartition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// NamespaceHasClasses domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player instance associations to be set up at the creation
		///                               time.</param>
		/// <param name="propertyAssignments">List of domain property id to value associations to be set up at the
		///                                   creation time.</param>
		/// <remarks>
		/// propertyAssignments parameter is for initializing properties with 'initial value' specified. Example:
		///   [DomainObjectId("8e580762-b710-4e72-8933-76a60f92d35d")]
		///   public virtual int MyProperty
		///   {
		///       get
		///       {
		///           return ((int)(this.GetValue(MyPropertyDomainPropertyId)));
		///       }
		///       set
		///       {
		///           this.SetValue(MyPropertyDomainPropertyId, value);
		///       }
		///   }
		///
		///   [DomainObjectId("f93f6327-0292-4816-99a1-eccbb9b76326")]
		///   [DomainPropertyInfo(DefaultValue="10")]
		///   public virtual int MyIntProperty
		///   {
		///       get
		///       {
		///           return ((int)(this.GetValue(MyIntPropertyDomainPropertyId)));
		///       }
		///       set
		///       {
		///           this.SetValue(MyIntPropertyDomainPropertyId, value);
		///       }
		///   }
		/// </remarks>
		public NamespaceHasClasses(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this(store == null ? null : store.DefaultPartition, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// NamespaceHasClasses domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player instance associations to be set up at the creation
		///                               time.</param>
		public NamespaceHasClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// NamespaceHasClasses domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player instance associations to be set up at the creation
		///                               time.</param>
		/// <param name="propertyAssignments">List of domain property id to value associations to be set up at the
		///                                   creation time.</param>
		public NamespaceHasClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Domain Role 'Namespace'
		/// <summary>
		/// The 'Namespace' domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("48bee8cf-dbcd-4f96-8d8c-a17bf6aef87b")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.NamespaceHasClasses/Namespace.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.NamespaceHasClasses/Namespace.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Classes", PropertyDisplayNameKey="SOLMEREN.Tools.Dsl.NamespaceHasClasses/Namespace.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::SOLMEREN.Tools.Dsl.Namespace Namespace
		{
			// DebuggerStepThrough lets the debugger pass over these thin store wrappers.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Fetches the player recorded for the Namespace end of this link; the explicit
				// cast throws InvalidCastException if that player is not a Namespace.
				return ((global::SOLMEREN.Tools.Dsl.Namespace)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, NamespaceDomainRoleId)));
			}
			// The setter takes no other action than the store call below.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this existing link, and the class it carries, under a different namespace;
				// as a store change it needs an open store transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, NamespaceDomainRoleId, value);
			}
		}
		#endregion
		#region Domain Role 'Class'
		/// <summary>
		/// The 'Class' domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("ac918d77-ec70-43de-b925-65fc6dd8c78b")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.NamespaceHasClasses/Class.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.NamespaceHasClasses/Class.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Namespace", PropertyDisplayNameKey="SOLMEREN.Tools.Dsl.NamespaceHasClasses/Class.PropertyDisplayName", PropagatesDelete=true, PropagatesCopy=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::SOLMEREN.Tools.Dsl.Class Class
		{
			// Accessors for the owned Class end, also stepped over by the debugger.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the Class end through its role id; a player of the wrong type makes the
				// cast throw.
				return ((global::SOLMEREN.Tools.Dsl.Class)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, ClassDomainRoleId)));
			}
			// Setter counterpart of the Class getter.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Points this link at another class, leaving the previous class without this
				// owning link even though its role requires exactly one.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, ClassDomainRoleId, value);
			}
		}
		#endregion
	#region Role-Play Methods

	/// <summary>
	/// Returns the collection of Class instances related to the element through a NamespaceHasClasses link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ZeroMany
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class> GetClasses(global::SOLMEREN.Tools.Dsl.Namespace element)
	{
		// Wraps the links in which element plays the Namespace role and exposes their far ends,
		// the classes; the source-side role id is what selects that direction.
		return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class>(element, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.NamespaceDomainRoleId);
	}

	/// <summary>
	/// Returns the element of type Namespace instance related to the element through a NamespaceHasClasses link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ExactlyOne
	/// Element: Namespace
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::SOLMEREN.Tools.Dsl.Namespace GetNamespace(global::SOLMEREN.Tools.Dsl.Class element)
	{
		// Follows the Class role from the class to its opposite player; the as cast yields null
		// for a class that has no namespace link.
		return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, ClassDomainRoleId) as global::SOLMEREN.Tools.Dsl.Namespace;
	}

	/// <summary>
	/// Sets a new Class element which is related to the element through a newNamespaceHasClasses link.
	/// The old element related to the element will be disconnected.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ExactlyOne
	/// Element: Namespace
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static void SetNamespace(global::SOLMEREN.Tools.Dsl.Class element, global::SOLMEREN.Tools.Dsl.Namespace newNamespace)
	{
		// Assigns the owning namespace from the class side; with one link allowed on this role,
		// this moves the class without the caller having to remove its old link first.
		global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, ClassDomainRoleId, newNamespace);
	}

	/// <summary>
	/// Returns the collection of NamespaceHasClasses element links related to the element through a NamespaceHasClasses link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ZeroMany
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses> GetLinksToClasses(global::SOLMEREN.Tools.Dsl.Namespace namespaceInstance)
	{
		// Hands back the link objects themselves, for example so a caller can delete one; a
		// namespace with no classes gives an empty collection.
		return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses>(namespaceInstance, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.NamespaceDomainRoleId);
	}

	/// <summary>
	/// Returns the NamespaceHasClasses element link related to the element through a NamespaceHasClasses link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ExactlyOne
	/// Element: NamespaceHasClasses
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::SOLMEREN.Tools.Dsl.NamespaceHasClasses GetLinkToNamespace(global::SOLMEREN.Tools.Dsl.Class classInstance)
	{
		// Searches from the class end, where at most one link is expected because of the
		// multiplicity of One.
		global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses>(classInstance, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.ClassDomainRoleId);
		// Checked only in debug builds; a release build returns the first of several links without
		// complaint.
		global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Class not obeyed.");
		// A class not yet placed in a namespace, or just detached, has no link, and null is
		// returned instead of reading an empty list.
		if (links.Count == 0)
		{
			return (global::SOLMEREN.Tools.Dsl.NamespaceHasClasses)null;
		}
		// The one link permitted for this class.
		return links[0];
	}

	/// <summary>
	/// Gets the collection of NamespaceHasClasses links, between the source element and targeted Class element.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses> GetLinks(global::SOLMEREN.Tools.Dsl.Namespace source, global::SOLMEREN.Tools.Dsl.Class target)
	{
		// Results are collected into a new list, so later link changes do not alter what the
		// caller received.
		global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses> links = new global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses>();
		// Enumerates every class link of source; the work grows with the number of classes in the
		// namespace.
		global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses> linksEnum = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses>(source, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.NamespaceDomainRoleId);
		foreach (global::SOLMEREN.Tools.Dsl.NamespaceHasClasses link in linksEnum)
		{
			// Calls Equals on target, so target must be non-null; for a namespace holding classes
			// X and Y and target X, only X's link matches.
			if (target.Equals(link.Class))
			{
				// All matches are kept, which gives more than one entry only when duplicate links
				// join the same pair.
				links.Add(link);
			}
		}
		// Read-only wrapper over the collected links, empty when target is not in source.
		return links.AsReadOnly();
	}

	/// <summary>
	/// Gets the NamespaceHasClasses link, between the source element and targeted Class element.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::SOLMEREN.Tools.Dsl.NamespaceHasClasses GetLink(global::SOLMEREN.Tools.Dsl.Namespace source, global::SOLMEREN.Tools.Dsl.Class target)
	{
		// Same enumeration as GetLinks, but it returns as soon as a match is found.
		global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses> linksEnum = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.NamespaceHasClasses>(source, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.NamespaceDomainRoleId);
		foreach (global::SOLMEREN.Tools.Dsl.NamespaceHasClasses link in linksEnum)
		{
			// As in GetLinks, target must not be null.
			if (target.Equals(link.Class))
			{
				// The first matching link wins; later duplicates are never looked at.
				return link;
			}
		}
		// target is not owned by source, which includes a namespace with no classes.
		return null;
	}
	#endregion
		#region Identifiers

		/// <summary>
		/// NamespaceHasClasses domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe8b61339, 0x52fc, 0x45c3, 0xab, 0x6b, 0xb5, 0x59, 0x83, 0xad, 0x3c, 0x97);
	
		/// <summary>
		/// NamespaceDomainRoleId: The domain role identifier of 'Namespace' role.
		/// </summary>
		public static readonly global::System.Guid NamespaceDomainRoleId = new global::System.Guid(0x48bee8cf, 0xdbcd, 0x4f96, 0x8d, 0x8c, 0xa1, 0x7b, 0xf6, 0xae, 0xf8, 0x7b);

		/// <summary>
		/// ClassDomainRoleId: The domain role identifier of 'Class' role.
		/// </summary>
		public static readonly global::System.Guid ClassDomainRoleId = new global::System.Guid(0xac918d77, 0xec70, 0x43de, 0xb9, 0x25, 0x65, 0xfc, 0x6d, 0xd8, 0xc7, 0x8b);
	
		#endregion
	}
	#endregion
	
}
