/*
 * Declares the embedding relationship through which an Interface owns InterfaceOperation elements,
 * and gives typed access to both ends of that link. The class keeps no data of its own: every
 * property and static helper passes InterfaceDomainRoleId or OperationDomainRoleId to
 * DomainRoleInfo, and the store holds the players. The static helpers navigate from either end,
 * from an Interface to its many operations or links, and from an InterfaceOperation back to its
 * single owning Interface or link. The Operation role's attributes set the rules the helpers rely
 * on: multiplicity One gives each operation exactly one owner, and PropagatesDelete on that role
 * carries deletion from the link to the operation.
 */
namespace SOLMEREN.Tools.Dsl
{
	#region InterfaceHasOperation
	// MetaRelationship: InterfaceHasOperation (d40a3556-076f-4947-8226-9ef6a81635b7)
	/// <summary>
	/// Defines a link between an Interface and an InterfaceOperation.
	/// </summary>
	// Relationship class.
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceHasOperation.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceHasOperation.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainObjectId("d40a3556-076f-4947-8226-9ef6a81635b7")]
	public class InterfaceHasOperation : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor

		/// <summary>
		/// InterfaceHasOperation domain class constructor.
		/// </summary>
		/// <param name="source">Interface instance that plays the role of 'Interface'.</param>
		/// <param name="target">InterfaceOperation instance that plays the role of 'Operation'.</param>
		public InterfaceHasOperation(global::SOLMEREN.Tools.Dsl.Interface source, global::SOLMEREN.Tools.Dsl.InterfaceOperation target) : 
				base(source == null ? null : source.Partition,
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {new global::Microsoft.VisualStudio.Modeling.RoleAssignment(InterfaceDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(OperationDomainRoleId, target)},
					null)
		{
		}
		
		/// <summary>
		/// InterfaceHasOperation domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player instance associations to be set up at the creation
		///                               time.</param>
		public InterfaceHasOperation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this(store == null ? null : store.DefaultPartition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// InterfaceHasOperation domain class constructor.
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
		public InterfaceHasOperation(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				this(store == null ? null : store.DefaultPartition, roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// InterfaceHasOperation domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player instance associations to be set up at the creation
		///                               time.</param>
		public InterfaceHasOperation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				this(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// InterfaceHasOperation domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="roleAssignments">List of domain role to player instance associations to be set up at the creation
		///                               time.</param>
		/// <param name="propertyAssignments">List of domain property id to value associations to be set up at the
		///                                   creation time.</param>
		public InterfaceHasOperation(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion

		#region Domain Role 'Interface'
		/// <summary>
		/// The 'Interface' domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("ee68f575-105c-4441-82e5-e96b4736929c")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceHasOperation/Interface.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceHasOperation/Interface.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName="Operations", PropertyDisplayNameKey="SOLMEREN.Tools.Dsl.InterfaceHasOperation/Interface.PropertyDisplayName", Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		public virtual global::SOLMEREN.Tools.Dsl.Interface Interface
		{
			// DebuggerStepThrough on both accessors makes the debugger step over these one-call
			// wrappers into the store instead of stopping inside them.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads whichever element the store has recorded for the Interface end of this
				// link; the explicit cast throws InvalidCastException if that player is not an
				// Interface.
				return ((global::SOLMEREN.Tools.Dsl.Interface)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, InterfaceDomainRoleId)));
			}
			// Same stepping behaviour as the getter; the setter only forwards to the store.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points the owning end of this existing link, so the same link and its
				// operation move under another Interface; like any store change, this must run
				// inside a store transaction.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, InterfaceDomainRoleId, value);
			}
		}
		#endregion
		#region Domain Role 'Operation'
		/// <summary>
		/// The 'Operation' domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("57553923-0aa0-47cb-85a8-519cf2f287d6")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceHasOperation/Operation.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceHasOperation/Operation.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName="Interface", PropertyDisplayNameKey="SOLMEREN.Tools.Dsl.InterfaceHasOperation/Operation.PropertyDisplayName", PropagatesDelete=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		public virtual global::SOLMEREN.Tools.Dsl.InterfaceOperation Operation
		{
			// Accessors for the owned end, marked DebuggerStepThrough like those of the Interface
			// role.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the player of the Operation end through its role id; the cast throws if
				// the store holds a player of another type.
				return ((global::SOLMEREN.Tools.Dsl.InterfaceOperation)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, OperationDomainRoleId)));
			}
			// Setter counterpart of the Operation getter.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swaps which operation this link points at; the old operation loses this link and
				// therefore its owner, which the multiplicity of One on this role does not allow
				// to persist.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, OperationDomainRoleId, value);
			}
		}
		#endregion
	#region Role-Play Methods

	/// <summary>
	/// Returns the collection of Operation instances related to the element through a InterfaceHasOperation link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ZeroMany
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.InterfaceOperation> GetOperations(global::SOLMEREN.Tools.Dsl.Interface element)
	{
		// Builds a collection over the links in which element plays the Interface role, so it
		// lists that interface's operations through the store; passing the source-side role id is
		// what makes it yield the far end, the operations.
		return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.InterfaceOperation>(element, global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.InterfaceDomainRoleId);
	}

	/// <summary>
	/// Returns the element of type Interface instance related to the element through a InterfaceHasOperation link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ExactlyOne
	/// Element: Interface
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::SOLMEREN.Tools.Dsl.Interface GetInterface(global::SOLMEREN.Tools.Dsl.InterfaceOperation element)
	{
		// Starts from the operation and follows its Operation role to the player at the other end;
		// the as cast gives null when there is no linked element of type Interface, so callers
		// must handle an unowned operation.
		return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, OperationDomainRoleId) as global::SOLMEREN.Tools.Dsl.Interface;
	}

	/// <summary>
	/// Sets a new InterfaceOperation element which is related to the element through a newInterfaceHasOperation link.
	/// The old element related to the element will be disconnected.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ExactlyOne
	/// Element: Interface
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static void SetInterface(global::SOLMEREN.Tools.Dsl.InterfaceOperation element, global::SOLMEREN.Tools.Dsl.Interface newInterface)
	{
		// Sets the owner from the operation's side; because the Operation role allows one link,
		// this is the way to move an operation to another interface without first finding and
		// deleting its old link.
		global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, OperationDomainRoleId, newInterface);
	}

	/// <summary>
	/// Returns the collection of InterfaceHasOperation element links related to the element through a InterfaceHasOperation link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ZeroMany
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation> GetLinksToOperations(global::SOLMEREN.Tools.Dsl.Interface interfaceInstance)
	{
		// Returns the link objects rather than the operations, for callers that need the
		// relationship itself, for example to delete one link; an interface with no operations
		// gives an empty collection.
		return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation>(interfaceInstance, global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.InterfaceDomainRoleId);
	}

	/// <summary>
	/// Returns the InterfaceHasOperation element link related to the element through a InterfaceHasOperation link.
	/// </summary>
	/// <remarks>
	/// Multiplicity: ExactlyOne
	/// Element: InterfaceHasOperation
	/// </remarks>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::SOLMEREN.Tools.Dsl.InterfaceHasOperation GetLinkToInterface(global::SOLMEREN.Tools.Dsl.InterfaceOperation operationInstance)
	{
		// Looks up links from the operation's end, where the multiplicity of One means the store
		// should hold at most one.
		global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation>(operationInstance, global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.OperationDomainRoleId);
		// The assert runs only in debug builds; in a release build a second link passes unnoticed
		// and the method returns the first.
		global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Operation not obeyed.");
		// An operation with no owner yet, or one whose link was just removed, has no link, so the
		// method returns null rather than indexing an empty list.
		if (links.Count == 0)
		{
			return (global::SOLMEREN.Tools.Dsl.InterfaceHasOperation)null;
		}
		// The single owning link, the only entry the multiplicity allows.
		return links[0];
	}

	/// <summary>
	/// Gets the collection of InterfaceHasOperation links, between the source element and targeted Operation element.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation> GetLinks(global::SOLMEREN.Tools.Dsl.Interface source, global::SOLMEREN.Tools.Dsl.InterfaceOperation target)
	{
		// A new list is filled and returned, so the result does not change when links are added or
		// removed later.
		global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation> links = new global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation>();
		// The scan starts from the source side, so its cost grows with the number of operations
		// the interface owns.
		global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation> linksEnum = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation>(source, global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.InterfaceDomainRoleId);
		foreach (global::SOLMEREN.Tools.Dsl.InterfaceHasOperation link in linksEnum)
		{
			// target must not be null, because Equals is called on it; for an interface owning
			// operations A and B with target B, only the link to B passes this test.
			if (target.Equals(link.Operation))
			{
				// Every match is kept; more than one appears only if duplicate links between the
				// same pair exist.
				links.Add(link);
			}
		}
		// The caller gets a read-only wrapper over the list just built, empty when source does not
		// own target.
		return links.AsReadOnly();
	}

	/// <summary>
	/// Gets the InterfaceHasOperation link, between the source element and targeted Operation element.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	public static global::SOLMEREN.Tools.Dsl.InterfaceHasOperation GetLink(global::SOLMEREN.Tools.Dsl.Interface source, global::SOLMEREN.Tools.Dsl.InterfaceOperation target)
	{
		// Same source-side scan as GetLinks, but it stops at the first match instead of collecting
		// all of them.
		global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation> linksEnum = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasOperation>(source, global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.InterfaceDomainRoleId);
		foreach (global::SOLMEREN.Tools.Dsl.InterfaceHasOperation link in linksEnum)
		{
			// As in GetLinks, target must be non-null for Equals to be called.
			if (target.Equals(link.Operation))
			{
				// Returns at once, so any further duplicate links to the same target are not
				// examined.
				return link;
			}
		}
		// source does not own target, including when source owns no operations at all.
		return null;
	}
	#endregion
		#region Identifiers

		/// <summary>
		/// InterfaceHasOperation domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd40a3556, 0x076f, 0x4947, 0x82, 0x26, 0x9e, 0xf6, 0xa8, 0x16, 0x35, 0xb7);

		/// <summary>
		/// InterfaceDomainRoleId: The domain role identifier of 'Interface' role.
		/// </summary>
		public static readonly global::System.Guid InterfaceDomainRoleId = new global::System.Guid(0xee68f575, 0x105c, 0x4441, 0x82, 0xe5, 0xe9, 0x6b, 0x47, 0x36, 0x92, 0x9c);

	
		/// <summary>
		/// OperationDomainRoleId: The domain role identifier of 'Operation' role.
		/// </summary>
		public static readonly global::System.Guid OperationDomainRoleId = new global::System.Guid(0x57553923, 0x0aa0, 0x47cb, 0x85, 0xa8, 0x51, 0x9c, 0xf2, 0xf2, 0x87, 0xd6);
	
		#endregion
	}
	#endregion
	
}
