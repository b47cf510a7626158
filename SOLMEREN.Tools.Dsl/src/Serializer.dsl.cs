/*
 * Reads and writes Attribute model elements as an XML element tagged "attribute", whose type,
 * modifier, name and description are stored as XML attributes and which has no child content of
 * its own. TryCreateInstance matches the reader's current tag and creates either a plain Attribute
 * or, through a lazily built tag-to-class table, a subclass instance via that subclass's own
 * AttributeSerializer. Read then fills the new element's properties from the start tag and skips
 * any children, and Write emits the start tag, properties, child hook and end tag in that order.
 * Attributes cannot be referenced by moniker, and their qualified names come from the owning
 * Class's serializer.
 */
namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Runtime.InteropServices;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// AttributeSerializer.
	/// </summary>
	public class AttributeSerializer : DomainClassXmlSerializer
	{
		#region Constructor, State

		/// <summary>
		/// Maps the XML tag of each non-abstract descendant of Attribute to its DomainClassInfo,
		/// using current-culture comparison; stays null until TryCreateInstance first meets a tag
		/// other than "attribute", and is then built once per serializer instance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same kind of table keyed by moniker tag names; unlike derivedClasses it also admits
		/// abstract classes, as long as their serializer yields a non-empty MonikerTagName.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		public AttributeSerializer()
			: base()
		{
			//
			// Please do not remove this constructor as it is used by the domain serializer.
			//
		}

		#endregion

		#region XmlTagNames

		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Used both as the start tag in Write and as the match key in TryCreateInstance,
				// so changing it changes the file format and stops existing files from reading.
				return "attribute";
			}
		}
		
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An XML element's local name is never empty, so with this empty tag
				// TryCreateMonikerInstance can never take its direct branch for this class, and
				// the derived-moniker table never registers Attribute itself.
				return string.Empty;
			}
		}
		
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		
		#endregion
		
		#region Read

		/// <summary>
		/// Expects the reader on this element's start tag; the trailing Skip is relied on to leave
		/// the reader past the element so the caller can continue with its siblings.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			#region ReadPropertiesFromAttributes
			// Properties must be read first because GetAttribute works only while the reader is
			// still on the start tag; after SkipToFirstChild the attributes are no longer
			// reachable.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			#endregion

			#region ReadContent
			if (!serializationContext.Result.Failed)
			{
				// A self-closing <attribute/> has no children, so moving to a first child is
				// skipped entirely.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
	
					// With ReadElements empty in this class, every child element is reported as
					// unexpected and skipped; the loop ends at the first non-element node
					// (normally the end tag), at end of file, or once the context records a
					// failure.
					while (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
					{
						// read elements
						ReadElements(serializationContext, element, reader);
	
						// unexpected
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping after the report is what advances the reader; without it
							// the loop would revisit the same element forever.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			#endregion
			
			SerializationUtilities.Skip(reader);
		}

#region ReadPropertiesFromAttributes
		/// <summary>
		/// Each property is handled independently: an absent attribute leaves the property at its
		/// current value, and a value that cannot be converted logs an ignored-value message and
		/// also keeps the current value. Each Failed check stops further reads once an earlier step
		/// failed.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Attribute instanceOfAttribute = element as Attribute;
			Debug.Assert(instanceOfAttribute != null, "Expecting an instance of Attribute");
			
			if (!serializationContext.Result.Failed)
			{
				// Write leaves out "type" when it equals "void" unless optional defaults are
				// written, so a missing attribute here simply keeps whatever Type the new element
				// already has.
				string typeAsString = reader.GetAttribute("type");
				if (typeAsString != null)
				{
					string typeValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(typeAsString), out typeValue))
					{
						instanceOfAttribute.Type = typeValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(string), typeAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string modifierAsString = reader.GetAttribute("modifier");
				if (modifierAsString != null)
				{
					ModifierType modifierValue;
					// The text must convert to a ModifierType member; anything else, such as a
					// misspelled modifier, is reported and the existing Modifier is kept.
					if (SerializationUtilities.TryGetValue<ModifierType>(SerializationUtilities.UnescapeXmlString(modifierAsString), out modifierValue))
					{
						instanceOfAttribute.Modifier = modifierValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "modifier", typeof(ModifierType), modifierAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string nameAsString = reader.GetAttribute("name");
				if (nameAsString != null)
				{
					string nameValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(nameAsString), out nameValue))
					{
						instanceOfAttribute.Name = nameValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), nameAsString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string descriptionAsString = reader.GetAttribute("description");
				if (descriptionAsString != null)
				{
					string descriptionValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(descriptionAsString), out descriptionValue))
					{
						instanceOfAttribute.Description = descriptionValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), descriptionAsString);
					}
				}
			}
		}
