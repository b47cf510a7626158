/*
 * Defines the store-backed elements of the modelling language: Model, a root that embeds
 * namespaces and comments; the abstract ClassBase, which holds a class's modifier, abstract,
 * sealed and name values and its links; and the concrete Class. Getters read private fields
 * directly. Every write goes through a per-property singleton handler that notifies the store, and
 * only when the value actually differs. Relationship properties keep no state and read or write
 * store links by role id. Merge overrides decide which dropped or pasted elements Model and
 * classes accept, and how those are linked or unlinked. Model also checks for moniker ambiguity on
 * open and load.
 */
namespace SOLMEREN.Tools.Dsl
{
	#region Domain model
	
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using DslModeling = global::Microsoft.VisualStudio.Modeling;
	using DslDesign = global::Microsoft.VisualStudio.Modeling.Design;
	using DslValidation = global::Microsoft.VisualStudio.Modeling.Validation;
	
	// Disable warnings for missing XML comments.
	#pragma warning disable 1591

	// Ignore "this is obsolete" warnings.
	#pragma warning disable 0612, 0618	

	#region Model class

	/// <summary>Domain class Model.</summary>
	[global::System.CLSCompliant(true)]
	[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.Model.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.Model.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[DslModeling::DomainObjectId("670cd674-53d4-4acd-97d9-cce861ef6718")]
	[global::Microsoft.VisualStudio.Modeling.Validation.ValidationState(global::Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	public class Model : DslModeling::ModelElement
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Initializes a new instance of <see cref="Model"/> instances.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Model(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Model"/> instances.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Model(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Domain class Id for Model.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x670CD674, 0x53D4, 0x4ACD, 0x97, 0xD9, 0xCC, 0xE8, 0x61, 0xEF, 0x67, 0x18);
		#endregion

		#region Name domain property code

		/// <summary>
		/// Name domain property identifier.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x3e8e75e4, 0x337, 0x47f4, 0x9a, 0x22, 0x04, 0x95, 0x1b, 0x02, 0x49, 0x48);

		/// <summary>
		/// Backing field for Name. It starts as an empty string rather than null, so a new Model
		/// reads as "" until a name is assigned. Only NamePropertyHandler writes it, while the
		/// DebuggerDisplay attribute on the class reads it directly.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		
		/// <summary>Gets or sets the value of Name domain property.</summary>
		
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.Model/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.Model/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[ElementName]
		[DslModeling::DomainObjectId("3e8e75e4-0337-47f4-9a22-04951b024948")]
		public string Name
		{
			// Step-through attributes keep the debugger from stopping inside these one-line
			// accessors; the same pattern repeats on every accessor below.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the field without going through the handler, so reading never raises
				// change notifications.
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter never touches the field itself; delegating to the handler makes the
				// equality check and the store notifications run on every assignment.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Singleton that ties NameDomainPropertyId to the namePropertyStorage field, so a write
		/// made by property id and a write through the Name setter reach the same storage by the
		/// same path.
		/// </summary>
		internal sealed class NamePropertyHandler : DslModeling::DomainPropertyValueHandler<Model, string>
		{
			/// <summary>
			/// The private constructor leaves Instance as the only handler object.
			/// </summary>
			private NamePropertyHandler()
			{
			}
			
			/// <summary>Singleton instance of NamePropertyHandler.</summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			
			/// <summary>
			/// Tells the framework which domain property this handler serves. It returns the same
			/// id that the Name property's DomainObjectId attribute declares.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return NameDomainPropertyId;
				}
			}
			
			/// <summary>Gets the value of Name domain property.</summary>
			/// <param name="element">Element on which to get the value from.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(Model element)
			{
				// A null element throws ArgumentNullException instead of failing on the field
				// access.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}
		
			/// <summary>Sets the value of the Name domain property.</summary>
			/// <param name="element">Element on which to set the value are.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Model element, string newValue)
			{
				// The null check runs before the old value is read, so the comparison below never
				// touches a null element.
				if (element == null) throw new global::System.ArgumentNullException("element");
				
					string oldValue = GetValue(element);
					// String inequality compares values, not references, and is case-sensitive.
					// Setting "Shape" over "Shape" raises nothing, while "Shape" to "shape" raises
					// both notifications. A null new value differs from the initial empty string,
					// so it is stored as null.
					if (newValue != oldValue)
					{
						// Raised while the field still holds oldValue, so listeners of the
						// changing notification still see the previous name through the getter.
						this.ValueChanging(element, oldValue, newValue);
						element.namePropertyStorage = newValue;
						// Raised only after the field is updated, so anything reacting to the
						// change reads the new name.
						this.ValueChanged(element, oldValue, newValue);
					}
				}
			}

		#endregion

		#region Target role getters

		/// <summary>
		/// Gets the collection of instances of 'Namespaces' embedding role.
		/// </summary>
		/// <remarks>Role Name: Model; Role Type: Embedding</remarks>

		public virtual DslModeling::LinkedElementCollection<Namespace> Namespaces
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Builds a fresh collection object on each call. It is a view over the
				// ModelHasNamespaces links in which this Model plays the Model role, so adding or
				// removing items creates or deletes those embedding links rather than editing a
				// local list.
				return new DslModeling::LinkedElementCollection<Namespace>(this,global::SOLMEREN.Tools.Dsl.ModelHasNamespaces.ModelDomainRoleId);
			}
		}

		/// <summary>
		/// Gets the collection of instances of 'Comments' embedding role.
		/// </summary>
		/// <remarks>Role Name: Model; Role Type: Embedding</remarks>

		public virtual DslModeling::LinkedElementCollection<Comment> Comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Same pattern over ModelHasComments: each call wraps the current set of comment
				// links in which this Model is the Model role.
				return new DslModeling::LinkedElementCollection<Comment>(this,global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId);
			}
		}

