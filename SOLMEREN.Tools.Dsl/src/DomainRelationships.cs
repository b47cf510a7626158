/*
 * Defines the two link types that connect classes in the model store, and static helpers that walk
 * those links from either end. Every read or write goes through DomainRoleInfo with a role id, and
 * that id always names the role played by the element passed in. The helper then returns or
 * changes the element at the opposite end. ClassHasOperations is embedding and gives each
 * ClassOperation exactly one owning Class. ClassHasSubClasses is a plain reference between two
 * Class elements, so only its role ids tell superclass from subclass. All setters and constructors
 * change the store, so callers make them inside an open store transaction.
 */
namespace SOLMEREN.Tools.Dsl
{
	#region ClassHasOperations domain relationship class

	/// <summary>
	/// A domain relationship.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute(IsEmbedding = true)]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("28550afe-e15a-4c8a-bffe-b24cd44df027")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasOperations.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasOperations.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	public class ClassHasOperations : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ClassHasOperations domain relationship Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x28550afe,0xe15a,0x4c8a,0xbf,0xfe,0xb2,0x4c,0xd4,0x4d,0xf0,0x27);

		/// <summary>
		/// ClassHasOperations domain relationship constructor.
		/// </summary>
		public ClassHasOperations(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.ClassOperation target)
			: base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ClassHasOperations.ClassDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ClassHasOperations.OperationDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// ClassHasOperations domain relationship constructor.
		/// </summary>
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}

		/// <summary>
		/// ClassHasOperations domain relationship constructor.
		/// </summary>
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// ClassHasOperations domain relationship constructor.
		/// </summary>
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// ClassHasOperations domain relationship constructor.
		/// </summary>
		public ClassHasOperations(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role Id definitions

		/// <summary>
		/// ClassHasOperations.Class domain role Id.
		/// </summary>
		public static readonly global::System.Guid ClassDomainRoleId = new global::System.Guid(0x2b0b83c,0x23a7,0x4b9c,0xac,0xf2,0x9e,0x2e,0xd8,0x53,0x18,0xcf);

		/// <summary>
		/// ClassHasOperations.Operation domain role Id.
		/// </summary>
		public static readonly global::System.Guid OperationDomainRoleId = new global::System.Guid(0x77266b72,0xf53a,0x454e,0xbc,0x9d,0xc7,0x29,0xf0,0x23,0xbb,0x91);

		#endregion
		#region Domain role properties

		#region ClassHasOperations.Class domain role backing property

		/// <summary>
		/// (The ClassHasOperations.Class role represents the ClassHasOperations.Operations property of the Class class.)
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Operations", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ClassHasOperations/Class.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("02b0b83c-23a7-4b9c-acf2-9e2ed85318cf")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasOperations/Class.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasOperations/Class.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.Class Class
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns whichever element plays the Class role on this particular link. The
				// direct cast throws rather than returning null if a non-Class element ever sat at
				// this end.
				return (global::SOLMEREN.Tools.Dsl.Class)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasOperations.ClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this existing link at a different class instead of creating a new
				// link. The old class loses one operation, the new class gains one, and the
				// operation still has exactly one owner.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasOperations.ClassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Helper method to get the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.Class GetClass(global::SOLMEREN.Tools.Dsl.ClassOperation element)
		{
			// The operation is the starting point, so the Operation role id is passed and the
			// element at the Class end comes back. The as cast yields null when the operation has
			// no owner link. Example: with op1 owned by class A, GetClass(op1) returns A.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, SOLMEREN.Tools.Dsl.ClassHasOperations.OperationDomainRoleId) as global::SOLMEREN.Tools.Dsl.Class;
		}

		/// <summary>
		/// Helper method to set the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetClass(global::SOLMEREN.Tools.Dsl.ClassOperation element, global::SOLMEREN.Tools.Dsl.Class newClass)
		{
			// Works from the operation's end, because the Operation role id is passed, and makes
			// newClass its owner. The Operation end has multiplicity One, so the operation is
			// re-linked rather than given a second owner.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, SOLMEREN.Tools.Dsl.ClassHasOperations.OperationDomainRoleId, newClass);
		}
		#endregion
		#region ClassHasOperations.Operation domain role backing property

		/// <summary>
		/// (The ClassHasOperations.Operation role represents the ClassHasOperations.Class property of the ClassOperation class.)
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Class", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ClassHasOperations/Operation.PropertyDisplayName", PropagatesDelete = true, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("77266b72-f53a-454e-bc9d-c729f023bb91")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasOperations/Operation.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasOperations/Operation.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.ClassOperation Operation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the element playing the Operation role on this link. As with Class, the
				// cast throws if the element there is not a ClassOperation.
				return (global::SOLMEREN.Tools.Dsl.ClassOperation)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasOperations.OperationDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swaps which operation this link holds. The Operation end allows exactly one link
				// per operation, so the replacement must not already belong to another class.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasOperations.OperationDomainRoleId, value);
			}
		}

		/// <summary>
		/// Helper method to get the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.ClassOperation> GetOperations(global::SOLMEREN.Tools.Dsl.Class element)
		{
			// Here the class is the starting point, so the Class role id is passed. The collection
			// is built from the element and role on each call and lists the operations at the far
			// end of its links. Example: class A owning op1 and op2 gives a two-item collection,
			// and a class with no operations gives an empty one.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.ClassOperation>(element, SOLMEREN.Tools.Dsl.ClassHasOperations.ClassDomainRoleId);
		}

		/// <summary>
		/// Helper method to get one or more links attached from the other side of the relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasOperations> GetLinksToOperations(SOLMEREN.Tools.Dsl.Class classInstance)
		{
			// Returns the link objects rather than the operations, for callers that must inspect
			// or delete one specific ownership link. The collection is empty when the class owns
			// nothing.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasOperations>(classInstance, ClassHasOperations.ClassDomainRoleId);
		}

		/// <summary>
		/// Helper method to get the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ClassHasOperations GetLinkToClass(global::SOLMEREN.Tools.Dsl.ClassOperation operationInstance)
		{
			// Gathers the links in which this operation plays the Operation role. The multiplicity
			// declared on that role permits at most one such link.
			System.Collections.Generic.IList<SOLMEREN.Tools.Dsl.ClassHasOperations> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasOperations>(operationInstance, ClassHasOperations.OperationDomainRoleId);
			// This check runs only in debug builds. In a release build, a model with several links
			// skips it and the first link is returned.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Operation not obeyed.");
			// An operation not yet attached to any class has no link. Returning null here avoids
			// indexing into an empty list.
			if (links.Count == 0)
			{
				return null;
			}
			// Exactly one link exists at this point: the owner link of the operation.
			return links[0];
		}
		#endregion
		#region Helper methods for linked elements

		/// <summary>
		/// Helper method to get all the elements involved in the relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasOperations> GetLinks(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.ClassOperation target)
		{
			// The result list starts empty, so a pair with no link between them yields an empty
			// read-only collection rather than null.
			global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasOperations> elements = new global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasOperations>();
			// Only the source's own links are scanned, so the cost grows with the number of
			// operations on that class, not with the size of the model.
			System.Collections.Generic.IList<SOLMEREN.Tools.Dsl.ClassHasOperations> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasOperations>(source, ClassHasOperations.ClassDomainRoleId);
			foreach (ClassHasOperations link in links)
			{
				// Equals is called on target, so target must not be null. Every matching link is
				// kept. Example: if A were linked to op1 twice, both links would be returned.
				if (target.Equals(link.Operation))
				{
					elements.Add(link);
				}
			}
			// Wrapping the list read-only stops callers from adding to it. The links in it can
			// still be changed or deleted through the store.
			return elements.AsReadOnly();
		}

		/// <summary>
		/// Helper method to get an instance of this relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ClassHasOperations GetLink(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.ClassOperation target)
		{
			// This is the same scan as GetLinks, but it stops at the first match instead of
			// collecting all of them.
			System.Collections.Generic.IList<SOLMEREN.Tools.Dsl.ClassHasOperations> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasOperations>(source, ClassHasOperations.ClassDomainRoleId);
			foreach (ClassHasOperations link in links)
			{
				// Equals is called on the argument, so a null target throws here too.
				if (target.Equals(link.Operation))
				{
					// Returns the earliest match in the order the store hands back links. Any
					// later duplicates are ignored.
					return link;
				}
			}
			// Reached when the class does not own target, including when target belongs to a
			// different class.
			return null;
		}
		#endregion
		#endregion
	}
	#endregion // ClassHasOperations domain relationship class

	#region ClassHasSubClasses domain relationship class

	/// <summary>
	/// A domain relationship.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("7a7123aa-81c4-4379-9607-27fffe42a393")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasSubClasses.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasSubClasses.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	public class ClassHasSubClasses : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ClassHasSubClasses domain relationship Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x7a7123aa,0x81c4,0x4379,0x96,0x07,0x27,0xff,0xfe,0x42,0xa3,0x93);

		/// <summary>
		/// ClassHasSubClasses domain relationship constructor.
		/// </summary>
		public ClassHasSubClasses(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Class target)
			: base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ClassHasSubClasses.SuperclassDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ClassHasSubClasses.SubclassDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// ClassHasSubClasses domain relationship constructor.
		/// </summary>
		public ClassHasSubClasses(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(store, roleAssignments, null)
		{
		}

		/// <summary>
		/// ClassHasSubClasses domain relationship constructor.
		/// </summary>
		public ClassHasSubClasses(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base((store != null ? store.DefaultPartition : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// ClassHasSubClasses domain relationship constructor.
		/// </summary>
		public ClassHasSubClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// ClassHasSubClasses domain relationship constructor.
		/// </summary>
		public ClassHasSubClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role Id definitions

		/// <summary>
		/// ClassHasSubClasses.Superclass domain role Id.
		/// </summary>
		public static readonly global::System.Guid SuperclassDomainRoleId = new global::System.Guid(0x1b0a906,0xd173,0x4f22,0x8b,0xf9,0x26,0xa3,0xd1,0x8b,0xba,0x14);

		/// <summary>
		/// ClassHasSubClasses.Subclass domain role Id.
		/// </summary>
		public static readonly global::System.Guid SubclassDomainRoleId = new global::System.Guid(0xe23b4cf7,0x5a1d,0x4fd9,0xa6,0xf4,0x01,0x9b,0xb8,0x31,0xd0,0x12);

		#endregion
		#region Domain role properties

		#region ClassHasSubClasses.Superclass domain role backing property

		/// <summary>
		/// (The ClassHasSubClasses.Superclass role represents the ClassHasSubClasses.SubClasses property of the Class class.)
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "SubClasses", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ClassHasSubClasses/Superclass.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("01b0a906-d173-4f22-8bf9-26a3d18bba14")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasSubClasses/Superclass.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasSubClasses/Superclass.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.Class Superclass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Both ends of this relationship hold a Class, so the role id, not the element
				// type, decides that the superclass end is read.
				return (global::SOLMEREN.Tools.Dsl.Class)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasSubClasses.SuperclassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this link to a new superclass. The subclass end of the link stays the
				// same, so that class still has at most one superclass.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasSubClasses.SuperclassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Helper method to get the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.Class GetSuperClass(global::SOLMEREN.Tools.Dsl.Class element)
		{
			// The starting class plays the Subclass role, so SubclassDomainRoleId is passed and
			// its superclass comes back. The result is null when there is none, which the ZeroOne
			// end allows. Example: with B a subclass of A, GetSuperClass(B) is A and
			// GetSuperClass(A) is null.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, SOLMEREN.Tools.Dsl.ClassHasSubClasses.SubclassDomainRoleId) as global::SOLMEREN.Tools.Dsl.Class;
		}

		/// <summary>
		/// Helper method to set the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetSuperClass(global::SOLMEREN.Tools.Dsl.Class element, global::SOLMEREN.Tools.Dsl.Class newSuperclass)
		{
			// Sets the superclass of element from the subclass side. The Subclass end holds at
			// most one link, so an existing superclass link is replaced rather than joined by a
			// second one.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, SOLMEREN.Tools.Dsl.ClassHasSubClasses.SubclassDomainRoleId, newSuperclass);
		}
		#endregion
		#region ClassHasSubClasses.Subclass domain role backing property

		/// <summary>
		/// (The ClassHasSubClasses.Subclass role represents the ClassHasSubClasses.SuperClass property of the Class class.)
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "SuperClass", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ClassHasSubClasses/Subclass.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e23b4cf7-5a1d-4fd9-a6f4-019bb831d012")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasSubClasses/Subclass.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasSubClasses/Subclass.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.Class Subclass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the subclass end of this link. No role in this relationship propagates
				// delete, so removing a link leaves both classes in the model.
				return (global::SOLMEREN.Tools.Dsl.Class)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasSubClasses.SubclassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Moves this link to a different subclass. The new subclass must not already have
				// a superclass link, because its end allows at most one.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasSubClasses.SubclassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Helper method to get the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class> GetSubClasses(global::SOLMEREN.Tools.Dsl.Class element)
		{
			// The class plays the Superclass role, so that id is passed, and the collection lists
			// every class whose superclass is element. Example: if B and C both derive from A,
			// GetSubClasses(A) holds B and C, and GetSubClasses(B) is empty.
			return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class>(element, SOLMEREN.Tools.Dsl.ClassHasSubClasses.SuperclassDomainRoleId);
		}

		/// <summary>
		/// Helper method to get one or more links attached from the other side of the relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasSubClasses> GetLinksToSubClasses(SOLMEREN.Tools.Dsl.Class superclassInstance)
		{
			// Returns the links from this class to each of its subclasses, or an empty collection
			// for a class that has none.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasSubClasses>(superclassInstance, ClassHasSubClasses.SuperclassDomainRoleId);
		}

		/// <summary>
		/// Helper method to get the link from the other end of the relationship
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ClassHasSubClasses GetLinkToSuperClass(global::SOLMEREN.Tools.Dsl.Class subclassInstance)
		{
			// Gathers the links in which this class is the subclass. The ZeroOne multiplicity on
			// that end allows at most one.
			System.Collections.Generic.IList<SOLMEREN.Tools.Dsl.ClassHasSubClasses> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasSubClasses>(subclassInstance, ClassHasSubClasses.SubclassDomainRoleId);
			// This check runs in debug builds only. Release builds fall through and use the first
			// link.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of Subclass not obeyed.");
			// A class with no superclass has no such link, so null is returned. Unlike operations,
			// this is a normal state here, since the end is ZeroOne.
			if (links.Count == 0)
			{
				return null;
			}
			// Returns the single link to the superclass of this class.
			return links[0];
		}
		#endregion
		#region Helper methods for linked elements

		/// <summary>
		/// Helper method to get all the elements involved in the relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasSubClasses> GetLinks(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Class target)
		{
			// The result list starts empty, so an unrelated pair gives an empty read-only
			// collection.
			global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasSubClasses> elements = new global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasSubClasses>();
			// Only links where source is the superclass are scanned, so argument order matters.
			// Example: with B a subclass of A, GetLinks(A, B) finds the link and GetLinks(B, A)
			// returns an empty collection.
			System.Collections.Generic.IList<SOLMEREN.Tools.Dsl.ClassHasSubClasses> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasSubClasses>(source, ClassHasSubClasses.SuperclassDomainRoleId);
			foreach (ClassHasSubClasses link in links)
			{
				// target must not be null, because Equals is called on it. Each link whose
				// subclass end equals target is kept.
				if (target.Equals(link.Subclass))
				{
					elements.Add(link);
				}
			}
			// Callers get a read-only view of the matches, and the links in it can still be edited
			// through the store.
			return elements.AsReadOnly();
		}

		/// <summary>
		/// Helper method to get an instance of this relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ClassHasSubClasses GetLink(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Class target)
		{
			// This is the same directional scan as GetLinks: source must be the superclass and
			// target the subclass.
			System.Collections.Generic.IList<SOLMEREN.Tools.Dsl.ClassHasSubClasses> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<SOLMEREN.Tools.Dsl.ClassHasSubClasses>(source, ClassHasSubClasses.SuperclassDomainRoleId);
			foreach (ClassHasSubClasses link in links)
			{
				// Equals is called on the argument, so a null target throws here as well.
				if (target.Equals(link.Subclass))
				{
					// Returns the first link in store order that leads from source to target.
					return link;
				}
			}
			// Returned when target is not a direct subclass of source. Deeper descendants are not
			// searched, so with C under B under A, GetLink(A, C) is null.
			return null;
		}
		#endregion
		#endregion
	}
	#endregion // ClassHasSubClasses domain relationship class
}
