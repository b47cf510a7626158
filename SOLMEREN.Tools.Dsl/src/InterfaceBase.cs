#pragma warning disable 1591

namespace SOLMEREN.Tools.Dsl
{
	#region Interface

	/// <summary>
	/// DomainClass Interface
	/// Basically just priting a name and a representation shape for an interface
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e99e2ce1-54bf-455d-b227-046b5b5d29bf")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.Interface.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.Interface.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	public abstract class InterfaceBase : global::Microsoft.VisualStudio.Modeling.ModelElement // IMergeElements
	{
		#region Constructor

		/// <summary>
		/// InterfaceBase domain class constructor.
		/// </summary>
		/// <param name="partition">New element partition.</param>
		/// <param name="propertyAssignments">Initial attribute values for the new element.</param>
		protected InterfaceBase(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Domain specific constructors


		#endregion

		#region Domain class Id

		/// <summary>
		/// DomainClassId for class Interface.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe99e2ce1, 0x54bf, 0x455d, 0xb2, 0x27, 4, 0x6b, 0x5b, 0x5d, 0x29, 0xbf);
		#endregion

		#region Name domain property code
		/// <summary>
		/// Identifies domain property 'Name'.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x69200cb3, 0x6cde, 0x4636, 0xaa, 0x87, 0x32, 0xa5, 0x4d, 0x48, 0x65, 0xf6);
		/// <summary>
		/// Storage for 'Name'.
		/// </summary>
		private global::System.String namePropertyStorage = string.Empty;
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceBase, global::System.String>
		{
			private NamePropertyHandler()
			{
			}

			#region Singleton

			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			#endregion

			/// <summary>
			/// See <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId"/>.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return NameDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(InterfaceBase element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				global::System.String oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);

					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::System.String GetValue(InterfaceBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				return element.namePropertyStorage;
			}
		}
		/// <summary>
		/// The name of this Interface
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("69200cb3-6cde-4636-aa87-32a54d4865f6")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.Interface/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.Interface/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementName]
		public global::System.String Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Modifier domain property code

		/// <summary>
		/// Identifies domain property 'Modifier'.
		/// </summary>
		public static readonly global::System.Guid ModifierDomainPropertyId = new global::System.Guid(0x469c2d17, 0xb39b, 0x470f, 0x92, 0x81, 0x63, 0x39, 0xe7, 0xe4, 0xa7, 9);
		/// <summary>
		/// Storage for 'Modifier'.
		/// </summary>
		private global::SOLMEREN.Tools.Dsl.ModifierTypeDecl modifierPropertyStorage;
		internal sealed class ModifierPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceBase, global::SOLMEREN.Tools.Dsl.ModifierTypeDecl>
		{
			private ModifierPropertyHandler()
			{
			}

			#region Singleton

			public static readonly ModifierPropertyHandler Instance = new ModifierPropertyHandler();

			#endregion

			/// <summary>
			/// See <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId"/>.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return ModifierDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(InterfaceBase element, global::SOLMEREN.Tools.Dsl.ModifierTypeDecl newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				global::SOLMEREN.Tools.Dsl.ModifierTypeDecl oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);

					element.modifierPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::SOLMEREN.Tools.Dsl.ModifierTypeDecl GetValue(InterfaceBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				return element.modifierPropertyStorage;
			}
		}
		/// <summary>
		/// Determines public, private, etc...
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("469c2d17-b39b-470f-9281-6339e7e4a709")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.Interface/Modifier.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.Interface/Modifier.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public global::SOLMEREN.Tools.Dsl.ModifierTypeDecl Modifier
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return modifierPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				ModifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Domain role Operations
		
		/// <summary>
		/// Gets the collection of operations.
		/// </summary>
		/// <value>Instances of <see cref="global::SOLMEREN.Tools.Dsl.InterfaceOperation"/>.</value>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.InterfaceOperation> Operations
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.InterfaceOperation>(this, InterfaceHasOperation.InterfaceDomainRoleId);
			}
		}
		#endregion

		#region Domain role Namespace

		public virtual global::SOLMEREN.Tools.Dsl.Namespace Namespace
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, NamespaceHasInterfaces.InterfaceDomainRoleId) as global::SOLMEREN.Tools.Dsl.Namespace;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, NamespaceHasInterfaces.InterfaceDomainRoleId, value);
			}
		}
		#endregion

		#region Domain role Implementors
		
		/// <summary>
		/// Gets the collection of implementing classes.
		/// </summary>
		/// <value>Instances of <see cref="global::SOLMEREN.Tools.Dsl.Class"/>.</value>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class> Classes
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class>(this, InterfaceHasImplementors.InterfaceDomainRoleId);
			}
		}
		#endregion

		#region Domain role comments

		/// <summary>
		/// Gets the collection of comments referencing this interface.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment> comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment>(this, CommentReferencesInterface.InterfaceDomainRoleId);
			}
		}
		#endregion

		#region MergeElements implementation

		/// <summary>
		/// Determines whether the specified proto element instance can merge with the current ModelElement.
		/// </summary>
		/// <param name="rootElement">The proto element declaring the merge.</param>
		/// <param name="elementGroupPrototype">The proto element group from <paramref name="rootElement"/> that contains elements that can declare merge relationships with the current element instance.</param>
		/// <returns><see langword="true"/> if merge relationship relationship should be declared involving these two elements.</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");

			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo targetClass = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

					if (targetClass.IsDerivedFrom(global::SOLMEREN.Tools.Dsl.InterfaceOperation.DomainClassId))
					{
						return true;
					}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Establishes mergers between elements that have a type-specific role relationship via a role defined on this element's type.
		/// </summary>
		/// <param name="sourceElement">The source element merging into this element.</param>
		/// <param name="elementGroup">The element group prototype that describes the full merge intention.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");

			global::SOLMEREN.Tools.Dsl.InterfaceOperation modelSourceInterfaceOperation = sourceElement as global::SOLMEREN.Tools.Dsl.InterfaceOperation;
			if(modelSourceInterfaceOperation != null)
			{
				Operations.Add(modelSourceInterfaceOperation);
				
			}
			else base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Disconnects the source element from this element.
		/// This method is invoked on merge related elements when <see cref="Microsoft.VisualStudio.Modeling.ModelElement.MergeDisconnect"/> is called.
		/// </summary>
		/// <param name="sourceElement">The source element being disconnected.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");

				global::SOLMEREN.Tools.Dsl.InterfaceOperation oldSourceInterfaceOperation = sourceElement as global::SOLMEREN.Tools.Dsl.InterfaceOperation;
			if(oldSourceInterfaceOperation != null)
			{
				foreach (global::SOLMEREN.Tools.Dsl.InterfaceHasOperation myTargetRelationship in global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.GetLinks((global::SOLMEREN.Tools.Dsl.Interface)this, oldSourceInterfaceOperation))
				{
						myTargetRelationship.Delete(global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.InterfaceDomainRoleId, global::SOLMEREN.Tools.Dsl.InterfaceHasOperation.OperationDomainRoleId);
				}
				return;
			}
			base.MergeDisconnect(sourceElement);
		}
		#endregion
	}

	/// <summary>
	/// DomainClass Interface
	/// Basically just priting a name and a representation shape for an interface
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class Interface : InterfaceBase
	{
		#region Constructor, domain-specific

		/// <summary>
		/// Interface domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Interface(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		/// <summary>
		/// Interface domain class constructor.
		/// </summary>
		/// <param name="partition">New element partition.</param>
		/// <param name="propertyAssignments">Initial attribute values for the new element.</param>
		public Interface(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

	}
	#endregion

}
#pragma warning restore 1591