		#endregion

		#region Rule overrides for ProtoElement creation and Merging
		
		/// <summary>Determines whether the current element is able to merge another element into itself.</summary>
		/// <param name="rootElement">Element that is about to merge into the current element.</param>
		/// <param name="elementGroupPrototype">Prototype model for the model currently deserializing.</param>
		/// <returns>If true, merge can continue.</returns>
		protected override bool CanMerge(DslModeling::ProtoElementBase rootElement, DslModeling::ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype throws before anything else, even when rootElement is null.
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}

			// With no root element neither special case applies, and the decision falls to the
			// base implementation.
			if (rootElement != null)
			{
				// Resolves the incoming element's class id through this element's partition, so
				// the derivation tests below also recognise subclasses.
				DslModeling::DomainClassInfo domainClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				// Anything whose class derives from CommentBase is accepted immediately. For
				// example, pasting a comment onto the Model returns true here without consulting
				// the base.
				if (domainClass.IsDerivedFrom(global::SOLMEREN.Tools.Dsl.CommentBase.DomainClassId))
				{
					return true;
				}
				// Namespaces, and classes derived from Namespace, are accepted the same way.
				if (domainClass.IsDerivedFrom(global::SOLMEREN.Tools.Dsl.Namespace.DomainClassId))
				{
					return true;
				}
			}
		
			// Every other kind is left to the base class to decide, for example a class dropped
			// straight onto the Model.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		#endregion
		
		#region Rule overrides for Merging
		#region MergeRelate methods
		
		/// <summary>
		/// Called when a new relationship targeting the current element is created on the source element.
		/// The current element is not part of a relationship targeting the source element.
		/// </summary>
		/// <param name="sourceElement">Source element of the relationship.</param>
		/// <param name="elementGroup">Group containing mappings for relationships and elements.</param>
		protected override void MergeRelate(DslModeling::ModelElement sourceElement, DslModeling::ElementGroup elementGroup)
		{
			#region Specialized for CommentBase
			// A null source throws even though CanMerge has already run for this merge.
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
	
			// Type tests run in order, Comment first and then Namespace. Only an element of
			// neither type reaches the base method.
			Comment targetOfComments = sourceElement as Comment;
			if (targetOfComments != null)
			{
				// Adding to the Comments view creates a ModelHasComments link, which makes this
				// Model the comment's embedding parent.
				this.Comments.Add(targetOfComments);
			}
			else
			{
				#region Specialized for Namespace
				Namespace targetOfNamespaces = sourceElement as Namespace;
				if (targetOfNamespaces != null)
				{
					// Creates a ModelHasNamespaces link in the same way, so the namespace becomes
					// embedded in this Model.
					this.Namespaces.Add(targetOfNamespaces);
				}
				else
				{
					#region Base method
					// Anything that is neither a Comment nor a Namespace is handed to the base so
					// its default merge handling applies.
					base.MergeRelate(sourceElement, elementGroup);
					#endregion
				}
				#endregion
			}
			#endregion
		}
		#endregion
		#region MergeDisconnect methods
		