#endregion
#region ReadElements
		/// <summary>
		/// Override point for subclasses that have child elements; empty here, which is why Read
		/// treats every child as unexpected.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
#endregion
		
		#endregion
		
		#region TryCreateInstance

		/// <summary>
		/// Returns null when the context has already failed, when the reader is not on an element,
		/// or when the tag matches neither "attribute" nor a known derived tag, so the caller can
		/// try other serializers.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement createdElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementLocalName = reader.LocalName;
				// An exact, culture-sensitive match on "attribute" creates a plain Attribute; any
				// other tag goes to the derived-class lookup.
				if (string.Compare(elementLocalName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue(elementLocalName, out derivedClass)
						&& derivedClass != null)
					{
						// Creation is delegated to the derived class's own serializer so that the
						// concrete subtype is instantiated; the cast assumes that serializer
						// derives from AttributeSerializer.
						AttributeSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as AttributeSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						createdElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}				
			
			return createdElement;
		}
		
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Only constructs the element in the given partition; its properties are filled in
			// afterwards by Read.
			return new Attribute(partition);
		}
		
		/// <summary>
		/// Walks every descendant of Attribute and skips abstract implementation classes, which
		/// cannot be instantiated, as well as classes without a serializer or with an empty tag. A
		/// duplicate tag is only asserted in debug builds; otherwise Dictionary.Add throws
		/// ArgumentException.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(Attribute.DomainClassId);
			Debug.Assert(baseClass != null, "Cannot find DomainClassInfo for ModelRoot!");
		
		
			ReadOnlyCollection<DomainClassInfo> allDerivedElements = baseClass.AllDescendants;
			if (allDerivedElements != null)
			{
				foreach (DomainClassInfo derivedElementInfo in allDerivedElements)
				{
					Type implementationType = derivedElementInfo.ImplementationClass;
					if (!implementationType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedElementInfo.Id);
						if (serializer != null)
						{
							string xmlTagNameWithoutNS = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagNameWithoutNS))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagNameWithoutNS));
								derivedClasses.Add(xmlTagNameWithoutNS, derivedElementInfo);
							}
						}
					}
				}
			}
		}
		
		#endregion
		
		#region TryCreateMonikerInstance
		
		/// <summary>
		/// Because MonikerTagName is empty, only a tag registered by a derived class's serializer
		/// can produce a moniker here; any other element yields null.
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
			
			Moniker createdMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementLocalName = reader.LocalName;
				if (string.Compare(elementLocalName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(elementLocalName, out derivedClass)
						&& derivedClass != null)
					{
						AttributeSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as AttributeSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						createdMoniker = serializer.CreateMonikerInstance(
							serializationContext, 
							reader, 
							sourceRolePlayer, 
							relDomainClassId, 
							partition);
					}
				}
			}		
			return createdMoniker;
		}
		
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Attributes have no moniker form, so a direct call fails outright.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Built lazily on the first moniker lookup and cached in derivedClassMonikers for later
		/// calls on this serializer instance.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(Attribute.DomainClassId);
			Debug.Assert(baseClass != null, "Cannot find DomainClassInfo for ModelRoot!");
		
		
			ReadOnlyCollection<DomainClassInfo> allDerivedElements = baseClass.AllDescendants;
			if (allDerivedElements != null)
			{
				foreach (DomainClassInfo derivedElementInfo in allDerivedElements)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedElementInfo.Id);
					if (serializer != null)
					{
						string xmlTagNameWithoutNS = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagNameWithoutNS))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTagNameWithoutNS));
							derivedClassMonikers.Add(xmlTagNameWithoutNS, derivedElementInfo);
						}
					}
				}
			}
		}
		
		#endregion
		
		#region WriteMoniker

		public override void WriteMoniker(SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written to the XML; the failure is reported through the context instead,
			// since Attributes cannot be monikerized.
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Attribute");
		}
		#endregion

		#region Write

		/// <summary>
		/// The element goes into the schema's target namespace when root settings provide one.
		/// dslVersion is written only when settings carry a version, and ToString(4) always gives
		/// four components, for example 1.0.0.0.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); 

			#region WritePropertiesAsAttributes

			// Attributes must be written before any child content, because XmlWriter cannot add
			// attributes to an element once content has been written.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			#endregion

			#region Write (Start) Content

			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			
			#endregion
			#region Write EndElement

			// close the root element
			writer.WriteEndElement();

			#endregion
		}
		

