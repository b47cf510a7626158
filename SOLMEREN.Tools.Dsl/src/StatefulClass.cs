#pragma warning disable 1591

namespace SOLMEREN.Tools.Dsl
{
	#region StatefulClass

	/// <summary>
	/// Sets the identifier to be placed on the instance of this class in Redis
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("7345135f-15ac-41a0-b671-16f8012f6003")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.StatefulClass.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.StatefulClass.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	public class StatefulClass : global::SOLMEREN.Tools.Dsl.Class // IMergeElements
	{
		#region Constructor, domain-specific

		/// <summary>
		/// StatefulClass domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public StatefulClass(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		/// <summary>
		/// StatefulClass domain class constructor.
		/// </summary>
		/// <param name="partition">New element partition.</param>
		/// <param name="propertyAssignments">Initial attribute values for the new element.</param>
		public StatefulClass(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Domain class Id

		/// <summary>
		/// DomainClassId for class StatefulClass.
		/// </summary>
		public new static readonly global::System.Guid DomainClassId = new global::System.Guid(0x7345135f, 0x15ac, 0x41a0, 0xb6, 0x71, 0x16, 0xf8, 1, 0x2f, 0x60, 3);
		#endregion

		#region Identifier domain property code
		/// <summary>
		/// Identifies domain property 'Identifier'.
		/// </summary>
		public static readonly global::System.Guid IdentifierDomainPropertyId = new global::System.Guid(0xb53f0ae8, 0x786b, 0x4ba2, 0x9d, 0xdf, 0x55, 0xc9, 0x33, 0xe8, 0x51, 0xe0);
		/// <summary>
		/// Storage for 'Identifier'.
		/// </summary>
		private global::System.String identifierPropertyStorage = string.Empty;
		internal sealed class IdentifierPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<StatefulClass, global::System.String>
		{
			private IdentifierPropertyHandler()
			{
			}

			#region Singleton

			public static readonly IdentifierPropertyHandler Instance = new IdentifierPropertyHandler();

			#endregion

			/// <summary>
			/// See <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId"/>.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return IdentifierDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(StatefulClass element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				global::System.String oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);

					element.identifierPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::System.String GetValue(StatefulClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				return element.identifierPropertyStorage;
			}
		}
		/// <summary>
		/// An expression used to identify this specific instantiation of this class in the debug shell or eventually in a Redis store
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b53f0ae8-786b-4ba2-9ddf-55c933e851e0")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.StatefulClass/Identifier.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.StatefulClass/Identifier.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public global::System.String Identifier
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return identifierPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				IdentifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Domain role implementations


		#endregion

		#region MergeElements implementation


		#endregion
	}
	#endregion

	#region StatefulAttribute

	/// <summary>
	/// Decorates an attribute on a stateful class so that it will be emitted to Redis
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f8a31861-2115-4218-b587-09fed0ae37fe")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.StatefulAttribute.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.StatefulAttribute.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	public class StatefulAttribute : global::SOLMEREN.Tools.Dsl.Attribute // IMergeElements
	{
		#region Constructor, domain-specific

		/// <summary>
		/// StatefulAttribute domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public StatefulAttribute(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		/// <summary>
		/// StatefulAttribute domain class constructor.
		/// </summary>
		/// <param name="partition">New element partition.</param>
		/// <param name="propertyAssignments">Initial attribute values for the new element.</param>
		public StatefulAttribute(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Domain class Id

		/// <summary>
		/// DomainClassId for class StatefulAttribute.
		/// </summary>
		public new static readonly global::System.Guid DomainClassId = new global::System.Guid(0xf8a31861, 0x2115, 0x4218, 0xb5, 0x87, 9, 0xfe, 0xd0, 0xae, 0x37, 0xfe);
		#endregion

		#region Identifier domain property code
		/// <summary>
		/// Identifies domain property 'Identifier'.
		/// </summary>
		public static readonly global::System.Guid IdentifierDomainPropertyId = new global::System.Guid(0xba251bd7, 0x6d7d, 0x4ab9, 0xbf, 0x30, 0x42, 0xb5, 0x34, 0x48, 0xcb, 0xe7);
		/// <summary>
		/// Storage for 'Identifier'.
		/// </summary>
		private global::System.String identifierPropertyStorage = string.Empty;
		internal sealed class IdentifierPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<StatefulAttribute, global::System.String>
		{
			private IdentifierPropertyHandler()
			{
			}

			#region Singleton

			public static readonly IdentifierPropertyHandler Instance = new IdentifierPropertyHandler();

			#endregion

			/// <summary>
			/// See <see cref="global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler.DomainPropertyId"/>.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return IdentifierDomainPropertyId;
				}
			}

			/// <summary>
			/// Sets the value of the property on the element.
			/// </summary>
			public sealed override void SetValue(StatefulAttribute element, global::System.String newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				global::System.String oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);

					element.identifierPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Gets the value of the property from the element.
			/// </summary>
			public sealed override global::System.String GetValue(StatefulAttribute element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");

				return element.identifierPropertyStorage;
			}
		}
		/// <summary>
		/// The key under which this attribute with this value will be serialized when this class is saved to Redis
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("ba251bd7-6d7d-4ab9-bf30-42b53448cbe7")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.StatefulAttribute/Identifier.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.StatefulAttribute/Identifier.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public global::System.String Identifier
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return identifierPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				IdentifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion

		#region Domain role implementations


		#endregion

		#region MergeElements implementation


		#endregion
	}
	#endregion

}
#pragma warning restore 1591
