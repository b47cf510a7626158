/*
 * Builds one shared, lazily filled list that pairs each domain class Id of the class-diagram model
 * with the XML serializer type for it, and appends any custom entries that a derived class
 * supplies through CustomSerializerTypes. The sealed subclass exposes a single lazily created
 * Instance. The moniker resolver keeps a serializer directory and asks it which classes can be
 * referenced by moniker and how to compute their qualified names. It passes unresolved,
 * duplicate-link and ambiguous references to the serialization messages, and for the last two it
 * then calls the base resolver.
 */
namespace SOLMEREN.Tools.Dsl
{
	#region Imports

	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Collections.ObjectModel;

	using Microsoft.VisualStudio.Modeling;

	#endregion // Imports

	/// <summary>
	/// This is the base class of the domain-specific serialization behavior associated with the
	/// SOLMERENToolsDomainModel Domain Model. To make changes to the serialization behavior, modify the derived class,
	/// instead of this class.
	/// </summary>
	public abstract class SOLMERENToolsSerializationBehaviorBase : DomainXmlSerializationBehavior
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SOLMERENToolsSerializationBehaviorBase"/> class.
		/// </summary>
		protected SOLMERENToolsSerializationBehaviorBase()
			: base()
		{
		}

		#endregion // Constructors

		#region Public members

		#region AllSerializers

		/// <summary>
		/// Static, so one list is shared by every instance and subclass; whichever instance reads
		/// AllSerializers first decides which custom entries end up in it for everyone.
		/// </summary>
		private static List<DomainXmlSerializerDirectoryEntry> serializerTypes;

