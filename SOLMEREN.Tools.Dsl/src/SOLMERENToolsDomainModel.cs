/*
 * Defines model element classes for a Visual Studio modeling store: Attribute, an abstract
 * CommentBase with its concrete Comment, and ClassOperation. Each domain property keeps its value
 * in a private field. The getter reads that field directly. The setter hands the value to a
 * singleton nested handler, which compares old and new values, calls ValueChanging, writes the
 * field, then calls ValueChanged, and does nothing when the value is unchanged. Navigation
 * properties do not store references; they ask DomainRoleInfo, or build a LinkedElementCollection,
 * using role ids declared on the relationship classes. Constructors that take a Store pass on its
 * DefaultPartition, or null when the store is null. Warning 1591 (missing XML comment on a visible
 * member) is suppressed until the matching restore at the end.
 */
#pragma warning disable 1591

namespace SOLMEREN.Tools.Dsl
{
	#region Attribute class

	/// <summary>
	/// DomainObjectId: 1afe1447-9dbf-4330-b964-a753d163566e
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.Attribute.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("1afe1447-9dbf-4330-b964-a753d163566e")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.Attribute.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	public  partial class Attribute : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain properties

		/// <summary>
		/// Attribute domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x1afe1447, 0x9dbf, 0x4330, 0xb9, 0x64, 0xa7, 0x53, 0xd1, 0x63, 0x56, 0x6e);

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Attribute(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Attribute(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#region Type domain property code

		/// <summary>
		/// Attribute.Type domain property id.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0xc8319ff4, 0x49e1, 0x458e, 0xba, 0xe0, 0x26, 0xf7, 0x28, 0x49, 0x35, 0x2c);

		/// <summary>
		/// Backing value for Attribute.Type, starting as "void" rather than empty. It must stay
		/// equal to the DefaultValue below; if the two differ, a property grid will treat the wrong
		/// value as the default.
		/// </summary>
		private string typePropertyStorage = "void";

		/// <summary>
		/// System.ComponentModel reads this to decide whether Type holds its default, for example
		/// when showing it as unmodified or resetting it. It has to match the field initializer
		/// above. ClassOperation.Type has no such attribute and starts as an empty string instead.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("void")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Type.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Type.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("c8319ff4-49e1-458e-bae0-26f72849352c")]
		public string Type
		{
			// The debugger steps over these trivial accessors, so stepping into Type goes straight
			// to the caller's next statement.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the field directly without going through the handler, so a read costs
				// nothing and raises no notification.
				return this.typePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through the shared handler, not the field, so the store is told of the
				// change. Assigning typePropertyStorage directly would skip ValueChanging and
				// ValueChanged.
				global::SOLMEREN.Tools.Dsl.Attribute.TypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.Attribute, string>
		{
			/// <summary>
			/// One stateless instance serves every Attribute; the element whose value is read or
			/// written is always passed in as an argument.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.Attribute.TypePropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.Attribute.TypePropertyHandler();
			/// <summary>
			/// The private constructor means Instance is the only handler object that can exist.
			/// </summary>
			private TypePropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Connects this handler to its domain property by id, so the framework can tell which
			/// property a change notification belongs to.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns the same static Guid that the Type property declares in its
					// DomainObjectIdAttribute string; the two must be kept in step.
					return TypeDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Used by the framework for generic access and by SetValue below to capture the old
			/// value before a change.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.Attribute element)
			{
				// A null element fails at once with a clear parameter name instead of a
				// NullReferenceException on the field access.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
	
				// A nested class can read the outer class's private field, which is how the
				// handler gets to the storage without calling the public getter.
				return element.typePropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.Attribute element, string newValue)
			{
				// Same null guard as GetValue, applied before any notification is raised.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
	
				// The old value is captured first so that both notifications can report it.
				string oldValue = this.GetValue(element);
				// String != compares contents with ordinal equality. For example, setting "void"
				// when the field already holds "void" changes nothing and raises no event. Null
				// and "" count as different, so assigning null over the initial "void" does fire a
				// change.
				if (newValue != oldValue)
				{
					// Raised while the field still holds the old value, so code reacting to
					// ValueChanging still sees the pre-change state on the element.
					this.ValueChanging(element, oldValue, newValue);
					// The field is written between the two notifications; moving this line would
					// change what the handlers observe.
					element.typePropertyStorage = newValue;
					// Raised after the write, with both values. Tracing "void" to "int":
					// ValueChanging("void","int"), then the field becomes "int", then
					// ValueChanged("void","int").
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#region Modifier domain property code

		/// <summary>
		/// Attribute.Modifier domain property id.
		/// </summary>
		public static readonly global::System.Guid ModifierDomainPropertyId = new global::System.Guid(0x35590b70, 0xffbd, 0x49a6, 0xbb, 0xdb, 0x91, 0xdd, 0xfa, 0x48, 0x94, 0x61);

		/// <summary>
		/// Has no initializer, so a new Attribute starts with default(ModifierType) until a
		/// property assignment or the setter changes it.
		/// </summary>
		private global::SOLMEREN.Tools.Dsl.ModifierType modifierPropertyStorage;

		/// <summary>
		/// Unlike Type, Modifier carries no DefaultValue attribute, so tooling gets no declared
		/// default for it here.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Modifier.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Modifier.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("35590b70-ffbd-49a6-bbdb-91ddfa489461")]
		public global::SOLMEREN.Tools.Dsl.ModifierType Modifier
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A direct field read, with no handler involved.
				return this.modifierPropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routes the new modifier through ModifierPropertyHandler, so the change is
				// reported like any other domain property change.
				global::SOLMEREN.Tools.Dsl.Attribute.ModifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class ModifierPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.Attribute, global::SOLMEREN.Tools.Dsl.ModifierType>
		{
			/// <summary>
			/// The single handler instance shared by all Attribute elements for the Modifier
			/// property.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.Attribute.ModifierPropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.Attribute.ModifierPropertyHandler();
			/// <summary>
			/// Private so that Instance remains the only handler.
			/// </summary>
			private ModifierPropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Ties this handler to ModifierDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns the Guid also written in the Modifier property's
					// DomainObjectIdAttribute string.
					return ModifierDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Returns the stored modifier after checking the element.
			/// </summary>
			public sealed override global::SOLMEREN.Tools.Dsl.ModifierType GetValue(global::SOLMEREN.Tools.Dsl.Attribute element)
			{
				// Rejects a null element before touching its field.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
	
				// Reads the private field of the element that was passed in, not of any particular
				// instance.
				return element.modifierPropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.Attribute element, global::SOLMEREN.Tools.Dsl.ModifierType newValue)
			{
				// Throws before any notification if no element was given.
				if (element == null)
				{
					// The parameter name passed here matches the method's own parameter.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes a snapshot of the current modifier for the comparison and for both
				// notifications.
				global::SOLMEREN.Tools.Dsl.ModifierType oldValue = this.GetValue(element);
				// Relies on ModifierType's != operator. Equal values return early, so assigning
				// the current modifier again raises no events.
				if (newValue != oldValue)
				{
					// Notifies before the field changes.
					this.ValueChanging(element, oldValue, newValue);
					// Stores the new modifier between the two notifications.
					element.modifierPropertyStorage = newValue;
					// Notifies after the field changes, passing the old and new modifiers.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#region Name domain property code

		/// <summary>
		/// Attribute.Name domain property id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x3b33853e, 0xd487, 0x4ca5, 0x94, 0x35, 0x47, 0x7a, 0x58, 0xb6, 0x1d, 0x5f);

		/// <summary>
		/// Starts as an empty string, not null; the type's DebuggerDisplay shows this field as the
		/// element's Name.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Together with ElementNameAttribute below, this marks Name as the element's name property
		/// for the modeling framework.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("3b33853e-d487-4ca5-9435-477a58b61d5f")]
		[global::Microsoft.VisualStudio.Modeling.ElementNameAttribute()]
		public string Name
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored name directly.
				return this.namePropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Renames go through NamePropertyHandler so the store sees them as property
				// changes.
				global::SOLMEREN.Tools.Dsl.Attribute.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.Attribute, string>
		{
			/// <summary>
			/// The only instance of the name handler, shared by every Attribute.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.Attribute.NamePropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.Attribute.NamePropertyHandler();
			/// <summary>
			/// Private constructor prevents any instance other than Instance.
			/// </summary>
			private NamePropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Identifies the Name property to the framework.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must agree with the "3b33853e-…" DomainObjectIdAttribute on Name.
					return NameDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the stored name for a given element.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.Attribute element)
			{
				// A null element is reported as an ArgumentNullException.
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the element's private name field.
				return element.namePropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.Attribute element, string newValue)
			{
				// Null guard placed before any notification.
				if (element == null)
				{
					// Names the offending parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the current name for comparison.
				string oldValue = this.GetValue(element);
				// An ordinal string comparison: "Id" and "id" are different, so changing only the
				// letter case is still a change.
				if (newValue != oldValue)
				{
					// Pre-change notification carrying the old and new names.
					this.ValueChanging(element, oldValue, newValue);
					// Writes the new name.
					element.namePropertyStorage = newValue;
					// Post-change notification after the write.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#region Description domain property code

		/// <summary>
		/// Attribute.Description domain property id.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x40081d2a, 0x1545, 0x4c5e, 0xac, 0x3b, 0x68, 0x00, 0xc1, 0x25, 0x24, 0xca);

		/// <summary>
		/// Starts empty, like Name; neither string field is validated beyond the equality check in
		/// its handler.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		/// <summary>
		/// Display name and description for this property are looked up under resource keys in the
		/// DomainModelResx resource set.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Description.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.Attribute/Description.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("40081d2a-1545-4c5e-ac3b-6800c12524ca")]
		public string Description
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored description text.
				return this.descriptionPropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Delegates to DescriptionPropertyHandler so that edits are reported.
				global::SOLMEREN.Tools.Dsl.Attribute.DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.Attribute, string>
		{
			/// <summary>
			/// A shared, stateless handler for Attribute.Description.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.Attribute.DescriptionPropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.Attribute.DescriptionPropertyHandler();
			/// <summary>
			/// Private constructor, so Instance is the only handler.
			/// </summary>
			private DescriptionPropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Links this handler to DescriptionDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns the id declared just above the backing field.
					return DescriptionDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the description of the element passed in.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.Attribute element)
			{
				// Throws for a null element.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the element's private description field.
				return element.descriptionPropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.Attribute element, string newValue)
			{
				// Validates the element before anything else.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the old description for the comparison.
				string oldValue = this.GetValue(element);
				// Identical text means no notifications and no write.
				if (newValue != oldValue)
				{
					// Announces the change while the old text is still stored.
					this.ValueChanging(element, oldValue, newValue);
					// Stores the new text.
					element.descriptionPropertyStorage = newValue;
					// Announces that the change is complete.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#endregion
		#region Navigation and collections
		#region Class (1:*, Owned, ClassHasAttributes.Class -> ClassHasAttributes.Attribute) : ClassHasAttributes

		/// <summary>
		/// the Attribute.Class property
		/// </summary>
		public virtual global::SOLMEREN.Tools.Dsl.Class Class
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Finds the link in which this element plays the Attribute role of
				// ClassHasAttributes and returns the element at the other end. The as cast gives
				// null when that element is not a Class, and no reference is kept on the
				// Attribute.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId) as global::SOLMEREN.Tools.Dsl.Class;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Sets the owning Class by working on the ClassHasAttributes link for this
				// element's role, not on any field.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId, value);
			}
		}
		#endregion
		#endregion
	}

	#endregion

	#region CommentBase class

	/// <summary>
	/// DomainObjectId: 20143022-8479-435c-959a-da1dc432b0fc
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.Comment.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.Comment.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("20143022-8479-435c-959a-da1dc432b0fc")]
	public abstract partial class CommentBase : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain properties

		/// <summary>
		/// CommentBase domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x20143022, 0x8479, 0x435c, 0x95, 0x9a, 0xda, 0x1d, 0xc4, 0x32, 0xb0, 0xfc);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected CommentBase(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#region Text domain property code

		/// <summary>
		/// CommentBase.Text domain property id.
		/// </summary>
		public static readonly global::System.Guid TextDomainPropertyId = new global::System.Guid(0x894f1bbc, 0x2762, 0x439f, 0x80, 0xac, 0xf0, 0x3d, 0xfb, 0x6b, 0xcc, 0xdf);

		/// <summary>
		/// Text starts empty. Comment inherits this field and its handler from CommentBase.
		/// </summary>
		private string textPropertyStorage = string.Empty;

		/// <summary>
		/// Resource keys use the name Comment even though the declaring class is CommentBase.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.Comment/Text.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.Comment/Text.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("894f1bbc-2762-439f-80ac-f03dfb6bccdf")]
		public string Text
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the stored text directly.
				return this.textPropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Uses CommentBase.TextPropertyHandler, so setting Text on a Comment goes through
				// the same handler as on any other CommentBase subclass.
				global::SOLMEREN.Tools.Dsl.CommentBase.TextPropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class TextPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.CommentBase, string>
		{
			/// <summary>
			/// A single handler typed to CommentBase, so it accepts any subclass instance.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.CommentBase.TextPropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.CommentBase.TextPropertyHandler();
			/// <summary>
			/// Private constructor, so Instance is the only handler.
			/// </summary>
			private TextPropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Identifies the Text property to the framework.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns TextDomainPropertyId, matching the attribute on Text.
					return TextDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the text of any CommentBase passed in.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.CommentBase element)
			{
				// Throws for a null element.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the private text field.
				return element.textPropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.CommentBase element, string newValue)
			{
				// Null guard before any notification.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the old text for comparison.
				string oldValue = this.GetValue(element);
				// Unchanged text is ignored.
				if (newValue != oldValue)
				{
					// Notifies before the write.
					this.ValueChanging(element, oldValue, newValue);
					// Writes the new text.
					element.textPropertyStorage = newValue;
					// Notifies after the write.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#endregion
		#region Navigation and collections
		#region Model (1:*, Owned, ModelHasComments.Model -> ModelHasComments.Comment) : ModelHasComments

		/// <summary>
		/// the CommentBase.Model property
		/// </summary>
		public virtual global::SOLMEREN.Tools.Dsl.Model Model
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the Model linked through ModelHasComments, found from the Comment role
				// this element plays; the result is null when there is no such link.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId) as global::SOLMEREN.Tools.Dsl.Model;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning Model changes the ModelHasComments link for this comment rather than
				// storing a reference.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId, value);
			}
		}
		#endregion
		#region CommentReferencesNamespace (1:*, Owned, CommentReferencesNamespace.Comment -> CommentReferencesNamespace.Namespace) : CommentReferencesNamespace

		/// <summary>
		/// Retrieves the related Namespace instances targeted by the current instance
		/// via the &apos;CommentReferencesNamespace&apos; relationship. 
		/// </summary>
		/// <returns>Related LinkedElementCollection&lt;Namespace&gt; value.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Namespace> Namespace
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Each read builds a new LinkedElementCollection over the
				// CommentReferencesNamespace links in which this element plays the Comment role.
				// There is no setter, so references are added and removed through the returned
				// collection.
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Namespace>( this, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.CommentDomainRoleId);
			}
		}
		#endregion
		#region CommentReferencesClass (1:*, Owned, CommentReferencesClass.Comment -> CommentReferencesClass.Class) : CommentReferencesClass

		/// <summary>
		/// Retrieves the related Class instances targeted by the current instance
		/// via the &apos;CommentReferencesClass&apos; relationship. 
		/// </summary>
		/// <returns>Related LinkedElementCollection&lt;Class&gt; value.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class> classes
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Same approach as Namespace, but over CommentReferencesClass links, giving the
				// Class elements this comment points to.
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class>( this, global::SOLMEREN.Tools.Dsl.CommentReferencesClass.CommentDomainRoleId);
			}
		}
		#endregion
		#region CommentReferencesInterface (1:*, Owned, CommentReferencesInterface.Comment -> CommentReferencesInterface.Interface) : CommentReferencesInterface

		/// <summary>
		/// Retrieves the related Interface instances targeted by the current instance
		/// via the &apos;CommentReferencesInterface&apos; relationship. 
		/// </summary>
		/// <returns>Related LinkedElementCollection&lt;Interface&gt; value.</returns>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface> interfaces
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Builds the collection of Interface elements reached through
				// CommentReferencesInterface from this comment's role.
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface>( this, global::SOLMEREN.Tools.Dsl.CommentReferencesInterface.CommentDomainRoleId);
			}
		}
		#endregion
		#endregion
	}

	#endregion

	#region Comment class

	[System.CLSCompliant(true)]
	public partial class Comment : global::SOLMEREN.Tools.Dsl.CommentBase
	{
		#region Constructor

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="store">Store where the element is to be created</param>
		/// <param name="propertyAssignments">New instance properties.</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">New instance properties.</param>
		public Comment(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
	#endregion
	#region ClassOperation class

	/// <summary>
	/// DomainObjectId: ea19db81-19e6-47d4-add9-12a9c8792108
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ea19db81-19e6-47d4-add9-12a9c8792108")]
	[System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	public  partial class ClassOperation : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor, domain properties

		/// <summary>
		/// ClassOperation domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xea19db81, 0x19e6, 0x47d4, 0xad, 0xd9, 0x12, 0xa9, 0xc8, 0x79, 0x21, 0x08);

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ClassOperation(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartition : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public ClassOperation(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#region Type domain property code

		/// <summary>
		/// ClassOperation.Type domain property id.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0x54cb8fbd, 0xb7ba, 0x48c9, 0xac, 0x7f, 0x6d, 0x1e, 0x9d, 0x9c, 0x7a, 0x16);

		/// <summary>
		/// Starts empty, unlike Attribute.Type, which starts as "void" and declares that as its
		/// default.
		/// </summary>
		private string typePropertyStorage = string.Empty;

		/// <summary>
		/// No DefaultValue attribute here, so tooling gets no declared default for an operation's
		/// type.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Type.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Type.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("54cb8fbd-b7ba-48c9-ac7f-6d1e9d9c7a16")]
		public string Type
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored type string directly.
				return this.typePropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Uses ClassOperation's own TypePropertyHandler, a separate class from
				// Attribute.TypePropertyHandler despite the shared name.
				global::SOLMEREN.Tools.Dsl.ClassOperation.TypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.ClassOperation, string>
		{
			/// <summary>
			/// The shared handler instance for ClassOperation.Type.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.ClassOperation.TypePropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.ClassOperation.TypePropertyHandler();
			/// <summary>
			/// Private constructor, so Instance is the only handler.
			/// </summary>
			private TypePropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Identifies ClassOperation.Type, which has a different id from Attribute.Type.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Within this nested class, the unqualified name resolves to
					// ClassOperation.TypeDomainPropertyId.
					return TypeDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the type string of the operation passed in.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element)
			{
				// Throws for a null element.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the operation's private type field.
				return element.typePropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element, string newValue)
			{
				// Null guard before any notification.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the old type for comparison.
				string oldValue = this.GetValue(element);
				// Equal strings skip the update; "" replaced by "void" counts as a change.
				if (newValue != oldValue)
				{
					// Notifies before the write.
					this.ValueChanging(element, oldValue, newValue);
					// Writes the new type.
					element.typePropertyStorage = newValue;
					// Notifies after the write.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#region Modifier domain property code

		/// <summary>
		/// ClassOperation.Modifier domain property id.
		/// </summary>
		public static readonly global::System.Guid ModifierDomainPropertyId = new global::System.Guid(0x37abb318, 0x8eaa, 0x40c5, 0x99, 0x10, 0xeb, 0x1b, 0x91, 0xf7, 0xb4, 0xde);

		/// <summary>
		/// Like Attribute's modifier, this starts as default(ModifierType).
		/// </summary>
		private global::SOLMEREN.Tools.Dsl.ModifierType modifierPropertyStorage;

		/// <summary>
		/// Resource keys for this property follow the ClassOperation/Modifier naming.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Modifier.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Modifier.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("37abb318-8eaa-40c5-9910-eb1b91f7b4de")]
		public global::SOLMEREN.Tools.Dsl.ModifierType Modifier
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the stored modifier.
				return this.modifierPropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routes through the operation's own modifier handler.
				global::SOLMEREN.Tools.Dsl.ClassOperation.ModifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class ModifierPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.ClassOperation, global::SOLMEREN.Tools.Dsl.ModifierType>
		{
			/// <summary>
			/// The single handler for ClassOperation.Modifier.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.ClassOperation.ModifierPropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.ClassOperation.ModifierPropertyHandler();
			/// <summary>
			/// Private constructor, so Instance is the only handler.
			/// </summary>
			private ModifierPropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Identifies ClassOperation.Modifier.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns ModifierDomainPropertyId from ClassOperation.
					return ModifierDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the modifier of the operation passed in.
			/// </summary>
			public sealed override global::SOLMEREN.Tools.Dsl.ModifierType GetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element)
			{
				// Throws for a null element.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the private modifier field.
				return element.modifierPropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element, global::SOLMEREN.Tools.Dsl.ModifierType newValue)
			{
				// Null guard before any notification.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the old modifier.
				global::SOLMEREN.Tools.Dsl.ModifierType oldValue = this.GetValue(element);
				// Reassigning the same modifier is ignored.
				if (newValue != oldValue)
				{
					// Notifies before the write.
					this.ValueChanging(element, oldValue, newValue);
					// Writes the new modifier.
					element.modifierPropertyStorage = newValue;
					// Notifies after the write.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#region Parameters domain property code

		/// <summary>
		/// ClassOperation.Parameters domain property id.
		/// </summary>
		public static readonly global::System.Guid ParametersDomainPropertyId = new global::System.Guid(0x041db91e, 0x3f6d, 0x4140, 0x81, 0x3e, 0xd2, 0x61, 0x35, 0xf7, 0x6c, 0x25);

		/// <summary>
		/// All parameters of an operation are held in one string, starting empty; nothing here
		/// parses or checks its contents.
		/// </summary>
		private string parametersPropertyStorage = string.Empty;

		/// <summary>
		/// Display name and description come from resource keys for ClassOperation/Parameters.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Parameters.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Parameters.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("041db91e-3f6d-4140-813e-d26135f76c25")]
		public string Parameters
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the raw parameter string.
				return this.parametersPropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routes through ParametersPropertyHandler so that edits are reported.
				global::SOLMEREN.Tools.Dsl.ClassOperation.ParametersPropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class ParametersPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.ClassOperation, string>
		{
			/// <summary>
			/// The shared handler for Parameters.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.ClassOperation.ParametersPropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.ClassOperation.ParametersPropertyHandler();
			/// <summary>
			/// Private constructor, so Instance is the only handler.
			/// </summary>
			private ParametersPropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Identifies the Parameters property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns ParametersDomainPropertyId.
					return ParametersDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the parameter string of the operation passed in.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element)
			{
				// Throws for a null element.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the private parameters field.
				return element.parametersPropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element, string newValue)
			{
				// Null guard before any notification.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the old parameter string.
				string oldValue = this.GetValue(element);
				// The whole string is compared, so "int a" and "int a " differ, and whitespace
				// alone makes a change.
				if (newValue != oldValue)
				{
					// Notifies before the write.
					this.ValueChanging(element, oldValue, newValue);
					// Writes the new parameter string.
					element.parametersPropertyStorage = newValue;
					// Notifies after the write.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#region Name domain property code

		/// <summary>
		/// ClassOperation.Name domain property id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x7bce96d3, 0x582a, 0x4466, 0xac, 0x8a, 0x59, 0x45, 0x13, 0xd8, 0x25, 0xdf);

		/// <summary>
		/// Starts empty; the type's DebuggerDisplay shows this field.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>
		/// Along with ElementNameAttribute below, this marks Name as the operation's name property.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("7bce96d3-582a-4466-ac8a-594513d825df")]
		[global::Microsoft.VisualStudio.Modeling.ElementNameAttribute()]
		public string Name
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored name.
				return this.namePropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Renames go through the operation's NamePropertyHandler.
				global::SOLMEREN.Tools.Dsl.ClassOperation.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.ClassOperation, string>
		{
			/// <summary>
			/// The shared handler for ClassOperation.Name.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.ClassOperation.NamePropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.ClassOperation.NamePropertyHandler();
			/// <summary>
			/// Private constructor, so Instance is the only handler.
			/// </summary>
			private NamePropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Identifies ClassOperation.Name.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns NameDomainPropertyId from ClassOperation.
					return NameDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the name of the operation passed in.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element)
			{
				// Throws for a null element.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the private name field.
				return element.namePropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element, string newValue)
			{
				// Null guard before any notification.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the old name.
				string oldValue = this.GetValue(element);
				// An identical name is ignored; a change in letter case is not.
				if (newValue != oldValue)
				{
					// Notifies before the write.
					this.ValueChanging(element, oldValue, newValue);
					// Writes the new name.
					element.namePropertyStorage = newValue;
					// Notifies after the write.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#region Description domain property code

		/// <summary>
		/// ClassOperation.Description domain property id.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x4b97acf2, 0xe47c, 0x44a4, 0x94, 0xd9, 0xb6, 0x23, 0xd0, 0xa4, 0x7a, 0x31);

		/// <summary>
		/// Starts empty.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;

		/// <summary>
		/// Display name and description come from resource keys for ClassOperation/Description.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Description.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("SOLMEREN.Tools.Dsl.ClassOperation/Description.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("4b97acf2-e47c-44a4-94d9-b623d0a47a31")]
		public string Description
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the stored description.
				return this.descriptionPropertyStorage;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routes through DescriptionPropertyHandler so that edits are reported.
				global::SOLMEREN.Tools.Dsl.ClassOperation.DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		internal sealed partial class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::SOLMEREN.Tools.Dsl.ClassOperation, string>
		{
			/// <summary>
			/// The shared handler for ClassOperation.Description.
			/// </summary>
			public static readonly global::SOLMEREN.Tools.Dsl.ClassOperation.DescriptionPropertyHandler Instance = new global::SOLMEREN.Tools.Dsl.ClassOperation.DescriptionPropertyHandler();
			/// <summary>
			/// Private constructor, so Instance is the only handler.
			/// </summary>
			private DescriptionPropertyHandler()
			{
			}
			#region Methods

			#endregion
			#region Properties

			/// <summary>
			/// Identifies ClassOperation.Description.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Marks this accessor to be stepped over while debugging.
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Returns DescriptionDomainPropertyId from ClassOperation.
					return DescriptionDomainPropertyId;
				}
			}

			#endregion
			#region Value Handling

			/// <summary>
			/// Reads the description of the operation passed in.
			/// </summary>
			public sealed override string GetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element)
			{
				// Throws for a null element.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Returns the private description field.
				return element.descriptionPropertyStorage;
			}

			// Sets the specified element's property to the specified new value.
			public sealed override void SetValue(global::SOLMEREN.Tools.Dsl.ClassOperation element, string newValue)
			{
				// Null guard before any notification.
				if (element == null)
				{
					// Names the parameter in the exception.
					throw new global::System.ArgumentNullException("element");
				}
	
				// Takes the old description.
				string oldValue = this.GetValue(element);
				// Unchanged text is ignored.
				if (newValue != oldValue)
				{
					// Notifies before the write.
					this.ValueChanging(element, oldValue, newValue);
					// Writes the new description.
					element.descriptionPropertyStorage = newValue;
					// Notifies after the write, finishing the same three-step sequence every
					// handler in this file uses.
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			#endregion
		}
		#endregion

		#endregion
		#region Navigation and collections
		#region Class (1:*, Owned, ClassHasOperations.Class -> ClassHasOperations.Operation) : ClassHasOperations

		/// <summary>
		/// the ClassOperation.Class property
		/// </summary>
		public virtual global::SOLMEREN.Tools.Dsl.Class Class
		{
			// Marks the getter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Looks up the owning Class through ClassHasOperations from the Operation role,
				// returning null when there is no link or the linked element is not a Class.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasOperations.OperationDomainRoleId) as global::SOLMEREN.Tools.Dsl.Class;
			}
			// Marks the setter to be stepped over while debugging.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Sets the owner by changing the ClassHasOperations link for this operation's
				// role; no field on ClassOperation holds the Class.
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasOperations.OperationDomainRoleId, value);
			}
		}
		#endregion
		#endregion
	}

	#endregion

}
#pragma warning restore 1591