		/// <summary>
		/// Called when relationship targeting the current element on the source element is deleted.
		/// The current element is not part of a relationship targeting the source element.
		/// </summary>
		/// <param name="sourceElement">Source element of the relationship.</param>
		protected override void MergeDisconnect(DslModeling::ModelElement sourceElement)
		{
			#region Specialized for CommentBase
			// Mirrors MergeRelate: the same type tests pick the relationship, and links are
			// removed rather than elements.
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
	
			Comment targetOfComments = sourceElement as Comment;
			if (targetOfComments != null)
			{
				DslModeling::ElementLink link;
				// Every ModelHasComments link between this Model and the comment is deleted, so
				// duplicate links are removed as well.
				foreach (ModelHasComments linkToRemove in ModelHasComments.GetLinks(this, targetOfComments))
				{
					link = linkToRemove;
					// Passing both role ids stops the deletion from propagating through either
					// role. Only the link goes; neither the Model nor the comment is deleted with
					// it.
					link.Delete(global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId);
				}
			}
			else
			{
				#region Specialized for Namespace	
				// Namespaces are unlinked the same way, through their ModelHasNamespaces links.
				Namespace targetOfNamespaces = sourceElement as Namespace;
				if (targetOfNamespaces != null)
				{
					DslModeling::ElementLink link;
					foreach (ModelHasNamespaces linkToRemove in ModelHasNamespaces.GetLinks(this, targetOfNamespaces))
					{
						link = linkToRemove;
						// Both role ids are passed for the same reason as with comments: the
						// namespace element survives once its link is gone.
						link.Delete(global::SOLMEREN.Tools.Dsl.ModelHasNamespaces.ModelDomainRoleId, global::SOLMEREN.Tools.Dsl.ModelHasNamespaces.NamespaceDomainRoleId);
					}
				}
				else
				{
					#region Base method
					// Other types fall through to the base disconnect.
					base.MergeDisconnect(sourceElement);
					#endregion
				}
				#endregion
			}
			#endregion
		}
		#endregion
		#endregion
		
		#region Extension validation methods
		
