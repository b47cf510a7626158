using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
namespace SOLMEREN.Tools.Dsl
{

	#region ModelHasNamespaces
	
	public class ModelHasNamespacesSerializer : DomainRelationshipXmlSerializer
	{
		
		/// <summary>
		/// Instantiates a new ModelHasNamespacesSerializer instance.
		/// </summary>
		public ModelHasNamespacesSerializer()
		{
		}
		
		/// <summary>
		/// The common beginning for all XML tags written.
		/// This may be overridden in order to customize the XML for this relationship.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "modelHasNamespaces"; }
		}
		
		/// <summary>
		/// Gets the XML tag name for serializing monikers of Element link instances to which this serializer is related.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Gets the XML attribute name of a Element link element when serializing the element as a moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Reads an instance of the ModelHasNamespaces element.
		/// This implementation should not be overridden, override ReadElements, or ReadPropertiesFromAttributes instead.
		/// </summary>
		/// <param name="reader">The XmlReader to use to read the element.</param>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to be deserialized.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read properties stored as attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// Only proceed to reading elements if the attributes were OK, as determined by the serializationContext
			if (!serializationContext.Result.Failed)
			{
				// Read and associate elements if present, while consuming end tag
				if (!reader.IsEmptyElement)
				{
					// Skip to the first child command.
					SerializationUtilities.SkipToFirstChild(reader);

					// Deserialize target role player
					ReadTargetRolePlayer(serializationContext, element, reader);

					// Read the elements
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Read element as children
						ReadElements(serializationContext, element, reader);
						
						// Report error if there is unexpected xml element
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip the offending element
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Dangling relationship
					SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelHasNamespaces");
				}
			}
			
			// Consume end element, if that is not already being done
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Reads the element as the target role player.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element link to set the role player.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			
			// Read element as the target role player
			ModelElement targetRolePlayer = null;
			
			// Find serializer for the target element
			DomainClassXmlSerializer classSerializer;
            classSerializer = serializationContext.Directory.GetSerializer(Namespace.DomainClassId);
	        System.Diagnostics.Debug.Assert(classSerializer != null, "Cannot find serializer for Namespace!");
            while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
	            targetRolePlayer = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
                