		/// <summary>
		/// Gets list of type-specific serializers for all domain types defined in this model.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public override ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			get
			{
				// The list is built only on the first read; later reads reuse the cached list, so
				// changes to CustomSerializerTypes after that first read are never picked up.
				if (serializerTypes == null)
				{

					// The virtual getter is read once into a local, and a null result counts as
					// zero custom entries, so the count and the AddRange below see the same
					// collection.
					ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> customSerializerTypes = this.CustomSerializerTypes;
					int customSerializerTypesCount = (customSerializerTypes == null) ? 0 : customSerializerTypes.Count;
					// The capacity is 35 because that is the number of built-in Add calls below,
					// plus the custom count; for example, 2 custom entries give a capacity of 37,
					// so the list never has to grow while it is filled.
					serializerTypes = new List<DomainXmlSerializerDirectoryEntry>(35 + customSerializerTypesCount);
					// Each entry is keyed by the domain class Id from the model type and names the
					// serializer type to use for elements of that class.
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Model.DomainClassId, typeof(ModelSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassBase.DomainClassId, typeof(ClassSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Attribute.DomainClassId, typeof(AttributeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentBase.DomainClassId, typeof(CommentSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassOperation.DomainClassId, typeof(ClassOperationSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InterfaceBase.DomainClassId, typeof(InterfaceSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InterfaceOperation.DomainClassId, typeof(InterfaceOperationSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(StatefulClass.DomainClassId, typeof(StatefulClassSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(StatefulAttribute.DomainClassId, typeof(StatefulAttributeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(Namespace.DomainClassId, typeof(NamespaceSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(StatefulNamespace.DomainClassId, typeof(StatefulNamespaceSerializer)));
					// From here the entries cover relationship classes, each registered under the
					// relationship's own domain class Id.
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassHasAttributes.DomainClassId, typeof(ClassHasAttributesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassHasOperations.DomainClassId, typeof(ClassHasOperationsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassHasSubClasses.DomainClassId, typeof(ClassHasSubClassesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InterfaceHasOperation.DomainClassId, typeof(InterfaceHasOperationSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(NamespaceHasClasses.DomainClassId, typeof(NamespaceHasClassesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(NamespaceHasInterfaces.DomainClassId, typeof(NamespaceHasInterfacesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ModelHasNamespaces.DomainClassId, typeof(ModelHasNamespacesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InterfaceHasImplementors.DomainClassId, typeof(InterfaceHasImplementorsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassHasAssociatedClasses.DomainClassId, typeof(ClassHasAssociatedClassesSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ModelHasComments.DomainClassId, typeof(ModelHasCommentsSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentReferencesNamespace.DomainClassId, typeof(CommentReferencesNamespaceSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentReferencesClass.DomainClassId, typeof(CommentReferencesClassSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentReferencesInterface.DomainClassId, typeof(CommentReferencesInterfaceSerializer)));
					// Shapes and connectors come after the model elements and relationships, and
					// the diagram is registered last among the built-ins.
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassShapeBase.DomainClassId, typeof(ClassShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(InterfaceShapeBase.DomainClassId, typeof(InterfaceShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentBoxShapeBase.DomainClassId, typeof(CommentBoxShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(StatefulClassShape.DomainClassId, typeof(StatefulClassShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(NamespaceShape.DomainClassId, typeof(NamespaceShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(StatefulNamespaceShape.DomainClassId, typeof(StatefulNamespaceShapeSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(AssociationConnector.DomainClassId, typeof(AssociationConnectorSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(GeneralizationConnector.DomainClassId, typeof(GeneralizationConnectorSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ImplementationConnector.DomainClassId, typeof(ImplementationConnectorSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(CommentConnector.DomainClassId, typeof(CommentConnectorSerializer)));
					serializerTypes.Add(new DomainXmlSerializerDirectoryEntry(ClassDiagram.DomainClassId, typeof(ClassDiagramSerializer)));
					// Custom entries are appended after all 35 built-in ones, and only when the
					// derived class returned a non-empty collection.
					if (customSerializerTypesCount > 0)
					{
						serializerTypes.AddRange(customSerializerTypes);
					}

				}
				// Each read wraps the cached list in a new read-only view, so callers cannot add
				// or remove entries through it.
				return serializerTypes.AsReadOnly();
			}
		}

		#endregion // AllSerializers

		#region CustomSerializerTypes

		/// <summary>
		/// Gets list of custom type-specific serializers for all domain types that have custom serializers.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected virtual ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			// Override this in a derived class to add entries. The override must already be in
			// effect when AllSerializers is first read, because the list is built only once.
			[DebuggerStepThrough]
			get
			{
				// Returning null means there are no custom serializers; AllSerializers treats it
				// the same as an empty collection.
				return null;
			}
		}

		#endregion // CustomSerializerTypes

		#endregion // Public members
	}

	/// <summary>
	/// This is the basic serialization behavior for the SOLMERENToolsDomainModel domain model.
	/// For details of XML serialization, see <see cref="DomainXmlSerializationBehavior"/>.
	/// </summary>
	public sealed class SOLMERENToolsSerializationBehavior : SOLMERENToolsSerializationBehaviorBase
	{

		#region Constructors

		/// <summary>
		/// The constructor is private, so Instance is the only way to obtain this behavior.
		/// </summary>
		private SOLMERENToolsSerializationBehavior()
			: base()
		{
		}

		#endregion // Constructors

		#region Public members

		#region Instance

		/// <summary>
		/// Holds the singleton once it has been created; it stays null until Instance is first
		/// read.
		/// </summary>
		private static SOLMERENToolsSerializationBehavior instance;

		/// <summary>
		/// Singleton instance of current serialization behavior.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static SOLMERENToolsSerializationBehavior Instance
		{
			get
			{
				// The instance is created on first access, and every later access returns that
				// same object.
				if (instance == null)
					instance = new SOLMERENToolsSerializationBehavior();
				return instance;
			}
		}

		#endregion // Instance

		#endregion // Public members
	}

	/// <summary>
	/// This is the basic moniker resolution behavior for the SOLMERENToolsDomainModel domain model.
	/// For details of monikers and moniker resolution, see <see cref="SimpleMonikerResolver"/>.
	/// </summary>
	public class SOLMERENToolsSerializationBehaviorMonikerResolver : SimpleMonikerResolver
	{
		/// <summary>
		/// Assigned once in the constructor, which rejects null, so lookups below can rely on it.
		/// </summary>
		private DomainXmlSerializerDirectory directory;
		/// <summary>
		/// Initializes a new instance of SOLMERENToolsSerializationBehaviorMonikerResolver.
		/// </summary>
		/// <param name="store">The store where monikers are resolved.</param>
		/// <param name="directory">XmlSerializerDirectory</param>
		public SOLMERENToolsSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory)
			: base(store)
		{
			// The assert only stops debug builds; the explicit throw also keeps release builds
			// from storing a null directory.
			Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			this.directory = directory;
		}

		#region Protected members

		#region CanBeMonikerized
		/// <summary>
		/// Determine whether model elements of the given class can be monikerized.
		/// </summary>
		/// <param name="domainClassInfo">Domain Class of the model element.</param>
		/// <returns>Returns whether a model element of the class can be monikerized.</returns>
		protected override bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			// A disposed resolver or a missing class yields false instead of an exception, so
			// callers simply treat the class as not referable.
			if ((this.IsDisposed) || (this.directory == null) || (domainClassInfo == null))
				return false;
			// The lookup uses the class Id. A class qualifies only when a serializer is registered
			// for it and that serializer declares a non-empty moniker tag name; otherwise the
			// result is false.
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(domainClassInfo.Id);
			if (serializer != null)
				return !string.IsNullOrEmpty(serializer.MonikerTagName);
			return false;
		}
		#endregion // CanBeMonikerized

		#region CalculateQualifiedName
		/// <summary>
		/// calculate the qualified name for the given model element.
		/// </summary>
		/// <param name="mel">The model element for which the qualified name is calculated.</param>
		/// <returns>The qualified name string.</returns>
		protected override string CalculateQualifiedName(ModelElement mel)
		{
			// Returns an empty string, not null, when the resolver is disposed or no element is
			// given.
			if ((this.IsDisposed) || (this.directory == null) || (mel == null))
				return string.Empty;

			string qualifiedName = string.Empty;
			// The lookup uses the element's actual domain class Id, not a base class. If no
			// serializer is registered for it, the empty string set above is returned unchanged.
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(mel.GetDomainClass().Id);
			if (serializer != null)
				qualifiedName = serializer.CalculateQualifiedName(this.directory, mel);
			return qualifiedName;
		}
		#endregion // CalculateQualifiedName

		#region OnUnresolvedMoniker
		/// <summary>
		/// Callback when a moniker cannot be resolved. Log the moniker and the serializationContext.
		/// </summary>
		/// <param name="serializationResult"><see cref="SerializationResult"/> passed into the deserialization routine</param>
		/// <param name="moniker">The unresolved moniker.</param>
		protected override void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			// The message is recorded only when a result collection was supplied. Unlike the other
			// two callbacks, this one does not call the base method.
			if (serializationResult != null)
				SOLMERENToolsSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
		}
		#endregion // OnUnresolvedMoniker

		#region OnMonikerResolvedToDuplicateLink
		/// <summary>
		/// Callback when a moniker is resolved to a duplicate link if the link is not allowed to have duplication.
		/// </summary>
		/// <param name="serializationResult"><see cref="SerializationResult"/> passed into the deserialization routine</param>
		/// <param name="moniker">The original moniker used to resolve the link.</param>
		protected override void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			// The duplicate is recorded in the result first, when a result collection is given.
			if (serializationResult != null)
				SOLMERENToolsSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			// The base handling always runs after the message step, whether or not a result
			// collection was supplied.
			base.OnMonikerResolvedToDuplicateLink(serializationResult, moniker);
		}
		#endregion // OnMonikerResolvedToDuplicateLink

		#region OnAmbiguousMoniker
		/// <summary>
		/// Callback when a moniker is resolved ambiguously.
		/// </summary>
		/// <param name="context"><see cref="SerializationContext"/> passed into the deserialization routine</param>
		/// <param name="moniker">The ambiguous moniker.</param>
		/// <param name="element1">One match of the moniker.</param>
		/// <param name="element2">Another match of the moniker.</param>
		protected override void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
			// A null context skips the message but still reaches the base call below; both
			// matching elements are passed through for the report.
			if (context != null)
				SOLMERENToolsSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			base.OnAmbiguousMoniker(context, moniker, element1, element2);
		}
		#endregion // OnAmbiguousMoniker

		#region UnresolvedMonikerExceptionMessage

		/// <summary>
		/// Gets the message for unresolved moniker exception.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			// The text is looked up from the "CannotOpenDocument" resource on every read, so it
			// follows the current resource culture.
			[DebuggerStepThrough]
			get { return SOLMERENToolsSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument"); }
		}
		#endregion // UnresolvedMonikerExceptionMessage

		#endregion // Protected members
	}
}
