/*
 * Reads and writes a ClassOperation model element as an XML element named "classOperation",
 * mapping its Type, Modifier, Parameters, Name and Description properties to attributes. Read
 * fills the properties from attributes, then walks child elements through the ReadElements hook
 * and reports and skips any child left unconsumed. Write emits the start tag, the attributes, the
 * WriteElements hook and the end tag in that order. TryCreateInstance matches the current
 * element's local name to this tag, or dispatches to a derived serializer through a lazily built
 * table of descendant classes keyed by tag name. Monikers are not supported, and qualified names
 * and moniker qualifiers are taken from the operation's owning Class.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
namespace SOLMEREN.Tools.Dsl
{
	public class ClassOperationSerializer : DomainClassXmlSerializer
	{
		/// <summary>
		/// Maps an XML tag name to the concrete descendant domain class whose serializer emits that
		/// tag. It stays null until TryCreateInstance first meets a tag other than
		/// "classOperation", and is then built once and reused for the life of this serializer
		/// instance.
		/// </summary>
		private Dictionary<String, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag name to a descendant domain class. It is built on first need in
		/// TryCreateMonikerInstance and reused after that.
		/// </summary>
		private Dictionary<String, DomainClassInfo> derivedClassMonikers;


		#region Constructor
		/// <summary>
		/// The public constructor for ClassOperationSerializer.
		/// An object of this type is constructed by the DomainXmlSerializerDirectory when processing a ClassOperation.
		/// </summary>
		public ClassOperationSerializer()
		{
		}
		#endregion

		/// <summary>
		/// Gets the name of the XML element enclosing a ClassOperation (used for elements that are emitted using ClassOperationSerializer).
		/// </summary>
		public override String XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// TryCreateInstance compares this name against reader.LocalName, and Write emits
				// it as the start tag.
				return "classOperation";
			}
		}

		/// <summary>
		/// Gets the name of the XML element enclosing the moniker of a ClassOperation (used for elements that are emitted using ClassOperationSerializer).
		/// </summary>
		public override String MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An XML element always has a non-empty local name, so an empty moniker tag never
				// matches directly. ConstructDerivedClassMonikersLookupTable also skips
				// serializers whose moniker tag is empty.
				return String.Empty;
			}
		}

		/// <summary>
		/// Gets the name of the XML attribute on an element containing a ClassOperation, to emit the calculated moniker into (used for elements that are emitted using ClassOperationSerializer).
		/// </summary>
		public override String MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// No attribute name is given, so no calculated moniker is written for a
				// ClassOperation. WriteMoniker reports an error instead.
				return String.Empty;
			}
		}

		/// <summary>
		/// Reads serialized element and its properties
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes must be read while the reader is still on the start element. After
			// SkipToFirstChild moves the reader, GetAttribute would see a child's attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (serializationContext.Result.Failed == false)
			{

				// A self-closing element has no children, and skipping to a first child would
				// carry the reader past it.
				if (reader.IsEmptyElement == false)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// The loop runs only while the reader sits on a child element. Text, the
					// closing tag, EOF or a recorded failure ends it.
					while (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
					{
						// In this class ReadElements consumes nothing, so every child element
						// reaches the unexpected-element branch below.
						this.ReadElements(serializationContext, element, reader);
						if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
						{
							// Reporting and then skipping always advances the reader, so the loop
							// cannot spin on the same unrecognized node.
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs even after a failure and moves the reader past the whole classOperation
			// element, so the caller continues at the next node.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads Custom Properties
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ClassOperation instanceOfClassOperation = element as ClassOperation;
			Debug.Assert((instanceOfClassOperation != null), "Expecting an instance of ClassOperation");

			String attrValue;
			String convertedValue;
			ModifierType convertedModifier;
			// Each attribute block first checks for an earlier failure. An absent attribute
			// (GetAttribute returns null) leaves the property at its current value.
			if (serializationContext.Result.Failed == false)
			{
				attrValue = reader.GetAttribute("type");
				if (attrValue != null)
				{
					// The text is XML-unescaped before conversion. If conversion fails, a message
					// is logged and the property is left unchanged instead of aborting the read.
					if (SerializationUtilities.TryGetValue<String>(SerializationUtilities.UnescapeXmlString(attrValue), out convertedValue))
					{
						instanceOfClassOperation.Type = convertedValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(String), attrValue);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				attrValue = reader.GetAttribute("modifier");
				if (attrValue != null)
				{
					// The modifier is parsed as a ModifierType enum value. An unrecognized name is
					// reported with the raw attribute text and the property keeps its prior value.
					if (SerializationUtilities.TryGetValue<ModifierType>(SerializationUtilities.UnescapeXmlString(attrValue), out convertedModifier))
					{
						instanceOfClassOperation.Modifier = convertedModifier;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "modifier", typeof(ModifierType), attrValue);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				attrValue = reader.GetAttribute("parameters");
				if (attrValue != null)
				{
					if (SerializationUtilities.TryGetValue<String>(SerializationUtilities.UnescapeXmlString(attrValue), out convertedValue))
					{
						instanceOfClassOperation.Parameters = convertedValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "parameters", typeof(String), attrValue);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				attrValue = reader.GetAttribute("name");
				if (attrValue != null)
				{
					if (SerializationUtilities.TryGetValue<String>(SerializationUtilities.UnescapeXmlString(attrValue), out convertedValue))
					{
						instanceOfClassOperation.Name = convertedValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(String), attrValue);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				attrValue = reader.GetAttribute("description");
				if (attrValue != null)
				{
					if (SerializationUtilities.TryGetValue<String>(SerializationUtilities.UnescapeXmlString(attrValue), out convertedValue))
					{
						instanceOfClassOperation.Description = convertedValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(String), attrValue);
					}
				}
			}
		}


		/// <summary>
		/// Reads children elements
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Checks if given serializer can read the xml element and element's children 
		/// if so, then create instance
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement instance = null;
			// Nothing is created unless no failure is recorded and the reader is on an element.
			// Otherwise the method returns null.
			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				String localeName = reader.LocalName;
				// The comparison is case-sensitive under the current culture: "classOperation"
				// matches, but "ClassOperation" does not.
				if (String.Compare(localeName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built only when the tag does not match this class, so files
					// holding only plain classOperation elements never build it.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);


					DomainClassInfo derivedMetaClassOfName = null;
					// A tag that belongs to no concrete descendant leaves the instance null.
					if (derivedClasses.TryGetValue(localeName, out derivedMetaClassOfName) && derivedMetaClassOfName != null)
					{
						// The cast lets this class call the protected CreateInstance on another
						// serializer instance. If the registered serializer is not a
						// ClassOperationSerializer, the cast yields null.
						ClassOperationSerializer serializer = serializationContext.Directory.GetSerializer(derivedMetaClassOfName.Id) as ClassOperationSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedMetaClassOfName.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}


		#region ..CreateInstance methods..
		/// <summary>
		/// Constructs an uninitialized instance of ClassOperation.
		/// An object of this type is constructed by the DomainXmlSerializerDirectory when processing a ClassOperation.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The element is created in the given partition with no property assignments, so every
			// property keeps its default until attributes are applied.
			return new ClassOperation(partition, new PropertyAssignment[]{});
		}

		/// <summary>
		/// Walks every descendant of ClassOperation's domain class, grandchildren included, and
		/// records each non-abstract one whose serializer has a non-empty XmlTagName. For example,
		/// a concrete subclass whose serializer returns "specialOperation" is stored under
		/// "specialOperation".
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(ClassOperation.DomainClassId);
			Debug.Assert(baseClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derivedClassesInfos = baseClass.AllDescendants;
			if (derivedClassesInfos != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesInfos)
				{
					Type implClass = derivedClass.ImplementationClass;

					// Abstract classes cannot be instantiated, so they get no entry in the table.
					if (implClass.IsAbstract == false)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							String tagName = serializer.XmlTagName;
							if (String.IsNullOrEmpty(tagName) == false)
							{
								// A duplicate tag name makes Dictionary.Add throw
								// ArgumentException. The assertion flags it sooner in debug
								// builds.
								Debug.Assert(derivedClasses.ContainsKey(tagName) == false);
								derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Checks if given serializer can read the xml element and element's children 
		/// if so, then create moniker instance
		/// This uses default moniker serialization, since the moniker is serialized and deserialized using WriteMoniker and CreateMonikerInstance
		/// </summary>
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

			Moniker instance = null;
			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				String localeName = reader.LocalName;
				// MonikerTagName is empty here, so this branch is never taken for ClassOperation
				// itself. Only descendants with a non-empty moniker tag can match, through the
				// table.
				if (String.Compare(localeName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This table is built lazily and separately from derivedClasses, because it is
					// keyed by moniker tags instead of element tags.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo derivedMetaClassOfName = null;
					if (derivedClassMonikers.TryGetValue(localeName, out derivedMetaClassOfName) && derivedMetaClassOfName != null)
					{
						ClassOperationSerializer serializer = serializationContext.Directory.GetSerializer(derivedMetaClassOfName.Id) as ClassOperationSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedMetaClassOfName.Name + "!");
						instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}

		#region ..CreateMonikerInstance methods..
		/// <summary>
		/// Constructs an uninitialized moniker 
		/// An object of this type is constructed by the Load method of our default TryCreateMonikerInstance implementation when processing a moniker for a ClassOperation.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Creating a moniker for this class throws NotSupportedException.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are not filtered out here. Inclusion
		/// depends only on a non-empty MonikerTagName.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(ClassOperation.DomainClassId);
			Debug.Assert(baseClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derivedClassesInfos = baseClass.AllDescendants;
			if (derivedClassesInfos != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassesInfos)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						String tagName = serializer.MonikerTagName;
						if (String.IsNullOrEmpty(tagName) == false)
						{
							Debug.Assert(derivedClassMonikers.ContainsKey(tagName) == false);
							derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Writes element moniker 
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// This only records a serialization message and writes nothing, so no reference to a
			// ClassOperation is emitted.
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ClassOperation");
		}


        /// <summary>
        /// Writes serialized element and its properties
        /// </summary>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// The target namespace is used only when the settings supply a non-empty one.
			// Otherwise the element is written without a namespace argument.
			if (rootElementSettings != null && String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace) == false)
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Attributes must precede any child content, because XmlWriter cannot add attributes
			// once element content has been written.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (serializationContext.Result.Failed == false)
			{
				// Children are skipped after a failure, but WriteEndElement below still runs, so
				// the start tag is always closed.
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes custom properties as attributes
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ClassOperation instanceOfClassOperation = element as ClassOperation;
			Debug.Assert((instanceOfClassOperation != null), "Expecting an instance of ClassOperation");

			String valueToWrite;
			if (serializationContext.Result.Failed == false)
			{
				valueToWrite = instanceOfClassOperation.Type;
				if (serializationContext.Result.Failed == false)
				{
					// Null or empty strings are omitted, so reading the file back leaves those
					// properties at the defaults CreateInstance gave them.
					if (String.IsNullOrEmpty(valueToWrite) == false) writer.WriteAttributeString("type", valueToWrite);
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				var enumValue = instanceOfClassOperation.Modifier;
				// Unlike the string properties, the modifier attribute is always written. It is
				// skipped only if GetString records a failure while converting the enum value.
				String valueToWrite2 = SerializationUtilities.GetString<ModifierType>(serializationContext, enumValue);
				if (serializationContext.Result.Failed == false)
				{
					writer.WriteAttributeString("modifier", valueToWrite2);
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				valueToWrite = instanceOfClassOperation.Parameters;
				if (serializationContext.Result.Failed == false)
				{
					if (String.IsNullOrEmpty(valueToWrite) == false) writer.WriteAttributeString("parameters", valueToWrite);
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				valueToWrite = instanceOfClassOperation.Name;
				if (serializationContext.Result.Failed == false)
				{
					if (String.IsNullOrEmpty(valueToWrite) == false) writer.WriteAttributeString("name", valueToWrite);
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				valueToWrite = instanceOfClassOperation.Description;
				if (serializationContext.Result.Failed == false)
				{
					if (String.IsNullOrEmpty(valueToWrite) == false) writer.WriteAttributeString("description", valueToWrite);
				}
			}
		}

		/// <summary>
		/// Writes children elements
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}


	    /// <summary>
        /// Calculates qualified name of given model element
        /// </summary>
        public override String CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            ClassOperation instance = element as ClassOperation;
            Debug.Assert(instance != null, "Expecting an instance of ClassOperation!");
            // The qualified name comes from the owning Class. A ClassOperation with no Class gets
            // an empty string.
            ModelElement target = instance.Class;
            if (target != null)
            {
                // The serializer is looked up by the target's runtime domain class, so a subclass
                // of the owning class uses its own serializer's naming.
                DomainClassXmlSerializer targetMonikerIdSerializer = directory.GetSerializer(target.GetDomainClass().Id);
                Debug.Assert(targetMonikerIdSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
                return targetMonikerIdSerializer.CalculateQualifiedName(directory, target);
            }
            else return String.Empty;
        }
        /// <summary>
        /// Calculates the moniker qualifier for a ClassOperation
        /// <param name="directory">Xml serializer directory</param>
        /// <param name="element">ClassOperation instance</param>
        /// <returns>qualifier value</returns>
        /// </summary>
        public override String GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            ClassOperation instance = element as ClassOperation;
            Debug.Assert(instance != null, "Expecting an instance of ClassOperation!");
            // The moniker qualifier is also delegated to the owning Class, using the same lookup
            // as CalculateQualifiedName, and is empty when there is no Class.
            ModelElement target = instance.Class;
            if (target != null)
            {
                DomainClassXmlSerializer targetMonikerIdSerializer = directory.GetSerializer(target.GetDomainClass().Id);
                Debug.Assert(targetMonikerIdSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
                return targetMonikerIdSerializer.GetMonikerQualifier(directory, target);
            }
            else return String.Empty;
        }
	}
}