                if (targetRolePlayer != null)
                {
                	// Set target role player
                	DomainRoleInfo.SetRolePlayer(element as ElementLink, ModelHasNamespaces.NamespaceDomainRoleId, targetRolePlayer);
					
                	// Read instance
	                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)targetRolePlayer.GetDomainClass()).Id);
	                System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + ((DomainObjectInfo)targetRolePlayer.GetDomainClass()).Name + "!");
					
                    serializer.Read(serializationContext, targetRolePlayer, reader);
                	break;
                }
				
				// Report error
				SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				// Skip the offending element
				SerializationUtilities.Skip(reader);
            }

			// Dangling relationship
			if (targetRolePlayer == null)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelHasNamespaces");
			}
		}
		
		/// <summary>
		/// Reads the property members stored as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element into which the deserialized data is being put.</param>
		/// <param name="reader">An XmlReader from which the deserialized data can be read.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
		}
		/// <summary>
		/// Reads the elements (contained properties and child elements) of the given
		/// element into the given domain root.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element into which the deserialized data is being put.</param>
		/// <param name="reader">An XmlReader from which the deserialized data can be read.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
		}
		
		/// <summary>
		/// Instantiate a ModelHasNamespaces instance from XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="reader">The XmlReader from which to deserialize the element.</param>
		/// <param name="partition">The partition in which to instantiate the new instance of the element.</param>
		/// <returns>Returns the first serializer whose tag matches the start element, or null if there is none.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			
			// Use common code between TryCreateInstance and TryCreateDerivedInstance
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Instantiate a ModelHasNamespaces instance from XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="reader">The XmlReader from which to deserialize the element.</param>
		/// <param name="partition">The partition in which to instantiate the new instance of the element.</param>
		/// <returns>Returns the first serializer whose tag matches the start element (not including the ModelHasNamespaces tag), or null if there is none.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			
			// Use common code between TryCreateInstance and TryCreateDerivedInstance
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			// Try create instance of this serializer
			ModelElement retVal = null;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				String localName = reader.LocalName;
				if (!derivedTypesOnly && string.Compare(localName, XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of this element
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Try serializers for derived types
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedDomainClass = null;
					if (derivedClasses.TryGetValue(localName, out derivedDomainClass) && derivedDomainClass != null)
					{
						ModelHasNamespacesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)derivedDomainClass).Id) as ModelHasNamespacesSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + ((DomainObjectInfo)derivedDomainClass).Name + "!");
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
				break;
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Instantiates a new ModelHasNamespaces instance. This is used to create the instance when reading it from XML.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="reader">The XmlReader from which to deserialize the element.</param>
		/// <param name="partition">The partition in which to instantiate the new instance of the element.</param>
		/// <returns>The newly created instance of ModelHasNamespaces.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			return new ModelHasNamespaces(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(ModelHasNamespaces.ModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(ModelHasNamespaces.NamespaceDomainRoleId));
		}
		
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ModelHasNamespaces.DomainClassId);
			System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach(DomainClassInfo descendant in allDescendants)
				{
					System.Type descendantType = descendant.ImplementationClass;
					if (!descendantType.IsAbstract)
					{
		                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)descendant).Id);
		                if (serializer != null)
		                {
		                    // Use its XmlTagName instead of the actual type name
		                    string tagName = serializer.XmlTagName;
		                    if (!string.IsNullOrEmpty(tagName))
		                    {
		                    	System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(tagName));
		                        derivedClasses.Add(tagName, descendant);
		                    }
		                }
					}
				}
			}
		}
		/// <summary>
		/// Deserializes and creates a new Moniker from XML.
		/// Monikers are never actually serialized or deserialized. In actual fact their Ids are the value that gets serialized.
		/// However, this code does properly de-serialize them.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="reader">The XmlReader from which to deserialize the moniker.</param>
		/// <param name="partition">The partition containing the element to which this moniker is an element reference.</param>
		/// <returns>The newly created instance of Moniker.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			
			// Create an instance of this element
			Moniker moniker = null;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				String localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Try serializers for derived types
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedDomainClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedDomainClass) && derivedDomainClass != null)
					{
						ModelHasNamespacesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)derivedDomainClass).Id) as ModelHasNamespacesSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + ((DomainObjectInfo)derivedDomainClass).Name + "!");
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
				break;
			}
			return moniker;
		}
		
		/// <summary>
		/// Deserializes and creates a new Moniker from XML.
		/// Monikers are never actually serialized or deserialized. In actual fact their Ids are the value that gets serialized.
		/// However, this code does properly de-serialize them.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="reader">The XmlReader from which to deserialize the moniker.</param>
		/// <param name="partition">The partition containing the element to which this moniker is an element reference.</param>
		/// <returns>The newly created instance of Moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			throw new System.NotSupportedException();
		}
		
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
			
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ModelHasNamespaces.DomainClassId);
			System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach(DomainClassInfo descendant in allDescendants)
				{
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)descendant).Id);
                    if (serializer != null)
                    {
                        // Use its MonikerTagName instead of the actual type name
                        string tagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(tagName))
                        {
                        	System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
                            derivedClassMonikers.Add(tagName, descendant);
                        }
                    }
				}
			}
		}
		// Keep a cache of DomainClassInfo of descendants of this relationship, keyed by culture-sensitive tag name
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		// Keep a cache of DomainClassInfo of descendants of this relationship for monikers
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		/// <summary>
		/// Reports that a ModelHasNamespaces link cannot be written as a moniker.
		/// It doesn't actually write out anything.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="element">ModelElement instance that should be written out.</param>
		/// <param name="writer">The XmlWriter to use to serialize the element to.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relSerializer">Serializer for the container relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ModelHasNamespaces");
		}
		
		/// <summary>
		/// Writes the given element as a new top-level element.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="element">The element.</param>
		/// <param name="writer">The XmlWriter into which the elements and properties will be written.</param>
		/// <param name="rootElementSettings">Element settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Override point for writing out element members as XML attributes under the given writer.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="element">The element that should be written.</param>
		/// <param name="writer">The XmlWriter to use to writes the element to</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}
		/// <summary>
		/// Override point for writing out element members as sub-elements under the given writer.
		/// </summary>
		/// <param name="serializationContext">The serialization context of this serializer.</param>
		/// <param name="element">The element that should be written.</param>
		/// <param name="writer">The XmlWriter to use to writes the element to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}
		
		/// <summary>
		/// Calculates the qualified name of the specified element.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element to get the qualified name.</param>
		/// <returns>Returns the qualified name of the specified element, or the empty string if the element is not qualified (root).</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Get the qualified name of the role player
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ModelHasNamespaces targetElement = element as ModelHasNamespaces;
			System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelHasNamespaces!");

			ModelElement rolePlayer = targetElement.Model;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(((DomainObjectInfo)rolePlayer.GetDomainClass()).Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + ((DomainObjectInfo)rolePlayer.GetDomainClass()).Name + "!");
				return serializer.CalculateQualifiedName(directory, rolePlayer);
			}
			
			return string.Empty;
		}
		/// <summary>
		/// Gets the prefix for the given element's qualified names in monikers.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element to get the prefix for.</param>
		/// <returns>Returns prefix for the qualified names of monikers for the given element, or the empty string if the element does not use moniker qualifiers (root).</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Get the moniker qualifier of the role player
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ModelHasNamespaces targetElement = element as ModelHasNamespaces;
			System.Diagnostics.Debug.Assert(targetElement != null, "Expecting an instance of ModelHasNamespaces!");

			ModelElement rolePlayer = targetElement.Model;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(((DomainObjectInfo)rolePlayer.GetDomainClass()).Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + ((DomainObjectInfo)rolePlayer.GetDomainClass()).Name + "!");
				return serializer.GetMonikerQualifier(directory, rolePlayer);
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// Tells whether this element serializes its Id attribute.
		/// </summary>
		public override bool SerializesId
		{
			get { return false; }
		}
		
		/// <summary>
		/// Tells whether the fully qualified form is to be used.
		/// Defaults to <code>false</code>.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}
	}
	#endregion
}
