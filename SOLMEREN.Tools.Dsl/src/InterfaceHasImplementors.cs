/*
 * Defines a link element in the modelling store that joins one Interface, in the source role, to
 * one Class, in the target role. Each link records its two ends under two role ids, and the
 * Interface and Class properties read or replace those ends. Static helpers answer questions from
 * either side: the counterpart elements as live collections, the link objects themselves, or the
 * links of one interface that reach a given class. Every lookup goes through DomainRoleInfo keyed
 * by the role the queried element plays, so a Class is always queried with ClassDomainRoleId and
 * an Interface with InterfaceDomainRoleId.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
namespace SOLMEREN.Tools.Dsl
{
	#region InterfaceHasImplementors domain relationship

	/// <summary>
	/// The id in this attribute and DomainClassId hold the same value, as do each role property's
	/// DomainObjectId and its role id field, so each pair names the same relationship or role.
	/// </summary>
	[DomainObjectId("38d412b9-2370-463c-95a6-b95111b97d65")]
	[DomainRelationship]
	[DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceHasImplementors.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceHasImplementors.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	public class InterfaceHasImplementors : ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// DomainClass id for InterfaceHasImplementors.
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x38d412b9,0x2370,0x463c,0x95,0xa6,0xb9,0x51,0x11,0xb9,0x7d,0x65);


		/// <summary>
		/// Domain Role Id for Interface.
		/// </summary>
		public static readonly System.Guid InterfaceDomainRoleId = new System.Guid(0x927a8891,0x3bb7,0x4242,0xbf,0x6d,0xd9,0xff,0xef,0x49,0x7a,0xb1);


		/// <summary>
		/// Domain Role Id for Class.
		/// </summary>
		public static readonly System.Guid ClassDomainRoleId = new System.Guid(0xfbb9691b,0x2ad3,0x4a80,0xa2,0xf6,0xfc,0xf3,0xa7,0x83,0x7c,0xb6);

		/// <summary>
		/// Constructor. Creates a link between the given source and target,
		/// in the partition of the source.
		/// </summary>
		public InterfaceHasImplementors(Interface source, Class target) : 
				base((source != null ? source.Partition : null), new RoleAssignment[]{new RoleAssignment(InterfaceDomainRoleId, source), new RoleAssignment(ClassDomainRoleId, target)}, null) 
		{
		}

		/// <summary>
		/// The Store overloads put the link in the store's default partition; a null store passes a
		/// null partition on to the base constructor.
		/// </summary>
		public InterfaceHasImplementors(Store store, params RoleAssignment[] roleAssignments)
			: this((store != null ? store.DefaultPartition : null), roleAssignments, null) 
		{
		}

		public InterfaceHasImplementors(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments) 
		{
		}

		/// <summary>
		/// Passing null property assignments sets no domain property values at creation; the role
		/// assignments must fill both the Interface and the Class role ids.
		/// </summary>
		public InterfaceHasImplementors(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null) 
		{
		}

		/// <summary>
		/// Every overload ends here, and the base ElementLink constructor creates the link in the
		/// given partition.
		/// </summary>
		public InterfaceHasImplementors(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
			


		}

		#endregion
		#region Interface domain role

		/// <summary>
		/// Returns related Interface
		/// </summary>
		[DomainObjectId("927a8891-3bb7-4242-bf6d-d9ffef497ab1")]
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Classes", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.InterfaceHasImplementors/Interface.PropertyDisplayName", Multiplicity=Multiplicity.ZeroMany)]
		[DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceHasImplementors/Interface.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceHasImplementors/Interface.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.Interface Interface
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast is to Interface because the source role is declared with that type.
				return (global::SOLMEREN.Tools.Dsl.Interface)DomainRoleInfo.GetRolePlayer(this, InterfaceDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting this moves the link's source end to another Interface, so the link then
				// counts among that interface's classes instead of the old one's.
				DomainRoleInfo.SetRolePlayer(this, InterfaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Works from the Class side: the collection is built on ClassDomainRoleId because the
		/// element passed plays the Class role, and it yields the Interfaces at the opposite end of
		/// each of its links.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static  LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface> GetInterfaces(global::SOLMEREN.Tools.Dsl.Class element)
		{
			return new LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface>(element, ClassDomainRoleId);
		}

		#endregion
		#region Class domain role

		/// <summary>
		/// Returns related Class
		/// </summary>
		[DomainObjectId("fbb9691b-2ad3-4a80-a2f6-fcf3a7837cb6")]
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Interfaces", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.InterfaceHasImplementors/Class.PropertyDisplayName", Multiplicity=Multiplicity.ZeroMany)]
		[DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceHasImplementors/Class.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceHasImplementors/Class.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.Class Class
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the target end of this link.
				return (global::SOLMEREN.Tools.Dsl.Class)DomainRoleInfo.GetRolePlayer(this, ClassDomainRoleId);
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, ClassDomainRoleId, value);
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static  LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class> GetClasses(global::SOLMEREN.Tools.Dsl.Interface element)
		{
			// The given interface plays InterfaceDomainRoleId, so the collection yields the
			// classes on the other end; an interface with no links gives an empty collection.
			return new LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class>(element, InterfaceDomainRoleId);
		}

		#endregion
		#region Helper methods

		/// <summary>
		/// Returns aggregated readonly collection of all links
		/// of type InterfaceHasImplementors, that point to the Interface
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static  System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors> GetLinksToClasses(global::SOLMEREN.Tools.Dsl.Interface interfaceInstance)
		{
			// Returns the link objects rather than the classes, for when the link itself must be
			// inspected or removed.
			return DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors>(interfaceInstance, InterfaceDomainRoleId);
		}

		/// <summary>
		/// Returns aggregated readonly collection of all links
		/// of type InterfaceHasImplementors, that point to the Class
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static  System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors> GetLinksToInterfaces(global::SOLMEREN.Tools.Dsl.Class classInstance)
		{
			// Mirror of GetLinksToClasses, starting from the class and returning every link that
			// names it as the Class end.
			return DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors>(classInstance, ClassDomainRoleId);
		}

		/// <summary>
		/// Returns readonly collection of links of type InterfaceHasImplementors
		/// for a given source, target elements
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static  System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors> GetLinks(
		    global::SOLMEREN.Tools.Dsl.Interface source, 
		    global::SOLMEREN.Tools.Dsl.Class target) 
		{
			// Matches are copied into a fresh list, so the returned collection does not follow
			// later changes to the links.
			List<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors> allLinks = new List<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors>(); 
			// Only the links of the given interface are scanned, so the work grows with that
			// interface's link count, not with the size of the store.
			foreach(global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors link in DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors>(source, InterfaceDomainRoleId))
			{
				// Equals is called on target, so a null target throws NullReferenceException as
				// soon as the interface has a link; with no links the loop never runs and an empty
				// collection is returned.
				if (target.Equals(link.Class)) 
				{
					allLinks.Add(link);
				}
			}
			// Example: if an interface has three links whose classes are A, B and A, a target of A
			// gives two links and a target of C gives an empty collection.
			return allLinks.AsReadOnly();
		}

		/// <summary>
		/// If there is a InterfaceHasImplementors link between
		/// given source, target elements returns it, null otherwise.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public static  global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors GetLink(
		    global::SOLMEREN.Tools.Dsl.Interface source, 
		    global::SOLMEREN.Tools.Dsl.Class target)
		{
			// Same scan as GetLinks, but it stops at the first link whose Class equals target, in
			// the order the store returns the links.
			foreach(global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors link in DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors>(source, InterfaceDomainRoleId)) 
			{
				if (target.Equals(link.Class)) 
				{
					return link;
				}
			}
			// Null means no link joins this pair, so callers must check the result before using
			// it.
			return null;
		}
		#endregion
	}
	#endregion
	}