#region WritePropertiesAsAttributes
		/// <summary>
		/// type is omitted when it is null, or when it equals "void" (ordinal) unless optional
		/// defaults are requested. For example, Type "int" gives type="int", while "void" gives
		/// nothing. modifier is always written, and name and description are skipped when null or
		/// empty.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Attribute instanceOfAttribute = element as Attribute;
			Debug.Assert(instanceOfAttribute != null, "Expecting an instance of Attribute");
			
			if (!serializationContext.Result.Failed)
			{
				string type = instanceOfAttribute.Type;
				if (!serializationContext.Result.Failed)
				{
					if (type != null && 
						(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(type, @"void") != 0))
					{
						writer.WriteAttributeString("type", type);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// The conversion can record a failure in the context, and the Failed check right
				// after it keeps a failed conversion from being written as an attribute.
				string modifierAsString =
					SerializationUtilities.GetString<ModifierType>(
						serializationContext,
						instanceOfAttribute.Modifier);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("modifier", modifierAsString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string name = instanceOfAttribute.Name;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(name)) writer.WriteAttributeString("name", name);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string description = instanceOfAttribute.Description;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(description)) writer.WriteAttributeString("description", description);
				}
			}
		}
#endregion
#region WriteElements
		/// <summary>
		/// Override point for subclasses that write child elements; empty here, so the element
		/// holds only attributes.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
#endregion
		#endregion

		#region Qualifier
		/// <summary>
		/// An Attribute has no qualifier of its own: it takes the qualified name of its containing
		/// Class through that class's serializer, and an Attribute with no Class yields an empty
		/// string.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Attribute instanceOfAttribute = element as Attribute;
			Debug.Assert(instanceOfAttribute != null, "Expecting an instance of Attribute!");
			
            ModelElement containingElement = instanceOfAttribute.Class;
            
			if (containingElement != null)
			{
                // Return the parent element's qualifier.
				DomainClassXmlSerializer serializer = directory.GetSerializer(containingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + containingElement.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, containingElement);
			}
			else
			{
				// Return the element's own qualifier.
				return string.Empty;
			}
		}
		/// <summary>
		/// Follows the same delegation as CalculateQualifiedName, returning the owning Class's
		/// moniker qualifier, or an empty string when there is no Class.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Attribute instanceOfAttribute = element as Attribute;
			Debug.Assert(instanceOfAttribute != null, "Expecting an instance of Attribute!");
			
            ModelElement containingElement = instanceOfAttribute.Class;
            
			if (containingElement != null)
			{
                // Return the parent element's qualifier.
				DomainClassXmlSerializer serializer = directory.GetSerializer(containingElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + containingElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, containingElement);
			}
			else
			{
				// Return the element's own qualifier.
				return string.Empty;
			}
		}
		#endregion
	}

}
