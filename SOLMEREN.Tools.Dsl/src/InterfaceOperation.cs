/*
 * Defines an operation element in the modeling store. It holds four string values (return type,
 * parameter text, name and description) and a link back to the owning interface. Each string lives
 * in a private field and is written only through a nested singleton handler. The handler skips
 * equal values and wraps the field write in the framework's ValueChanging and ValueChanged calls.
 * Public getters read the field directly, so they and the handler's GetValue return the same
 * value. The Interface property reads and sets the same InterfaceHasOperation link that
 * InterfaceBase.Operations fills during a merge, seen from the operation's end.
 */
#pragma warning disable 1591

namespace SOLMEREN.Tools.Dsl
{
	#region InterfaceOperation

	/// <summary>
	/// DomainClass InterfaceOperation
	/// Basically just priting a name and a representation shape for an operation
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("8e9420aa-ad96-4616-88e5-dfa1576a560e")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceOperation.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceOperation.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	public class InterfaceOperation : global::Microsoft.VisualStudio.Modeling.ModelElement // IMergeElements
	{
		#region Constructor

		/// <summary>
		/// InterfaceOperation domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">Initial attribute values for the new element.</param>
		public InterfaceOperation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		/// <summary>
		/// InterfaceOperation domain class constructor.
		/// </summary>
		/// <param name="partition">New element partition.</param>
		/// <param name="propertyAssignments">Initial attribute values for the new element.</param>
		public InterfaceOperation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Domain specific constructors


		#endregion

		#region Domain class Id

		/// <summary>
		/// DomainClassId for class InterfaceOperation.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x8e9420aa, 0xad96, 0x4616, 0x88, 0xe5, 0xdf, 0xa1, 0x57, 0x6a, 0x56, 14);
		#endregion

		#region Type domain property code
		/// <summary>
		/// Identifies domain property 'Type'.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0xe25977ea, 0x7709, 0x4b72, 0xba, 0xab, 0xf5, 0x31, 0x7e, 0x63, 0x44, 0xce);
		/// <summary>
		/// Storage for 'Type'.
		/// </summary>
		private global::System.String typePropertyStorage = "void";
		/// <summary>
		/// Handler for Type. It keeps no per-element state, because every call receives the
		/// element, so one instance serves all operations.
		/// </summary>
		internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceOperation, global::System.String>
		{
			/// <summary>
			/// The private constructor keeps Instance as the only handler object of this type.
			/// </summary>
			private TypePropertyHandler()
			{
			}

			#region Singleton

			/// <summary>
			/// Created once when the nested class is initialized; the public Type setter routes
			/// every write through it.
			/// </summary>
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();

			#endregion

			/// <summary>
			/// See <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId"/>.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// This id equals the DomainObjectId string on the Type property below,
					// e25977ea-7709-4b72-baab-f5317e6344ce, so changing one means changing the
					// other.
					return TypeDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(InterfaceOperation element, global::System.String newValue)
			{
				// A null element fails at once, before any old value is read or any notification
				// is raised.
				if (element == null) throw new global::System.ArgumentNullException("element");

				// Reads through GetValue, so the comparison uses the same field the public getter
				// returns.
				global::System.String oldValue = GetValue(element);
				// String inequality compares contents, so assigning "int" when the field already
				// holds "int" raises no notifications. Null compared with the initial "void"
				// counts as a change, so null is stored as given.
				if (newValue != oldValue)
				{
					// Called while the field still holds the old value, so both values are passed
					// before anything changes.
					ValueChanging(element, oldValue, newValue);

					// Apart from its initializer, this is the only place typePropertyStorage is
					// written.
					element.typePropertyStorage = newValue;
					// Runs after the write, so code reacting to the change already sees the new
					// value through the getter.
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::System.String GetValue(InterfaceOperation element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				// Returns the raw field, which is "void" until a different value is set.
				return element.typePropertyStorage;
			}
		}
		/// <summary>
		/// The return type of this method
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e25977ea-7709-4b72-baab-f5317e6344ce")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Type.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Type.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValue("void")]
		public global::System.String Type
		{
			// The field initializer "void" and the DefaultValue attribute above name the same
			// value. If only one is changed, the property grid treats a fresh operation's Type as
			// differing from its default.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the field directly rather than through the handler; the element is this
				// instance, so no null check is needed.
				return typePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routing through the handler makes an unchanged value a no-op and gives the
				// framework its before and after calls; writing typePropertyStorage directly would
				// skip both.
				TypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Parameters domain property code

		/// <summary>
		/// Identifies domain property 'Parameters'.
		/// </summary>
		public static readonly global::System.Guid ParametersDomainPropertyId = new global::System.Guid(0xdf5513ea, 0x63be, 0x4f53, 0xbb, 0x75, 0x74, 0xce, 0x81, 0x19, 0xac, 4);
		/// <summary>
		/// Storage for 'Parameters'.
		/// </summary>
		private global::System.String parametersPropertyStorage = string.Empty;
		/// <summary>
		/// Parameters is one free-form string. This handler stores whatever text it receives and
		/// does not split or check the "type name, type name" form.
		/// </summary>
		internal sealed class ParametersPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceOperation, global::System.String>
		{
			private ParametersPropertyHandler()
			{
			}

			#region Singleton

			/// <summary>
			/// Singleton shared by every operation, like the Type handler.
			/// </summary>
			public static readonly ParametersPropertyHandler Instance = new ParametersPropertyHandler();

			#endregion

			/// <summary>
			/// See <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId"/>.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Matches the Parameters DomainObjectId df5513ea-63be-4f53-bb75-74ce8119ac04;
					// the last byte literal 4 is 0x04.
					return ParametersDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(InterfaceOperation element, global::System.String newValue)
			{
				// Same guard as the Type handler: a null element is rejected before reading.
				if (element == null) throw new global::System.ArgumentNullException("element");

				global::System.String oldValue = GetValue(element);
				// Starting from string.Empty, assigning "" changes nothing, while "int count,
				// string label" is stored exactly as typed, spaces and commas included.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);

					// Written between the two notifications, the same order as every handler in
					// this class.
					element.parametersPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::System.String GetValue(InterfaceOperation element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				// Returns the stored text unparsed; callers must split it themselves.
				return element.parametersPropertyStorage;
			}
		}
		/// <summary>
		/// Parameters to this method in the form: type name, type name, ...
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("df5513ea-63be-4f53-bb75-74ce8119ac04")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Parameters.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Parameters.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public global::System.String Parameters
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return parametersPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler so the equality skip and the notifications apply.
				ParametersPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Name domain property code
		/// <summary>
		/// Identifies domain property 'Name'.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x9a195b78, 0xdf5c, 0x4f8a, 0x8b, 0xe0, 0xc9, 0x34, 0x61, 0x58, 0x73, 0x56);
		/// <summary>
		/// Storage for 'Name'.
		/// </summary>
		private global::System.String namePropertyStorage = string.Empty;
		/// <summary>
		/// Name handler, the same shape as Type's but for namePropertyStorage, which starts as
		/// string.Empty rather than "void".
		/// </summary>
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceOperation, global::System.String>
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
					// Matches the Name DomainObjectId 9a195b78-df5c-4f8a-8be0-c93461587356.
					return NameDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(InterfaceOperation element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				global::System.String oldValue = GetValue(element);
				// Compares only with this element's own previous name; it does not look at other
				// operations on the same interface.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);

					// The class-level DebuggerDisplay reads this field, so the debugger shows the
					// new name once it is written.
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::System.String GetValue(InterfaceOperation element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				return element.namePropertyStorage;
			}
		}
		/// <summary>
		/// The name of this method
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("9a195b78-df5c-4f8a-8be0-c93461587356")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementName]
		public global::System.String Name
		{
			// ElementName marks this as the value the modeling framework uses as the element's
			// name.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Every name change, including from the property grid, passes through
				// NamePropertyHandler.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Description domain property code
		/// <summary>
		/// Identifies domain property 'Description'.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x0aed4f43, 0xd8c0, 0x450b, 0xa0, 0x1e, 0xff, 0xe4, 0x1c, 0xbf, 0x93, 0xde);
		/// <summary>
		/// Storage for 'Description'.
		/// </summary>
		private global::System.String descriptionPropertyStorage = string.Empty;
		/// <summary>
		/// Description handler, applying the same compare, notify, write and notify sequence to
		/// descriptionPropertyStorage.
		/// </summary>
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<InterfaceOperation, global::System.String>
		{
			private DescriptionPropertyHandler()
			{
			}

			#region Singleton

			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();

			#endregion

			/// <summary>
			/// See <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId"/>.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Matches the Description DomainObjectId 0aed4f43-d8c0-450b-a01e-ffe41cbf93de.
					return DescriptionDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(InterfaceOperation element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				global::System.String oldValue = GetValue(element);
				// The whole text is compared, so a change of only trailing whitespace still counts
				// as a change and raises both notifications.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);

					element.descriptionPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::System.String GetValue(InterfaceOperation element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				// Starts as string.Empty, so an operation never given a description returns an
				// empty string, not null.
				return element.descriptionPropertyStorage;
			}
		}
		/// <summary>
		/// Descriptive comments about the current method
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0aed4f43-d8c0-450b-a01e-ffe41cbf93de")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Description.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.InterfaceOperation/Description.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public global::System.String Description
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Handler-routed like the other three setters, so the same equality rule applies.
				DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Domain role Interface

		/// <summary>
		/// Uses the same InterfaceHasOperation relationship as InterfaceBase.Operations, read from
		/// the operation's role instead of the interface's. After InterfaceBase.MergeRelate adds
		/// this operation to Operations, this getter returns that interface.
		/// </summary>
		public virtual global::SOLMEREN.Tools.Dsl.Interface Interface
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// GetLinkedElement returns the element at the opposite end of the link. The as
				// cast yields null when there is no link or when the linked element is not an
				// Interface.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, InterfaceHasOperation.OperationDomainRoleId) as global::SOLMEREN.Tools.Dsl.Interface;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Passes value straight to the framework, which maintains the link under the
				// operation role; the setter itself checks neither null nor type.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, InterfaceHasOperation.OperationDomainRoleId, value);
			}
		}
		#endregion

		#region MergeElements implementation


		#endregion
	}

	#endregion

}
#pragma warning restore 1591