		/// <summary>
		/// Validates that there are no ambiguities on monikily resolved elements amongst elements of the file.
		/// </summary>
		/// <param name="context">Validation context being used for this validation.</param>
		[DslValidation::ValidationMethod(DslValidation::ValidationCategories.Open | DslValidation::ValidationCategories.Load)]
		private void ValidateMonikerAmbiguity(DslValidation::ValidationContext context)
		{
			// Runs only under the Open and Load categories named in the attribute. Fetches the
			// serialization helper's moniker resolvers for this store, keyed by domain model id.
			SOLMERENToolsSerializationHelper helper = SOLMERENToolsSerializationHelper.Instance;
			IDictionary<global::System.Guid, IMonikerResolver> monikerResolvers = helper.GetMonikerResolvers(this.Store);
			
			// Scans every element in the store, not only those reachable from this Model, so each
			// element is checked by the resolver of its own domain model.
			foreach (ModelElement element in this.Store.ElementDirectory.AllElements)
			{
				// The key is the id of the domain model that defines the element's class, which
				// selects the resolver responsible for that model's monikers.
				global::System.Guid domainModelId = element.GetDomainClass().DomainModel.Id;
				IMonikerResolver resolver = null;
				// Elements whose domain model has no resolver, or maps to a null one, are skipped.
				if (monikerResolvers.TryGetValue(domainModelId, out resolver) && resolver != null)
				{
					// Only simple-moniker resolvers are fed elements; other resolver kinds are
					// left untouched.
					SimpleMonikerResolver simpleResolver = resolver as SimpleMonikerResolver;
					if (simpleResolver != null)
					{
						try
						{
							// Registering each element with the resolver is what detects a clash.
							// When an element yields a moniker the resolver already holds,
							// ProcessAddedElement throws AmbiguousMonikerException carrying that
							// moniker and another element.
							simpleResolver.ProcessAddedElement(element);
						}
						catch (AmbiguousMonikerException exception)
						{
							// Each clash becomes one validation error instead of stopping the
							// scan. The resource format receives the moniker, the name of the
							// element being processed and the name of the exception's element, and
							// both this Model and that element are attached. For example, three
							// elements sharing one moniker produce two errors.
							context.LogError(string.Format(
								global::System.Globalization.CultureInfo.CurrentCulture,
								SOLMERENToolsDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"),
								exception.Moniker, SerializationUtilities.GetElementName(element), SerializationUtilities.GetElementName(exception.Element)),
								"AmbiguousMoniker", this, exception.Element);
						}
					}
				}
			}
			// After the scan, every simple resolver is disposed and the dictionary is emptied, so
			// the registrations made above do not outlive this validation run.
			foreach (IMonikerResolver simpleResolver in monikerResolvers.Values)
			{
				var simpleMonikerResolver = simpleResolver as SimpleMonikerResolver;
				if (simpleMonikerResolver != null)
				{
					simpleMonikerResolver.Dispose();
				}
			}
			monikerResolvers.Clear();
		}
		#endregion
	}

	#endregion

	#region Class, Interface, ...

	#region ClassBase class

	/// <summary>Domain class ClassBase.</summary>
	[global::System.CLSCompliant(true)]
	[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.Class.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.Class.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[DslModeling::DomainObjectId("db9071b0-935e-4ef5-a2d0-5f57b19c760a")]
	public abstract class ClassBase : DslModeling::ModelElement
	{
		#region Constructor, domain class Id
		
		/// <summary>
		/// Domain class Id for ClassBase.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xdb9071b0, 0x935e, 0x4ef5, 0xa2, 0xd0, 0x5f, 0x57, 0xb1, 0x9c, 0x76, 0x0a);
		/// <summary>
		/// Initializes a new instance of <see cref="ClassBase"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		protected ClassBase(DslModeling::Partition partition,  DslModeling::PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Modifier domain property code

		/// <summary>
		/// Modifier domain property identifier.
		/// </summary>
		public static readonly global::System.Guid ModifierDomainPropertyId = new global::System.Guid(0x2f40d0ff, 0x715a, 0x4fc1, 0xbf, 0xee, 0x7f, 0x18, 0xc3, 0x1d, 0x70, 0x36);

		/// <summary>
		/// Backing field for Modifier. It holds the type's default value until something assigns
		/// it.
		/// </summary>
		private global::SOLMEREN.Tools.Dsl.ModifierTypeDecl modifierPropertyStorage;
		
		/// <summary>Gets or sets the value of Modifier domain property.</summary>
		
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.Class/Modifier.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.Class/Modifier.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslModeling::DomainObjectId("2f40d0ff-715a-4fc1-bfee-7f18c31d7036")]
		public global::SOLMEREN.Tools.Dsl.ModifierTypeDecl Modifier
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.modifierPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through ModifierPropertyHandler, so the store is notified just as it
				// is for Name.
				ModifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Handler for Modifier with the same singleton shape as the name handlers, keyed by
		/// ModifierDomainPropertyId.
		/// </summary>
		internal sealed class ModifierPropertyHandler : DslModeling::DomainPropertyValueHandler<ClassBase, global::SOLMEREN.Tools.Dsl.ModifierTypeDecl>
		{
			private ModifierPropertyHandler()
			{
			}
			
			/// <summary>Singleton instance of ModifierPropertyHandler.</summary>
			public static readonly ModifierPropertyHandler Instance = new ModifierPropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					// Must match the id on the Modifier property's DomainObjectId attribute, which
					// it does through ModifierDomainPropertyId.
					return ModifierDomainPropertyId;
				}
			}
			
			/// <summary>Gets the value of Modifier domain property.</summary>
			/// <param name="element">Element on which to get the value from.</param>
			/// <returns>Property value.</returns>
			public sealed override global::SOLMEREN.Tools.Dsl.ModifierTypeDecl GetValue(ClassBase element)
			{
				// Throws on a null element, like every handler here.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.modifierPropertyStorage;
			}
		
			/// <summary>Sets the value of the Modifier domain property.</summary>
			/// <param name="element">Element on which to set the value are.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(ClassBase element, global::SOLMEREN.Tools.Dsl.ModifierTypeDecl newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				
					global::SOLMEREN.Tools.Dsl.ModifierTypeDecl oldValue = GetValue(element);
					// Re-assigning the current modifier stops at this comparison and raises no
					// notifications.
					if (newValue != oldValue)
					{
						// The notifications bracket the write: changing fires while the old
						// modifier is still stored, changed fires once the new one is in place.
						this.ValueChanging(element, oldValue, newValue);
						element.modifierPropertyStorage = newValue;
						this.ValueChanged(element, oldValue, newValue);
					}
				}
			}
		#endregion

		#region Abstract domain property code

		/// <summary>
		/// Abstract domain property identifier.
		/// </summary>
		public static readonly global::System.Guid AbstractDomainPropertyId = new global::System.Guid(0x4342838e, 0x1b8b, 0x44c1, 0xa9, 0x8f, 0x9b, 0x7b, 0xa4, 0x4f, 0x07, 0xc1);

		/// <summary>
		/// Backing field for Abstract; it starts false. Abstract and Sealed are stored and set
		/// independently, and neither handler reads the other flag.
		/// </summary>
		private bool abstractPropertyStorage;
		
		/// <summary>Gets or sets the value of Abstract domain property.</summary>
		
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.Class/Abstract.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.Class/Abstract.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslModeling::DomainObjectId("4342838e-1b8b-44c1-a98f-9b7ba44f07c1")]
		public bool Abstract
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.abstractPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting Abstract to its current value is a no-op. Only a real toggle, false to
				// true or back, reaches the notifications.
				AbstractPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Handler for Abstract, keyed by AbstractDomainPropertyId.
		/// </summary>
		internal sealed class AbstractPropertyHandler : DslModeling::DomainPropertyValueHandler<ClassBase, bool>
		{
			private AbstractPropertyHandler()
			{
			}
			
			/// <summary>Singleton instance of AbstractPropertyHandler.</summary>
			public static readonly AbstractPropertyHandler Instance = new AbstractPropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return AbstractDomainPropertyId;
				}
			}
			
			/// <summary>Gets the value of Abstract domain property.</summary>
			/// <param name="element">Element on which to get the value from.</param>
			/// <returns>Property value.</returns>
			public sealed override bool GetValue(ClassBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.abstractPropertyStorage;
			}
		
			/// <summary>Sets the value of the Abstract domain property.</summary>
			/// <param name="element">Element on which to set the value are.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(ClassBase element, bool newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				
					bool oldValue = GetValue(element);
					// For a bool this test is a toggle check: assigning true over true ends here.
					if (newValue != oldValue)
					{
						this.ValueChanging(element, oldValue, newValue);
						element.abstractPropertyStorage = newValue;
						this.ValueChanged(element, oldValue, newValue);
					}
				}
			}
		#endregion

		#region Name domain property code

		/// <summary>
		/// Name domain property identifier.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xd3aed360, 0x1b91, 0x403a, 0x9c, 0xc4, 0x8c, 0x42, 0x58, 0x46, 0x87, 0xe0);

		/// <summary>
		/// ClassBase keeps its own Name field and property id, separate from Model's. The two Name
		/// properties share only their name.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		
		/// <summary>Gets or sets the value of Name domain property.</summary>
		
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.Class/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.Class/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[ElementName]
		[DslModeling::DomainObjectId("d3aed360-1b91-403a-9cc4-8c42584687e0")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Delegates to ClassBase's own NamePropertyHandler, not Model's.
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Nested inside ClassBase, so inside this class the name NamePropertyHandler resolves to
		/// this handler, which is keyed by ClassBase.NameDomainPropertyId.
		/// </summary>
		internal sealed class NamePropertyHandler : DslModeling::DomainPropertyValueHandler<ClassBase, string>
		{
			private NamePropertyHandler()
			{
			}
			
			/// <summary>Singleton instance of NamePropertyHandler.</summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return NameDomainPropertyId;
				}
			}
			
			/// <summary>Gets the value of Name domain property.</summary>
			/// <param name="element">Element on which to get the value from.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(ClassBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}
		
			/// <summary>Sets the value of the Name domain property.</summary>
			/// <param name="element">Element on which to set the value are.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(ClassBase element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				
					string oldValue = GetValue(element);
					// Same case-sensitive value comparison as in Model's handler: renaming a class
					// "Order" to "Order" raises nothing.
					if (newValue != oldValue)
					{
						this.ValueChanging(element, oldValue, newValue);
						element.namePropertyStorage = newValue;
						this.ValueChanged(element, oldValue, newValue);
					}
				}
			}

		#endregion

		#region Sealed domain property code

		/// <summary>
		/// Sealed domain property identifier.
		/// </summary>
		public static readonly global::System.Guid SealedDomainPropertyId = new global::System.Guid(0x4960d375, 0x05f9, 0x41ef, 0x96, 0x27, 0x6e, 0xac, 0x4b, 0x03, 0xce, 0xaf);

		/// <summary>
		/// Backing field for Sealed; it starts false.
		/// </summary>
		private bool sealedPropertyStorage;
		
		/// <summary>Gets or sets the value of Sealed domain property.</summary>
		
		[DslDesign::DisplayNameResource("SOLMEREN.Tools.Dsl.Class/Sealed.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslDesign::DescriptionResource("SOLMEREN.Tools.Dsl.Class/Sealed.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[DslModeling::DomainObjectId("4960d375-05f9-41ef-9627-6eac4b03ceaf")]
		public bool Sealed
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.sealedPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Writes go through SealedPropertyHandler, so toggling Sealed is a store-tracked
				// change.
				SealedPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		internal sealed class SealedPropertyHandler : DslModeling::DomainPropertyValueHandler<ClassBase, bool>
		{
			private SealedPropertyHandler()
			{
			}
			
			/// <summary>Singleton instance of SealedPropertyHandler.</summary>
			public static readonly SealedPropertyHandler Instance = new SealedPropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return SealedDomainPropertyId;
				}
			}
			
			/// <summary>Gets the value of Sealed domain property.</summary>
			/// <param name="element">Element on which to get the value from.</param>
			/// <returns>Property value.</returns>
			public sealed override bool GetValue(ClassBase element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.sealedPropertyStorage;
			}
		
			/// <summary>Sets the value of the Sealed domain property.</summary>
			/// <param name="element">Element on which to set the value are.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(ClassBase element, bool newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				
					bool oldValue = GetValue(element);
					// Assigning false to an unsealed class ends here without notifications.
					if (newValue != oldValue)
					{
						this.ValueChanging(element, oldValue, newValue);
						element.sealedPropertyStorage = newValue;
						this.ValueChanged(element, oldValue, newValue);
					}
				}
			}

		#endregion

		#region Target role getters

		/// <summary>
		/// Gets the collection of instances of 'Attributes' embedding role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Embedding</remarks>

		public virtual DslModeling::LinkedElementCollection<Attribute> Attributes
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Live view of the ClassHasAttributes links in which this element plays the Class
				// role. The attributes are embedded, so adding one here makes this class its
				// parent.
				return new DslModeling::LinkedElementCollection<Attribute>(this,global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId);
			}
		}

		/// <summary>
		/// Gets the collection of instances of 'Operations' embedding role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Embedding</remarks>

		public virtual DslModeling::LinkedElementCollection<ClassOperation> Operations
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Same for operations, through the ClassHasOperations links.
				return new DslModeling::LinkedElementCollection<ClassOperation>(this,global::SOLMEREN.Tools.Dsl.ClassHasOperations.ClassDomainRoleId);
			}
		}

		/// <summary>
		/// Gets the collection of instances of 'SubClasses' element role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Element</remarks>

		public virtual DslModeling::LinkedElementCollection<Class> SubClasses
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This element plays the Superclass role of ClassHasSubClasses, so the collection
				// lists the classes that are linked to it as their superclass.
				return new DslModeling::LinkedElementCollection<Class>(this,global::SOLMEREN.Tools.Dsl.ClassHasSubClasses.SuperclassDomainRoleId);
			}
		}

		/// <summary>
		/// Gets the instance of 'SuperClass' element role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Element</remarks>

		public virtual global::SOLMEREN.Tools.Dsl.Class SuperClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The opposite end of the same relationship. Here this element plays the Subclass
				// role, so the single linked element is its superclass, and the as cast yields
				// null when no link exists.
				return DslModeling::DomainRoleInfo.GetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasSubClasses.SubclassDomainRoleId) as global::SOLMEREN.Tools.Dsl.Class;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning stores the link through the Subclass role, which is what makes this
				// element appear in the new superclass's SubClasses.
				DslModeling::DomainRoleInfo.SetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasSubClasses.SubclassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the instance of 'Namespace' element role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Element</remarks>

		public virtual global::SOLMEREN.Tools.Dsl.Namespace Namespace
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This element plays the Class role of NamespaceHasClasses, so the element found
				// is the namespace linked to it, or null.
				return DslModeling::DomainRoleInfo.GetLinkedElement(this, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.ClassDomainRoleId) as global::SOLMEREN.Tools.Dsl.Namespace;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Setting links this element to the given namespace through that same role.
				DslModeling::DomainRoleInfo.SetLinkedElement(this, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.ClassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of instances of 'Interfaces' element role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Element</remarks>

		public virtual DslModeling::LinkedElementCollection<Interface> Interfaces
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Interfaces linked to this element, read through the Class role of
				// InterfaceHasImplementors.
				return new DslModeling::LinkedElementCollection<Interface>(this,global::SOLMEREN.Tools.Dsl.InterfaceHasImplementors.ClassDomainRoleId);
			}
		}

		/// <summary>
		/// Gets the collection of instances of 'Associations' element role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Element</remarks>

		public virtual DslModeling::LinkedElementCollection<Class> Associations
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This element plays the SourceClass role of ClassHasAssociatedClasses, so the
				// collection holds the classes it is linked to as their source.
				return new DslModeling::LinkedElementCollection<Class>(this,global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.SourceClassDomainRoleId);
			}
		}

		/// <summary>
		/// Gets the instance of 'SourceClass' element role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Element</remarks>

		public virtual global::SOLMEREN.Tools.Dsl.Class SourceClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The reverse direction: playing the TargetClass role, this element finds the
				// single class linked to it as source, or null.
				return DslModeling::DomainRoleInfo.GetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.TargetClassDomainRoleId) as global::SOLMEREN.Tools.Dsl.Class;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning links this element, as target, to the given source class.
				DslModeling::DomainRoleInfo.SetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.TargetClassDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection of instances of 'comments' element role.
		/// </summary>
		/// <remarks>Role Name: ClassBase; Role Type: Element</remarks>

		public virtual DslModeling::LinkedElementCollection<Comment> comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Comments linked through the Class role of CommentReferencesClass. These are
				// element links, unlike the embedded Comments on Model.
				return new DslModeling::LinkedElementCollection<Comment>(this,global::SOLMEREN.Tools.Dsl.CommentReferencesClass.ClassDomainRoleId);
			}
		}

		#endregion

		#region Rule overrides for ProtoElement creation and Merging
		
		/// <summary>Determines whether the current element is able to merge another element into itself.</summary>
		/// <param name="rootElement">Element that is about to merge into the current element.</param>
		/// <param name="elementGroupPrototype">Prototype model for the model currently deserializing.</param>
		/// <returns>If true, merge can continue.</returns>
		protected override bool CanMerge(DslModeling::ProtoElementBase rootElement, DslModeling::ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype throws first, as in Model.CanMerge.
			if (elementGroupPrototype == null)
			{
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}

			if (rootElement != null)
			{
				// Looks up the incoming element's class info so that derived operation and
				// attribute kinds also pass the tests below.
				DslModeling::DomainClassInfo domainClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);

				// For example, dropping a ClassOperation onto a class returns true here without
				// consulting the base.
				if (domainClass.IsDerivedFrom(global::SOLMEREN.Tools.Dsl.ClassOperation.DomainClassId))
				{
					return true;
				}
				// Attributes, and classes derived from Attribute, are accepted the same way.
				if (domainClass.IsDerivedFrom(global::SOLMEREN.Tools.Dsl.Attribute.DomainClassId))
				{
					return true;
				}
			}
		
			// Anything else, such as a namespace, is left to the base class to decide.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		#endregion
		
		#region Rule overrides for Merging
		#region MergeRelate methods
		
		/// <summary>
		/// Called when a new relationship targeting the current element is created on the source element.
		/// The current element is not part of a relationship targeting the source element.
		/// </summary>
		/// <param name="sourceElement">Source element of the relationship.</param>
		/// <param name="elementGroup">Group containing mappings for relationships and elements.</param>
		protected override void MergeRelate(DslModeling::ModelElement sourceElement, DslModeling::ElementGroup elementGroup)
		{
			#region Specialized for ClassHasOperations
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
	
			// Operations are tested before attributes; only an element of neither type reaches the
			// base method.
			ClassOperation targetedOfOperations = sourceElement as ClassOperation;
			if (targetedOfOperations != null)
			{
				// Adding to the Operations view creates a ClassHasOperations embedding link to
				// this class.
				this.Operations.Add(targetedOfOperations);
			}
			else
			{
				#region Specialized for ClassHasAttributes
				Attribute targetedOfAttributes = sourceElement as Attribute;
				if (targetedOfAttributes != null)
				{
					// Likewise creates a ClassHasAttributes link, embedding the attribute in this
					// class.
					this.Attributes.Add(targetedOfAttributes);
				}
				else
				{
					#region Base method
					// Other element types keep the base merge behaviour.
					base.MergeRelate(sourceElement, elementGroup);
					#endregion
				}
				#endregion
			}
			#endregion
		}
		#endregion
		#region MergeDisconnect methods
		
		/// <summary>
		/// Called when relationship targeting the current element on the source element is deleted.
		/// The current element is not part of a relationship targeting the source element.
		/// </summary>
		/// <param name="sourceElement">Source element of the relationship.</param>
		protected override void MergeDisconnect(DslModeling::ModelElement sourceElement)
		{
			#region Specialized for ClassHasOperations
			// Mirrors MergeRelate: the same order of type tests picks which links to remove.
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
	
			ClassOperation targetedOfOperations = sourceElement as ClassOperation;
			if (targetedOfOperations != null)
			{
				DslModeling::ElementLink link;
				// Every ClassHasOperations link between this class and the operation is deleted,
				// including duplicates.
				foreach (ClassHasOperations linkToRemove in ClassHasOperations.GetLinks((global::SOLMEREN.Tools.Dsl.Class)this, targetedOfOperations))
				{
					link = linkToRemove;
					// Passing both role ids stops the deletion from spreading, so the operation
					// element outlives its link.
					link.Delete(global::SOLMEREN.Tools.Dsl.ClassHasOperations.ClassDomainRoleId, global::SOLMEREN.Tools.Dsl.ClassHasOperations.OperationDomainRoleId);
				}
			}
			else
			{
				#region Specialized for ClassHasAttributes	
				Attribute targetedOfAttributes = sourceElement as Attribute;
				if (targetedOfAttributes != null)
				{
					DslModeling::ElementLink link;
					// Attributes are unlinked the same way, through their ClassHasAttributes
					// links.
					foreach (ClassHasAttributes linkToRemove in ClassHasAttributes.GetLinks((global::SOLMEREN.Tools.Dsl.Class)this, targetedOfAttributes))
					{
						link = linkToRemove;
						// Again both role ids are passed, so only the link is removed and the
						// attribute element remains.
						link.Delete(global::SOLMEREN.Tools.Dsl.ClassHasAttributes.ClassDomainRoleId, global::SOLMEREN.Tools.Dsl.ClassHasAttributes.AttributeDomainRoleId);
					}
				}
				else
				{
					#region Base method
					// Other types fall through to the base disconnect.
					base.MergeDisconnect(sourceElement);
					#endregion
				}
				#endregion
			}
			#endregion
		}
		#endregion
		#endregion
	}

	#endregion

	#region Class class

	/// <summary>
	/// Domain class Class.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class Class : ClassBase
	{
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of <see cref="Class"/>.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Class(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Class"/>.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public Class(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
	#endregion

	#endregion

	// Restore "this is obsolete" warnings.
	#pragma warning restore 0612, 0618

	// Restore warnings for missing XML comments.
	#pragma warning restore 1591

	#endregion
}
