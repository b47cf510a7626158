/*
 * Serializer base for Class elements (and, through StatefulClassSerializer, for StatefulClass).
 * A class is written as <class Id name modifier abstract sealed> with up to four child collections:
 * <attributes> and <operations> hold the embedded Attribute and ClassOperation elements (short
 * form), <subClasses> holds class monikers (short form of ClassHasSubClasses), and <associations>
 * holds full-form <classHasAssociatedClasses name="..."> links, because each association carries a
 * name. Classes are referenced as <classMoniker Id="..."/>, or by the moniker tag of a derived
 * class such as <statefulClassMoniker>. The serializer is registered under ClassBase.DomainClassId,
 * the id that the concrete Class carries.
 */
namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializer ClassSerializerBase for DomainClass Class.
	/// </summary>
	public abstract class ClassSerializerBase : DomainClassXmlSerializer
	{
		#region Fields
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// ClassSerializerBase Constructor
		/// </summary>
		protected ClassSerializerBase()
			: base()
		{
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// This is the XML tag name used to serialize an instance of Class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "class"; }
		}

		/// <summary>
		/// This is the XML tag name used to serialize a monikerized instance of Class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "classMoniker"; }
		}

		/// <summary>
		/// This is the name of the XML attribute that stores the moniker of Class in a serialized monikerized instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion Properties

		#region Read Methods
		/// <summary>
		/// Public Read() method that deserializes one Class instance from XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory Class instance that will get the deserialized data.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Read properties serialized as XML attributes.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Read nested XML elements.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Read to the start of the first child element.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read nested XML elements, they can be either properties serialized as XML elements, or child
					// model elements.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Encountered one unknown XML element, skip it and keep reading.
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Advance the reader to the next element (open tag of the next sibling, end tag of the parent, or EOF)
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// This method deserializes all properties that are serialized as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory Class instance that will get the deserialized data.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ClassBase instanceOfClass = element as ClassBase;
			Debug.Assert(instanceOfClass != null, "Expecting an instance of Class");

			// Name
			if (!serializationContext.Result.Failed)
			{
				string attribName = reader.GetAttribute("name");
				if (attribName != null)
				{
					string valueOfName;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(attribName), out valueOfName))
					{
						instanceOfClass.Name = valueOfName;
					}
					else
					{	// Invalid property value, ignored.
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), attribName);
					}
				}
			}
			// Modifier
			if (!serializationContext.Result.Failed)
			{
				string attribModifier = reader.GetAttribute("modifier");
				if (attribModifier != null)
				{
					ModifierTypeDecl valueOfModifier;
					if (SerializationUtilities.TryGetValue<ModifierTypeDecl>(SerializationUtilities.UnescapeXmlString(attribModifier), out valueOfModifier))
					{
						instanceOfClass.Modifier = valueOfModifier;
					}
					else
					{	// Invalid property value, ignored.
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "modifier", typeof(ModifierTypeDecl), attribModifier);
					}
				}
			}
			// Abstract
			if (!serializationContext.Result.Failed)
			{
				string attribAbstract = reader.GetAttribute("abstract");
				if (attribAbstract != null)
				{
					bool valueOfAbstract;
					if (SerializationUtilities.TryGetValue<bool>(SerializationUtilities.UnescapeXmlString(attribAbstract), out valueOfAbstract))
					{
						instanceOfClass.Abstract = valueOfAbstract;
					}
					else
					{	// Invalid property value, ignored.
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "abstract", typeof(bool), attribAbstract);
					}
				}
			}
			// Sealed
			if (!serializationContext.Result.Failed)
			{
				string attribSealed = reader.GetAttribute("sealed");
				if (attribSealed != null)
				{
					bool valueOfSealed;
					if (SerializationUtilities.TryGetValue<bool>(SerializationUtilities.UnescapeXmlString(attribSealed), out valueOfSealed))
					{
						instanceOfClass.Sealed = valueOfSealed;
					}
					else
					{	// Invalid property value, ignored.
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sealed", typeof(bool), attribSealed);
					}
				}
			}
		}

		/// <summary>
		/// This methods deserializes nested XML elements inside the passed-in element.
		/// </summary>
		/// <remarks>
		/// The caller will position the reader at the open tag of the first XML element.
		/// This method will read as many child elements as it can. It returns under three circumstances:
		/// 1) When an unknown child XML element is encountered. In this case, this method will position the reader at the
		///    open tag of the unknown element. This implies that if the first child XML element is unknown, this method
		///    should return immediately and do nothing.
		/// 2) When all child XML elemnets are read. In this case, the reader will be positioned at the end tag of the parent element.
		/// 3) EOF.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory Class instance that will get the deserialized data.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Class instanceOfClass = element as Class;
			Debug.Assert(instanceOfClass != null, "Expecting an instance of Class!");

			// Read child model elements (which are always serialized as nested XML elements).
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ClassSerializerBase.ReadChildElements(serializationContext, instanceOfClass, reader);
		}

		/// <summary>
		/// This method deserializes all child model elements.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, Class element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "attributes":	// Relationship "ClassHasAttributes"
						if (reader.IsEmptyElement)
						{	// No instance of this relationship, just skip
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);  // Skip the open tag of <attributes>
							ClassSerializerBase.ReadClassHasAttributesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);  // Skip the close tag of </attributes>
						}
						break;
					case "operations":	// Relationship "ClassHasOperations"
						if (reader.IsEmptyElement)
						{	// No instance of this relationship, just skip
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);  // Skip the open tag of <operations>
							ClassSerializerBase.ReadClassHasOperationsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);  // Skip the close tag of </operations>
						}
						break;
					case "subClasses":	// Relationship "ClassHasSubClasses"
						if (reader.IsEmptyElement)
						{	// No instance of this relationship, just skip
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);  // Skip the open tag of <subClasses>
							ClassSerializerBase.ReadClassHasSubClassesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);  // Skip the close tag of </subClasses>
						}
						break;
					case "associations":	// Relationship "ClassHasAssociatedClasses"
						if (reader.IsEmptyElement)
						{	// No instance of this relationship, just skip
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);  // Skip the open tag of <associations>
							ClassSerializerBase.ReadClassHasAssociatedClassesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);  // Skip the close tag of </associations>
						}
						break;
					default:
						return;  // Don't know this element.
				}
			}
		}

		/// <summary>
		/// Reads all instances of relationship ClassHasAttributes (short form: the embedded Attribute elements).
		/// </summary>
		private static void ReadClassHasAttributesInstances(SerializationContext serializationContext, Class element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer newAttributeSerializer = serializationContext.Directory.GetSerializer(Attribute.DomainClassId);
				Debug.Assert(newAttributeSerializer != null, "Cannot find serializer for Attribute!");
				Attribute newAttribute = newAttributeSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Attribute;
				if (newAttribute != null)
				{
					element.Attributes.Add(newAttribute);
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(newAttribute.GetDomainClass().Id);
					Debug.Assert(targetSerializer != null, "Cannot find serializer for " + newAttribute.GetDomainClass().Name + "!");
					targetSerializer.Read(serializationContext, newAttribute, reader);
				}
				else
				{
					global::System.Type typeofClassHasAttributes = typeof(ClassHasAttributes);
					DomainRelationshipXmlSerializer newClassHasAttributesSerializer = serializationContext.Directory.GetSerializer(ClassHasAttributes.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(newClassHasAttributesSerializer != null, "Cannot find serializer for ClassHasAttributes!");
					ClassHasAttributes newClassHasAttributes = newClassHasAttributesSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassHasAttributes;
					if (newClassHasAttributes != null)
					{
						if (newClassHasAttributes.GetType() == typeofClassHasAttributes)
						{	// The relationship should be serialized in short-form.
							SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ClassHasAttributes));
						}
						DomainRoleInfo.SetRolePlayer(newClassHasAttributes, ClassHasAttributes.ClassDomainRoleId, element);
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(newClassHasAttributes.GetDomainClass().Id);
						Debug.Assert(targetSerializer != null, "Cannot find serializer for " + newClassHasAttributes.GetDomainClass().Name + "!");
						targetSerializer.Read(serializationContext, newClassHasAttributes, reader);
					}
					else
					{	// Unknown element, skip
						SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads all instances of relationship ClassHasOperations (short form: the embedded ClassOperation elements).
		/// </summary>
		private static void ReadClassHasOperationsInstances(SerializationContext serializationContext, Class element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer newClassOperationSerializer = serializationContext.Directory.GetSerializer(ClassOperation.DomainClassId);
				Debug.Assert(newClassOperationSerializer != null, "Cannot find serializer for ClassOperation!");
				ClassOperation newClassOperation = newClassOperationSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassOperation;
				if (newClassOperation != null)
				{
					element.Operations.Add(newClassOperation);
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(newClassOperation.GetDomainClass().Id);
					Debug.Assert(targetSerializer != null, "Cannot find serializer for " + newClassOperation.GetDomainClass().Name + "!");
					targetSerializer.Read(serializationContext, newClassOperation, reader);
				}
				else
				{
					global::System.Type typeofClassHasOperations = typeof(ClassHasOperations);
					DomainRelationshipXmlSerializer newClassHasOperationsSerializer = serializationContext.Directory.GetSerializer(ClassHasOperations.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(newClassHasOperationsSerializer != null, "Cannot find serializer for ClassHasOperations!");
					ClassHasOperations newClassHasOperations = newClassHasOperationsSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassHasOperations;
					if (newClassHasOperations != null)
					{
						if (newClassHasOperations.GetType() == typeofClassHasOperations)
						{	// The relationship should be serialized in short-form.
							SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ClassHasOperations));
						}
						DomainRoleInfo.SetRolePlayer(newClassHasOperations, ClassHasOperations.ClassDomainRoleId, element);
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(newClassHasOperations.GetDomainClass().Id);
						Debug.Assert(targetSerializer != null, "Cannot find serializer for " + newClassHasOperations.GetDomainClass().Name + "!");
						targetSerializer.Read(serializationContext, newClassHasOperations, reader);
					}
					else
					{	// Unknown element, skip
						SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads all instances of relationship ClassHasSubClasses (short form: monikers of the subclasses).
		/// </summary>
		private static void ReadClassHasSubClassesInstances(SerializationContext serializationContext, Class element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer newClassMonikerOfClassHasSubClassesSerializer = serializationContext.Directory.GetSerializer(ClassBase.DomainClassId);
				Debug.Assert(newClassMonikerOfClassHasSubClassesSerializer != null, "Cannot find serializer for Class!");
				Moniker newClassMonikerOfClassHasSubClasses = newClassMonikerOfClassHasSubClassesSerializer.TryCreateMonikerInstance(serializationContext, reader, element, ClassHasSubClasses.DomainClassId, element.Partition);
				if (newClassMonikerOfClassHasSubClasses != null)
				{
					new ClassHasSubClasses(element.Partition, new RoleAssignment(ClassHasSubClasses.SuperclassDomainRoleId, element), new RoleAssignment(ClassHasSubClasses.SubclassDomainRoleId, newClassMonikerOfClassHasSubClasses));
					SerializationUtilities.Skip(reader);	// Moniker contains no child XML elements, so just skip.
				}
				else
				{
					global::System.Type typeofClassHasSubClasses = typeof(ClassHasSubClasses);
					DomainRelationshipXmlSerializer newClassHasSubClassesSerializer = serializationContext.Directory.GetSerializer(ClassHasSubClasses.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(newClassHasSubClassesSerializer != null, "Cannot find serializer for ClassHasSubClasses!");
					ClassHasSubClasses newClassHasSubClasses = newClassHasSubClassesSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassHasSubClasses;
					if (newClassHasSubClasses != null)
					{
						if (newClassHasSubClasses.GetType() == typeofClassHasSubClasses)
						{	// The relationship should be serialized in short-form.
							SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ClassHasSubClasses));
						}
						DomainRoleInfo.SetRolePlayer(newClassHasSubClasses, ClassHasSubClasses.SuperclassDomainRoleId, element);
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(newClassHasSubClasses.GetDomainClass().Id);
						Debug.Assert(targetSerializer != null, "Cannot find serializer for " + newClassHasSubClasses.GetDomainClass().Name + "!");
						targetSerializer.Read(serializationContext, newClassHasSubClasses, reader);
					}
					else
					{	// Unknown element, skip
						SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads all instances of relationship ClassHasAssociatedClasses (full form: each link with its name and target moniker).
		/// </summary>
		private static void ReadClassHasAssociatedClassesInstances(SerializationContext serializationContext, Class element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainRelationshipXmlSerializer newClassHasAssociatedClassesSerializer = serializationContext.Directory.GetSerializer(ClassHasAssociatedClasses.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(newClassHasAssociatedClassesSerializer != null, "Cannot find serializer for ClassHasAssociatedClasses!");
				ClassHasAssociatedClasses newClassHasAssociatedClasses = newClassHasAssociatedClassesSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassHasAssociatedClasses;
				if (newClassHasAssociatedClasses != null)
				{
					DomainRoleInfo.SetRolePlayer(newClassHasAssociatedClasses, ClassHasAssociatedClasses.SourceClassDomainRoleId, element);
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(newClassHasAssociatedClasses.GetDomainClass().Id);
					Debug.Assert(targetSerializer != null, "Cannot find serializer for " + newClassHasAssociatedClasses.GetDomainClass().Name + "!");
					targetSerializer.Read(serializationContext, newClassHasAssociatedClasses, reader);
				}
				else
				{	// Unknown element, skip
					SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
		}
		#endregion Read Methods

		#region TryCreateInstance
		/// <summary>
		/// This method creates a correct instance of Class based on the tag currently pointed by the reader. If the reader
		/// is positioned at a serialized Class, a new Class instance will be created in the given partition, otherwise
		/// null is returned.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="partition">Partition in which new elements should be created.</param>
		/// <returns>Created Class instance, or null if the reader is not pointing to a serialized Class instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{	// New "Class" instance.
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{	// Check for derived classes of "Class" (such as "statefulClass").
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{	// New derived class instance.
						ClassSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassSerializerBase;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// This method creates an instance of Class based on the tag currently pointed by the reader. The reader is guaranteed (by the caller)
		/// to be pointed at a serialized instance of Class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="partition">Partition in which new Class instance should be created.</param>
		/// <returns>Created Class instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idStr = reader.GetAttribute("Id");
			try
			{
				Guid id;
				if (string.IsNullOrEmpty(idStr))
				{	// Create a default Id.
					id = Guid.NewGuid();
					SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idStr);
				}
				return new Class(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
			}
			return null;
		}

		/// <summary>
		/// Constructs the lookup table from the XML tags of classes derived from Class to their domain classes.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null); // Shouldn't construct the table more than once.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(ClassBase.DomainClassId);
			Debug.Assert(thisClass != null, "Cannot find DomainClassInfo for Class!");

			ReadOnlyCollection<DomainClassInfo> descendents = thisClass.AllDescendants;
			if (descendents != null)
			{
				foreach (DomainClassInfo descendent in descendents)
				{
					global::System.Type descendentType = descendent.ImplementationClass;
					if (!descendentType.IsAbstract)
					{
						DomainClassXmlSerializer descendentSerializer = serializationContext.Directory.GetSerializer(descendent.Id);
						if (descendentSerializer != null)
						{
							string descendentXmlTagName = descendentSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(descendentXmlTagName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(descendentXmlTagName));
								this.derivedClasses.Add(descendentXmlTagName, descendent);
							}
						}
					}
				}
			}
		}
		#endregion TryCreateInstance

		#region TryCreateMonikerInstance
		/// <summary>
		/// This method creates a Moniker of the correct derived (including Class itself) instance of Class based on the tag currently pointed by the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="sourceRolePlayer">The source role-player instance that will receive the moniker.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship that connects the sourceRolePlayer to the moniker being created.</param>
		/// <param name="partition">Partition in which new elements should be created.</param>
		/// <returns>Created Moniker, or null if the reader is not pointing to a correct monikerized instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{	// New "ClassMoniker" instance.
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{	// Check for derived classes of "Class" (such as "statefulClassMoniker").
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{	// New derived class moniker instance.
						ClassSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassSerializerBase;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// This method creates a Moniker of Class based on the tag currently pointed by the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		/// <param name="sourceRolePlayer">The source role-player instance that will receive the moniker.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship that connects the sourceRolePlayer to the moniker being created.</param>
		/// <param name="partition">Partition in which new elements should be created.</param>
		/// <returns>Created Moniker, or null if the reader is not pointing to a correct monikerized instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));

			if (string.IsNullOrEmpty(monikerString))
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{	// Normalize the Id.
				global::System.Guid id = new global::System.Guid(monikerString);
				monikerString = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker result = new Moniker(new MonikerKey(monikerString, relDomainClassId, ClassBase.DomainClassId, partition.Store), partition.Store);
				// Set location info if possible.
				result.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					result.Line = xmlLineInfo.LineNumber;
					result.Column = xmlLineInfo.LinePosition;
				}
				return result;
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Constructs the lookup table from the moniker tags of classes derived from Class to their domain classes.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null); // Shouldn't construct the table more than once.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(ClassBase.DomainClassId);
			Debug.Assert(thisClass != null, "Cannot find DomainClassInfo for Class!");

			ReadOnlyCollection<DomainClassInfo> descendents = thisClass.AllDescendants;
			if (descendents != null)
			{
				foreach (DomainClassInfo descendent in descendents)
				{
					DomainClassXmlSerializer descendentSerializer = serializationContext.Directory.GetSerializer(descendent.Id);
					if (descendentSerializer != null)
					{
						string descendentMonikerTagName = descendentSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(descendentMonikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(descendentMonikerTagName));
							this.derivedClassMonikers.Add(descendentMonikerTagName, descendent);
						}
					}
				}
			}
		}
		#endregion TryCreateMonikerInstance

		#region Write Methods
		/// <summary>
		/// Public WriteMoniker() method that writes a monikerized Class instance into XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Class instance to be monikerized.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="sourceRolePlayer">Source element that references the Class instance being monikerized.</param>
		/// <param name="relSerializer">Serializer that handles the relationship connecting the source element to the Class instance being monikerized.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");

			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Public Write() method that serializes one Class instance into XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Class instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="rootElementSettings">
		/// The root element settings if the passed in element is serialized as a root element in the XML. The root element contains additional
		/// information like schema target namespace, version, etc.
		/// This should only be passed for root-level elements. Null should be passed for rest elements (and ideally call the Write() method
		/// without this parameter).
		/// </param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// Write start of element, including schema target namespace if specified.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);

			// Write version info (in the format 1.2.3.4), if necessary
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write out element Id.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write out any extension data if this is the root element
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Write all properties that need to be serialized as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Class instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ClassBase instanceOfClass = element as ClassBase;
			Debug.Assert(instanceOfClass != null, "Expecting an instance of Class");

			// Name
			if (!serializationContext.Result.Failed)
			{
				string propValue = instanceOfClass.Name;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(propValue))
						writer.WriteAttributeString("name", propValue);
				}
			}
			// Modifier
			if (!serializationContext.Result.Failed)
			{
				ModifierTypeDecl propValue = instanceOfClass.Modifier;
				string serializedPropValue = SerializationUtilities.GetString<ModifierTypeDecl>(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("modifier", serializedPropValue);
				}
			}
			// Abstract
			if (!serializationContext.Result.Failed)
			{
				bool propValue = instanceOfClass.Abstract;
				string serializedPropValue = SerializationUtilities.GetString<bool>(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || propValue)
						writer.WriteAttributeString("abstract", serializedPropValue);
				}
			}
			// Sealed
			if (!serializationContext.Result.Failed)
			{
				bool propValue = instanceOfClass.Sealed;
				string serializedPropValue = SerializationUtilities.GetString<bool>(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || propValue)
						writer.WriteAttributeString("sealed", serializedPropValue);
				}
			}
		}

		/// <summary>
		/// This methods serializes 1) properties serialized as nested XML elements and 2) child model elements into XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Class instance to be serialized.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Class instanceOfClass = element as Class;
			Debug.Assert(instanceOfClass != null, "Expecting an instance of Class!");

			// Write child model elements (which are always serialized as nested XML elements).
			if (!serializationContext.Result.Failed)
				ClassSerializerBase.WriteChildElements(serializationContext, instanceOfClass, writer);
		}

		/// <summary>
		/// Serialize all child model elements.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, Class element, XmlWriter writer)
		{
			// ClassHasAttributes
			ReadOnlyCollection<ClassHasAttributes> allClassHasAttributesInstances = ClassHasAttributes.GetLinksToAttributes(element);
			if (!serializationContext.Result.Failed && allClassHasAttributesInstances.Count > 0)
			{
				writer.WriteStartElement("attributes");
				global::System.Type typeofClassHasAttributes = typeof(ClassHasAttributes);
				foreach (ClassHasAttributes eachClassHasAttributesInstance in allClassHasAttributesInstances)
				{
					if (serializationContext.Result.Failed)
						break;

					if (eachClassHasAttributesInstance.GetType() != typeofClassHasAttributes)
					{	// Derived relationships will be serialized in full-form.
						DomainClassXmlSerializer derivedRelSerializer = serializationContext.Directory.GetSerializer(eachClassHasAttributesInstance.GetDomainClass().Id);
						Debug.Assert(derivedRelSerializer != null, "Cannot find serializer for " + eachClassHasAttributesInstance.GetDomainClass().Name + "!");
						derivedRelSerializer.Write(serializationContext, eachClassHasAttributesInstance, writer);
					}
					else
					{	// No need to serialize the relationship itself, just serialize the role-player directly.
						ModelElement targetElement = eachClassHasAttributesInstance.Attribute;
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						targetSerializer.Write(serializationContext, targetElement, writer);
					}
				}
				writer.WriteEndElement();
			}

			// ClassHasOperations
			ReadOnlyCollection<ClassHasOperations> allClassHasOperationsInstances = ClassHasOperations.GetLinksToOperations(element);
			if (!serializationContext.Result.Failed && allClassHasOperationsInstances.Count > 0)
			{
				writer.WriteStartElement("operations");
				global::System.Type typeofClassHasOperations = typeof(ClassHasOperations);
				foreach (ClassHasOperations eachClassHasOperationsInstance in allClassHasOperationsInstances)
				{
					if (serializationContext.Result.Failed)
						break;

					if (eachClassHasOperationsInstance.GetType() != typeofClassHasOperations)
					{	// Derived relationships will be serialized in full-form.
						DomainClassXmlSerializer derivedRelSerializer = serializationContext.Directory.GetSerializer(eachClassHasOperationsInstance.GetDomainClass().Id);
						Debug.Assert(derivedRelSerializer != null, "Cannot find serializer for " + eachClassHasOperationsInstance.GetDomainClass().Name + "!");
						derivedRelSerializer.Write(serializationContext, eachClassHasOperationsInstance, writer);
					}
					else
					{	// No need to serialize the relationship itself, just serialize the role-player directly.
						ModelElement targetElement = eachClassHasOperationsInstance.Operation;
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						targetSerializer.Write(serializationContext, targetElement, writer);
					}
				}
				writer.WriteEndElement();
			}

			// ClassHasSubClasses
			ReadOnlyCollection<ClassHasSubClasses> allClassHasSubClassesInstances = ClassHasSubClasses.GetLinksToSubClasses(element);
			if (!serializationContext.Result.Failed && allClassHasSubClassesInstances.Count > 0)
			{
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(ClassHasSubClasses.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for ClassHasSubClasses!");

				writer.WriteStartElement("subClasses");
				global::System.Type typeofClassHasSubClasses = typeof(ClassHasSubClasses);
				foreach (ClassHasSubClasses eachClassHasSubClassesInstance in allClassHasSubClassesInstances)
				{
					if (serializationContext.Result.Failed)
						break;

					if (eachClassHasSubClassesInstance.GetType() != typeofClassHasSubClasses)
					{	// Derived relationships will be serialized in full-form.
						DomainClassXmlSerializer derivedRelSerializer = serializationContext.Directory.GetSerializer(eachClassHasSubClassesInstance.GetDomainClass().Id);
						Debug.Assert(derivedRelSerializer != null, "Cannot find serializer for " + eachClassHasSubClassesInstance.GetDomainClass().Name + "!");
						derivedRelSerializer.Write(serializationContext, eachClassHasSubClassesInstance, writer);
					}
					else
					{	// No need to serialize the relationship itself, only need to output a moniker to the role-player.
						ModelElement targetElement = eachClassHasSubClassesInstance.Subclass;
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						targetSerializer.WriteMoniker(serializationContext, targetElement, writer, element, relSerializer);
					}
				}
				writer.WriteEndElement();
			}

			// ClassHasAssociatedClasses
			ReadOnlyCollection<ClassHasAssociatedClasses> allClassHasAssociatedClassesInstances = ClassHasAssociatedClasses.GetLinksToAssociations(element);
			if (!serializationContext.Result.Failed && allClassHasAssociatedClassesInstances.Count > 0)
			{
				writer.WriteStartElement("associations");
				foreach (ClassHasAssociatedClasses eachClassHasAssociatedClassesInstance in allClassHasAssociatedClassesInstances)
				{
					if (serializationContext.Result.Failed)
						break;

					// The relationship has a property, so it is always serialized in full-form.
					DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(eachClassHasAssociatedClassesInstance.GetDomainClass().Id);
					Debug.Assert(relSerializer != null, "Cannot find serializer for " + eachClassHasAssociatedClassesInstance.GetDomainClass().Name + "!");
					relSerializer.Write(serializationContext, eachClassHasAssociatedClassesInstance, writer);
				}
				writer.WriteEndElement();
			}
		}
		#endregion Write Methods

		#region Moniker Support
		/// <summary>
		/// This method calculates a moniker to a given Class instance.
		/// </summary>
		/// <param name="directory">Directory to look up serializer based on model element type.</param>
		/// <param name="element">Class instance to calculate qualified name for.</param>
		/// <returns>A fully qualified string moniker to the Class instance.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Class instance = element as Class;
			Debug.Assert(instance != null, "Expecting an instance of Class!");

			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// A domain class can be monikerized in different ways: standard /qualifier/key mechanism, custom moniker, or element ID. If the domain class is serialized
		/// using standard /qualifier/key mechanism, this method returns the qualifier of the moniker; if the domain class uses other ways for monikerization, this method
		/// returns empty string.
		/// </summary>
		/// <param name="directory">Directory to look up serializer based on model element type.</param>
		/// <param name="element">Class instance to get moniker qualifier from.</param>
		/// <returns>
		/// Value of this element's moniker qualifier property, if it has one, or the value of the container's moniker qualifier property. Or empty string if this
		/// element is not monikerized using standard /qualifier/key mechanism.
		/// </returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			return string.Empty;
		}
		#endregion Moniker Support
	}
}
