/*
 * Defines two embedding relationships of a DSL Tools domain model: ModelHasNamespaces, where a
 * Model holds zero or more Namespaces, and NamespaceHasInterfaces, where a Namespace holds zero or
 * more Interfaces. Each link class stores its two ends by role id. Instance properties read or
 * move those ends, and static helpers start from one role player and reach its linked elements or
 * the link objects through DomainRoleInfo lookups on the matching role id. The child end of each
 * relationship has multiplicity One and propagates delete and copy, so a child sits under exactly
 * one parent, goes away with its link and is copied along with it. Constructors take either the
 * two players, taking the partition from the source (null source gives a null partition), or
 * explicit role assignments placed in a store's default partition or in a given partition.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling; // Needed for all DSL Domain attributes
using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;


namespace SOLMEREN.Tools.Dsl
{
	// BEGIN GENERATED DSL BIND - DO NOT REMOVE THIS LINE : NamespaceHasInterfaces
	#region Relationship NamespaceHasInterfaces

	/// <summary>
	/// The DomainRelationship instance that maps NamespaceHasInterfaces
	/// </summary>
	[CLSCompliant(true)]
	[DomainRelationship(IsEmbedding=true)]
	[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.NamespaceHasInterfaces.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.NamespaceHasInterfaces.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DomainObjectId("b4c2ae6f-07b2-4446-a3a9-73f0f6583c18")]
	public class NamespaceHasInterfaces : ElementLink
	{
	#region Constructor, domain properties and links

		/// <summary>
		/// NamespaceHasInterfaces domain relationship Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xb4c2ae6f, 0x07b2, 0x4446, 0xa3, 0xa9, 0x73, 0xf0, 0xf6, 0x58, 0x3c, 0x18);

		/// <summary>
		/// Role Id for Namespace (source end).
		/// </summary>
		public static readonly Guid NamespaceDomainRoleId = new Guid(0x4fcb4a31, 0xd5b9, 0x433c, 0x9a, 0x98, 0x33, 0xff, 0x8d, 0x84, 0xb4, 0x87);
		/// <summary>
		/// Namespace (source role player).
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Interfaces", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.NamespaceHasInterfaces/Namespace.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("4fcb4a31-d5b9-433c-9a98-33ff8d84b487")]
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.NamespaceHasInterfaces/Namespace.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.NamespaceHasInterfaces/Namespace.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual Namespace Namespace
		{
			// The attribute makes the debugger step over this accessor rather than into the role
			// lookup.
			[DebuggerStepThrough()]
			get
			{
				// Reads the element at the Namespace end of this link by its role id. The explicit
				// cast throws if the player is of another type, whereas the static GetNamespace
				// uses as and yields null.
				return (Namespace)DomainRoleInfo.GetRolePlayer(this, NamespaceDomainRoleId);
			}
			// The setter is stepped over in the same way.
			[DebuggerStepThrough()]
			set
			{
				// Moves the Namespace end of this existing link to value, so the Interface at the
				// other end becomes embedded in that Namespace instead. Like any store change in
				// this SDK, it must run inside a transaction.
				DomainRoleInfo.SetRolePlayer(this, NamespaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the Namespace linked to an element playing the Interface role.
		/// </summary>
		/// <param name="element">Element playing the Interface role of the NamespaceHasInterfaces instance.</param>
		/// <returns>Namespace instance or null if not found.</returns>
		[DebuggerStepThrough()]
		public static Namespace GetNamespace(Interface element)
		{
			// Looks from the Interface side, so the role id passed is the one the element itself
			// plays. The lookup yields the element at the opposite end, and as turns a missing
			// link or a non-Namespace player into null.
			return DomainRoleInfo.GetLinkedElement(element, NamespaceHasInterfaces.InterfaceDomainRoleId) as Namespace;
		}

		/// <summary>
		/// Sets the Namespace linked to an element playing the Interface role.
		/// </summary>
		/// <param name="element">Element playing the Interface role of the NamespaceHasInterfaces instance.</param>
		/// <param name="newNamespace">New Namespace instance.</param>
		[DebuggerStepThrough()]
		public static void SetNamespace(Interface element, Namespace newNamespace)
		{
			// Sets the opposite end as seen from the Interface role, whose multiplicity is One.
			// The element ends up under newNamespace through a single NamespaceHasInterfaces link,
			// replacing the Namespace it had before.
			DomainRoleInfo.SetLinkedElement(element, NamespaceHasInterfaces.InterfaceDomainRoleId, newNamespace);
		}
		/// <summary>
		/// Role Id for Interface (target end).
		/// </summary>
		public static readonly Guid InterfaceDomainRoleId = new Guid(0xf2a805e5, 0x7028, 0x46e0, 0x80, 0xc8, 0xeb, 0x6e, 0x9f, 0xa6, 0x00, 0xf0);
		/// <summary>
		/// Interface (target role player).
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Namespace", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.NamespaceHasInterfaces/Interface.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.One)]
		[DomainObjectId("f2a805e5-7028-46e0-80c8-eb6e9fa600f0")]
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.NamespaceHasInterfaces/Interface.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.NamespaceHasInterfaces/Interface.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual Interface Interface
		{
			// Step-over attribute, as on the Namespace accessors.
			[DebuggerStepThrough()]
			get
			{
				// Same pattern as the Namespace getter, keyed by the target role id. It uses a
				// direct cast, so a player of the wrong type throws.
				return (Interface)DomainRoleInfo.GetRolePlayer(this, InterfaceDomainRoleId);
			}
			// The setter is stepped over too.
			[DebuggerStepThrough()]
			set
			{
				// Re-points the Interface end of this link and leaves its Namespace end as it is.
				// Like the other setter, it needs an open transaction.
				DomainRoleInfo.SetRolePlayer(this, InterfaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Returns a LinkedElementCollection&lt;Interface&gt; of all Interface instances for a given Namespace instance.
		/// </summary>
		/// <param name="element">Element playing the Namespace role of the NamespaceHasInterfaces instance.</param>
		/// <returns>LinkedElementCollection&lt;Interface&gt;.</returns>
		[DebuggerStepThrough()]
		public static LinkedElementCollection<Interface> GetInterfaces(Namespace element)
		{
			// Builds a new collection on every call, bound to element and the source role id. It
			// lists the Interfaces reached through links in which element plays the Namespace
			// role. An element with no such links gives an empty collection.
			return new LinkedElementCollection<Interface>(element, NamespaceDomainRoleId);
		}

		/// <summary>
		/// Return a list of NamespaceHasInterfaces instances that have links to a given Namespace instance.
		/// </summary>
		/// <param name="namespaceInstance">Namespace player for this relationship instance.</param>
		/// <returns>ReadOnlyCollection&lt;NamespaceHasInterfaces&gt;.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<NamespaceHasInterfaces> GetLinksToInterfaces(Namespace namespaceInstance)
		{
			// Returns the link objects themselves rather than the Interfaces at their far ends.
			// These are the links in which namespaceInstance fills the source role.
			return DomainRoleInfo.GetElementLinks<NamespaceHasInterfaces>(namespaceInstance, NamespaceDomainRoleId);
		}

		/// <summary>
		/// Get the instance of this link type from a given Interface instance.
		/// </summary>
		/// <param name="interfaceInstance">Interface player for this relationship instance.</param>
		/// <returns>NamespaceHasInterfaces instance or null.</returns>
		[DebuggerStepThrough()]
		public static NamespaceHasInterfaces GetLinkToNamespace(Interface interfaceInstance)
		{
		// Searches from the Interface end. Because that role's multiplicity is One, at most one
		// link should come back.
		IList<NamespaceHasInterfaces> links = DomainRoleInfo.GetElementLinks<NamespaceHasInterfaces>(interfaceInstance, NamespaceHasInterfaces.InterfaceDomainRoleId);
			// The check runs only in debug builds. In other builds a breach of the rule goes
			// unreported and the first link is used.
			Debug.Assert(links.Count <= 1, "Multiplicity of Interface not obeyed.");
			// No link gives null, for example for an Interface not yet placed in a Namespace.
			// Otherwise it returns the single link at index 0.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Return a list of NamespaceHasInterfaces instances that link a given Namespace instance to a given Interface instance.
		/// </summary>
		/// <param name="source">Namespace player for this relationship instance.</param>
		/// <param name="target">Interface player for this relationship instance.</param>
		/// <returns>ReadOnlyCollection&lt;NamespaceHasInterfaces&gt;.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<NamespaceHasInterfaces> GetLinks(Namespace source, Interface target)
		{
			// Matches are gathered in a list of their own, which is then handed out read-only so
			// callers cannot change it.
			List<NamespaceHasInterfaces> instances = new List<NamespaceHasInterfaces>();
			// Scans every link of source on the Namespace role, so the cost grows with the number
			// of Interfaces that Namespace holds.
			IList<NamespaceHasInterfaces> links = DomainRoleInfo.GetElementLinks<NamespaceHasInterfaces>(source, NamespaceDomainRoleId);
			// Each candidate link is checked in the order the lookup returned it.
			foreach (NamespaceHasInterfaces link in links)
			{
				// Matches on the Interface end using target's Equals. Target has to be non-null
				// whenever source has links, or this call throws.
				if (target.Equals(link.Interface))
				{
					// Keeps every match rather than stopping at the first, so the result may hold
					// zero, one or more links.
					instances.Add(link);
				}
			}
			// For example, a Namespace with three Interfaces, one of them target, gives a
			// read-only collection of one link. A Namespace with none gives an empty collection,
			// not null.
			return instances.AsReadOnly();
		}

		/// <summary>
		/// Return the instance of a NamespaceHasInterfaces, given the source and target objects
		/// at its endpoints.
		/// </summary>
		/// <param name="source">Namespace player for this relationship instance.</param>
		/// <param name="target">Interface player for this relationship instance.</param>
		/// <returns>NamespaceHasInterfaces instance or null if no such link is present</returns>
		[DebuggerStepThrough()]
		public static NamespaceHasInterfaces GetLink(Namespace source, Interface target)
		{
			// Same scan as GetLinks, but it stops at the first match instead of collecting them
			// all.
			IList<NamespaceHasInterfaces> links = DomainRoleInfo.GetElementLinks<NamespaceHasInterfaces>(source, NamespaceDomainRoleId);
			// Links are visited in lookup order, which decides which match wins.
			foreach (NamespaceHasInterfaces link in links)
			{
				// Same equality test as in GetLinks, with the same need for a non-null target
				// whenever links exist.
				if (target.Equals(link.Interface))
				{
					// Returns the first matching link. Any later matches are ignored.
					return link;
				}
			}
			// Reached when source holds no link to target, including when source has no links at
			// all.
			return null;
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="source">Namespace player for this relationship instance.</param>
		/// <param name="target">Interface player for this relationship instance.</param>
		public NamespaceHasInterfaces(Namespace source, Interface target)
			:
				base(source != null ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(NamespaceDomainRoleId, source), new RoleAssignment(InterfaceDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		public NamespaceHasInterfaces(Store store, params RoleAssignment[] roleAssignments)
			:
				this(store != null ? store.DefaultPartition : null, roleAssignments, null)	{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		/// <param name="propertyAssignments">New relationship property values.</param>
		public NamespaceHasInterfaces(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			:
				this(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		public NamespaceHasInterfaces(Partition partition, params RoleAssignment[] roleAssignments)
			:
				this(partition, roleAssignments, null)	{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		/// <param name="propertyAssignments">New relationship property values.</param>
		public NamespaceHasInterfaces(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			:
				base(partition, roleAssignments, propertyAssignments) { }
		#endregion

	}
	#endregion

	// END GENERATED DSL BIND - DO NOT REMOVE THIS LINE : NamespaceHasInterfaces

	// BEGIN GENERATED DSL BIND - DO NOT REMOVE THIS LINE : ModelHasNamespaces
	#region Relationship ModelHasNamespaces

	/// <summary>
	/// The DomainRelationship instance that maps ModelHasNamespaces
	/// </summary>
	[CLSCompliant(true)]
	[DomainRelationship(IsEmbedding=true)]
	[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.ModelHasNamespaces.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.ModelHasNamespaces.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DomainObjectId("1a70456a-d04a-4340-8077-037390834010")]
	public class ModelHasNamespaces : ElementLink
	{
	#region Constructor, domain properties and links

		/// <summary>
		/// ModelHasNamespaces domain relationship Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x1a70456a, 0xd04a, 0x4340, 0x80, 0x77, 0x03, 0x73, 0x90, 0x83, 0x40, 0x10);

		/// <summary>
		/// Role Id for Model (source end).
		/// </summary>
		public static readonly Guid ModelDomainRoleId = new Guid(0x025aae23, 0xb3b5, 0x4e3f, 0x84, 0xe1, 0x63, 0xbc, 0xac, 0x9b, 0x41, 0xd0);
		/// <summary>
		/// Model (source role player).
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Namespaces", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ModelHasNamespaces/Model.PropertyDisplayName", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("025aae23-b3b5-4e3f-84e1-63bcac9b41d0")]
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.ModelHasNamespaces/Model.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.ModelHasNamespaces/Model.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual Model Model
		{
			// The step-over attribute keeps the debugger out of this accessor.
			[DebuggerStepThrough()]
			get
			{
				// Fetches the Model end of this link by role id. A player of another type makes
				// the cast throw.
				return (Model)DomainRoleInfo.GetRolePlayer(this, ModelDomainRoleId);
			}
			// The setter is stepped over as well.
			[DebuggerStepThrough()]
			set
			{
				// Attaches this link to a different Model, which moves the Namespace under that
				// Model. It must run in a store transaction.
				DomainRoleInfo.SetRolePlayer(this, ModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the Model linked to an element playing the Namespace role.
		/// </summary>
		/// <param name="element">Element playing the Namespace role of the ModelHasNamespaces instance.</param>
		/// <returns>Model instance or null if not found.</returns>
		[DebuggerStepThrough()]
		public static Model GetModel(Namespace element)
		{
			// Passes the Namespace role id, the end this element plays, so the lookup returns the
			// Model at the other end. as gives null when there is none.
			return DomainRoleInfo.GetLinkedElement(element, ModelHasNamespaces.NamespaceDomainRoleId) as Model;
		}

		/// <summary>
		/// Sets the Model linked to an element playing the Namespace role.
		/// </summary>
		/// <param name="element">Element playing the Namespace role of the ModelHasNamespaces instance.</param>
		/// <param name="newModel">New Model instance.</param>
		[DebuggerStepThrough()]
		public static void SetModel(Namespace element, Model newModel)
		{
			// Links element to newModel through the Namespace role, whose multiplicity is One, so
			// the earlier Model link of element is replaced.
			DomainRoleInfo.SetLinkedElement(element, ModelHasNamespaces.NamespaceDomainRoleId, newModel);
		}
		/// <summary>
		/// Role Id for Namespace (target end).
		/// </summary>
		public static readonly Guid NamespaceDomainRoleId = new Guid(0x1134292e, 0xebda, 0x4529, 0x8a, 0x09, 0x29, 0x1e, 0xe9, 0xcd, 0x55, 0xb3);
		/// <summary>
		/// Namespace (target role player).
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Model", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ModelHasNamespaces/Namespace.PropertyDisplayName", PropagatesDelete = true, PropagatesCopy = true, Multiplicity = Multiplicity.One)]
		[DomainObjectId("1134292e-ebda-4529-8a09-291ee9cd55b3")]
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.ModelHasNamespaces/Namespace.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.ModelHasNamespaces/Namespace.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual Namespace Namespace
		{
			// Step-over attribute, matching the Model accessors.
			[DebuggerStepThrough()]
			get
			{
				// Reads the Namespace end by the target role id. The direct cast throws on a
				// player of another type.
				return (Namespace)DomainRoleInfo.GetRolePlayer(this, NamespaceDomainRoleId);
			}
			// Stepped over like the getter.
			[DebuggerStepThrough()]
			set
			{
				// Swaps the Namespace this link embeds while keeping the same Model end. It needs
				// a transaction.
				DomainRoleInfo.SetRolePlayer(this, NamespaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Returns a LinkedElementCollection&lt;Namespace&gt; of all Namespace instances for a given Model instance.
		/// </summary>
		/// <param name="element">Element playing the Model role of the ModelHasNamespaces instance.</param>
		/// <returns>LinkedElementCollection&lt;Namespace&gt;.</returns>
		[DebuggerStepThrough()]
		public static LinkedElementCollection<Namespace> GetNamespaces(Model element)
		{
			// Creates a new collection per call over element and the Model role id. It lists the
			// Namespaces embedded in that Model and is empty if there are none.
			return new LinkedElementCollection<Namespace>(element, ModelDomainRoleId);
		}

		/// <summary>
		/// Return a list of ModelHasNamespaces instances that have links to a given Model instance.
		/// </summary>
		/// <param name="modelInstance">Model player for this relationship instance.</param>
		/// <returns>ReadOnlyCollection&lt;ModelHasNamespaces&gt;.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<ModelHasNamespaces> GetLinksToNamespaces(Model modelInstance)
		{
			// Gives the ModelHasNamespaces links rather than the Namespaces at their far ends.
			return DomainRoleInfo.GetElementLinks<ModelHasNamespaces>(modelInstance, ModelDomainRoleId);
		}

		/// <summary>
		/// Get the instance of this link type from a given Namespace instance.
		/// </summary>
		/// <param name="namespaceInstance">Namespace player for this relationship instance.</param>
		/// <returns>ModelHasNamespaces instance or null.</returns>
		[DebuggerStepThrough()]
		public static ModelHasNamespaces GetLinkToModel(Namespace namespaceInstance)
		{
		// Looks up links from the Namespace end, whose multiplicity One allows at most one.
		IList<ModelHasNamespaces> links = DomainRoleInfo.GetElementLinks<ModelHasNamespaces>(namespaceInstance, ModelHasNamespaces.NamespaceDomainRoleId);
			// A debug-only check of that limit. Other builds skip it.
			Debug.Assert(links.Count <= 1, "Multiplicity of Namespace not obeyed.");
			// Returns null for a Namespace not yet in any Model, and the sole link otherwise.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Return a list of ModelHasNamespaces instances that link a given Model instance to a given Namespace instance.
		/// </summary>
		/// <param name="source">Model player for this relationship instance.</param>
		/// <param name="target">Namespace player for this relationship instance.</param>
		/// <returns>ReadOnlyCollection&lt;ModelHasNamespaces&gt;.</returns>
		[DebuggerStepThrough()]
		public static ReadOnlyCollection<ModelHasNamespaces> GetLinks(Model source, Namespace target)
		{
			// Collects matches in a separate list, so the read-only result does not expose the
			// lookup's own list.
			List<ModelHasNamespaces> instances = new List<ModelHasNamespaces>();
			// Every Namespace link of source is visited, so the cost tracks how many Namespaces
			// the Model holds.
			IList<ModelHasNamespaces> links = DomainRoleInfo.GetElementLinks<ModelHasNamespaces>(source, ModelDomainRoleId);
			// Links are tested in the order the lookup gives them.
			foreach (ModelHasNamespaces link in links)
			{
				// Compares each link's Namespace end with target through target.Equals, so target
				// must be non-null if source has any links.
				if (target.Equals(link.Namespace))
				{
					// All matches are kept, not just the first.
					instances.Add(link);
				}
			}
			// For example, a Model with no links yields an empty read-only collection rather than
			// null.
			return instances.AsReadOnly();
		}

		/// <summary>
		/// Return the instance of a ModelHasNamespaces, given the source and target objects
		/// at its endpoints.
		/// </summary>
		/// <param name="source">Model player for this relationship instance.</param>
		/// <param name="target">Namespace player for this relationship instance.</param>
		/// <returns>ModelHasNamespaces instance or null if no such link is present</returns>
		[DebuggerStepThrough()]
		public static ModelHasNamespaces GetLink(Model source, Namespace target)
		{
			// Same lookup as GetLinks, but it ends at the first hit.
			IList<ModelHasNamespaces> links = DomainRoleInfo.GetElementLinks<ModelHasNamespaces>(source, ModelDomainRoleId);
			// The visiting order decides which link is returned if several match.
			foreach (ModelHasNamespaces link in links)
			{
				// Same Equals test on the Namespace end, needing a non-null target when links
				// exist.
				if (target.Equals(link.Namespace))
				{
					// The first match wins, and later ones are not examined.
					return link;
				}
			}
			// Returns null when no link of source reaches target.
			return null;
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="source">Model player for this relationship instance.</param>
		/// <param name="target">Namespace player for this relationship instance.</param>
		public ModelHasNamespaces(Model source, Namespace target)
			:
				base(source != null ? source.Partition : null, new RoleAssignment[] { new RoleAssignment(ModelDomainRoleId, source), new RoleAssignment(NamespaceDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		public ModelHasNamespaces(Store store, params RoleAssignment[] roleAssignments)
			:
				this(store != null ? store.DefaultPartition : null, roleAssignments, null)	{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		/// <param name="propertyAssignments">New relationship property values.</param>
		public ModelHasNamespaces(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			:
				this(store != null ? store.DefaultPartition : null, roleAssignments, propertyAssignments) { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		public ModelHasNamespaces(Partition partition, params RoleAssignment[] roleAssignments)
			:
				this(partition, roleAssignments, null)	{}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="partition">Partition for domain model.</param>
		/// <param name="roleAssignments">Domain model role/player pairs for this relationship.</param>
		/// <param name="propertyAssignments">New relationship property values.</param>
		public ModelHasNamespaces(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			:
				base(partition, roleAssignments, propertyAssignments) { }
		#endregion

	}
	#endregion

	// END GENERATED DSL BIND - DO NOT REMOVE THIS LINE : ModelHasNamespaces
}
