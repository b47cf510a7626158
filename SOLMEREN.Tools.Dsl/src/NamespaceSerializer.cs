using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	#region Namespace Serializer
	/// <summary>
	/// Namespace serializer.
	/// </summary>
	public class NamespaceSerializer : DomainClassXmlSerializer
	{
		#region Member variables

		/// <summary>
		/// Collection of domain class infos associated with derived elements.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Collection of domain class infos associated with references to derived elements.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="NamespaceSerializer"/> class.
		/// </summary>
		public NamespaceSerializer()
			: base()
		{
		}

		#endregion

		#region Public interface

		/// <summary>
		/// Gets a value indicating the name which uniquely identifies the element in its XML representation.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "namespace"; }
		}

		/// <summary>
		/// Gets a value indicating the name which uniquely identifies a reference to the element in its XML representation.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "namespaceMoniker"; }
		}

		/// <summary>
		/// Gets a value indicating the name of the reference attribute (if you don't use this you will need to overload all the moniker related methods).
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Reads an instance of the specified element from its XmlReader representation.
		/// This creates an instance of the ModelElement as well as all contained ModelElements (child elements).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">A ModelElement where these values are stored.</param>
		/// <param name="reader">XmlReader used for deserialization.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Read the element's attributes and store the values in the correct properties
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// If nothing went wrong
			if (!serializationContext.Result.Failed)
			{
				// If the element is not empty 
				//	(i.e. has children, if it is empty it will be of the form <element attribute0="value" ... />
				//	if it is not just it's start/end tag <element attribute0="value"...> </element>)
				if (!reader.IsEmptyElement)
				{
					// Forward the reader to the first child of it in the heirarchy
					SerializationUtilities.SkipToFirstChild(reader);
					// Loop through the entire sub-tree using the reader
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Read the current element
						ReadElements(serializationContext, element, reader);
						// If the xml does not match the expectation, report the error and skip the sub-tree!!
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Skip the end tag of the element
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the attributes of an element storing the values in the associated properties of the ModelElement
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Validate the element is of the correct model element type
			Namespace namespaceInstance = element as Namespace; // Domain element type
			Debug.Assert(namespaceInstance != null, "Expecting an instance of Namespace");

			string propertyValue;

			// Read the value of attribute name into the Name property, and continue if all goes well
			string scratch = serializationContext.Result.Failed ? null : reader.GetAttribute("name");
			if (scratch != null)
				if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(scratch), out propertyValue))
				{
					namespaceInstance.Name = propertyValue;
				}
				else
				{
					// If the value cannot be deserialized then ignore it
					SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), scratch);
				}
		}

		/// <summary>
		/// Reads an instance of the specified element from its XmlReader representation to store the required values in all the relevant key properties.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">A ModelElement where these values are stored.</param>
		/// <param name="reader">XmlReader used for deserialization.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Validate element is the correct model element type
			Namespace namespaceInstance = element as Namespace; // Domain element type
			Debug.Assert(namespaceInstance != null, "Expecting an instance of Namespace!");
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, namespaceInstance, reader);
		}

		/// <summary>
		/// Reads an instance of the specified element from its XmlReader representation to store the required values in all the relevant key properties.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">A Namespace where these values are stored.</param>
		/// <param name="reader">XmlReader used for deserialization.</param>
		private static void ReadChildElements(SerializationContext serializationContext, Namespace element, XmlReader reader)
		{
			// Switch to determine which sub-element we are meant to deserialize based on the tag name we read
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "classes":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							// Forward the reader to the first child of it in the heirarchy
							SerializationUtilities.SkipToFirstChild(reader);
							// Read the current element
							ReadNamespaceHasClassesInstances(serializationContext, element, reader);
							// Skip to the next element
							SerializationUtilities.Skip(reader);
						}
						break;
					case "interfaces":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							// Forward the reader to the first child of it in the heirarchy
							SerializationUtilities.SkipToFirstChild(reader);
							// Read the current element
							ReadNamespaceHasInterfacesInstances(serializationContext, element, reader);
							// Skip to the next element
							SerializationUtilities.Skip(reader);
						}
						break;
					default:
						return;	// Listed in the switch since early exit is OK
				}// switch
			}// while
		}

		/// <summary>
		/// Reads an instance of the specified element from its XmlReader representation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">A Namespace where this value is stored.</param>
		/// <param name="reader">XmlReader used for deserialization.</param>
		private static void ReadNamespaceHasClassesInstances(SerializationContext serializationContext, Namespace element, XmlReader reader)
		{
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // First determine whether the "reference" in the xml represents a derived type which cannot
				//	be referenced in the serialization of the current element.
                DomainClassXmlSerializer domainClassSerializerClasses = serializationContext.Directory.GetSerializer(ClassBase.DomainClassId);
                Debug.Assert(domainClassSerializerClasses != null, "Cannot find serializer for Class!");

                Class instanceClasses = domainClassSerializerClasses.TryCreateInstance(serializationContext, reader, element.Partition) as Class;
                if (instanceClasses != null)
                {
                    element.Classes.Add(instanceClasses);
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instanceClasses.GetDomainClass().Id);
                    Debug.Assert(serializer != null, "Cannot find serializer for " + instanceClasses.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, instanceClasses, reader);
                }
                else
                {
					// Determine which relationship is represented in the XML (Since it is a subelement of the Namespace where the sub element represents another domain class)
                    Type relToCheck = typeof(NamespaceHasClasses);
                    DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(NamespaceHasClasses.DomainClassId) as DomainRelationshipXmlSerializer;
                    Debug.Assert(relSerializer != null, "Cannot find serializer for NamespaceHasClasses!");

					// Try and create an instance of the relationship
                    NamespaceHasClasses refInstanceClasses = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as NamespaceHasClasses;
                    if (refInstanceClasses != null)
                    {
						// If the relevant relationship type was taken from the XML then it is not a short-form and we need to report the fact
                        if (refInstanceClasses.GetType() == relToCheck)
                        {
                            SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(NamespaceHasClasses));
                        }
                        DomainRoleInfo.SetRolePlayer(refInstanceClasses, NamespaceHasClasses.NamespaceDomainRoleId, element);

						// Get the serializer to deserialize the relationship and move on
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(refInstanceClasses.GetDomainClass().Id);
                        Debug.Assert(serializer != null, "Cannot find serializer for " + refInstanceClasses.GetDomainClass().Name + "!");
                        serializer.Read(serializationContext, refInstanceClasses, reader);
                    }
                    else
                    {
						// Just skip to the next element
                        SerializationUtilities.Skip(reader);
                    }
                }
            }
		}

		/// <summary>
		/// Reads an instance of the specified element from its XmlReader representation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">A Namespace where this value is stored.</param>
		/// <param name="reader">XmlReader used for deserialization.</param>
		private static void ReadNamespaceHasInterfacesInstances(SerializationContext serializationContext, Namespace element, XmlReader reader)
		{
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // First determine whether the "reference" in the xml represents a derived type which cannot
				//	be referenced in the serialization of the current element.
                DomainClassXmlSerializer domainClassSerializerInterfaces = serializationContext.Directory.GetSerializer(InterfaceBase.DomainClassId);
                Debug.Assert(domainClassSerializerInterfaces != null, "Cannot find serializer for Interface!");

                Interface instanceInterfaces = domainClassSerializerInterfaces.TryCreateInstance(serializationContext, reader, element.Partition) as Interface;
                if (instanceInterfaces != null)
                {
                    element.Interfaces.Add(instanceInterfaces);
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instanceInterfaces.GetDomainClass().Id);
                    Debug.Assert(serializer != null, "Cannot find serializer for " + instanceInterfaces.GetDomainClass().Name + "!");
                    serializer.Read(serializationContext, instanceInterfaces, reader);
                }
                else
                {
					// Determine which relationship is represented in the XML (Since it is a subelement of the Namespace where the sub element represents another domain class)
                    Type relToCheck = typeof(NamespaceHasInterfaces);
                    DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(NamespaceHasInterfaces.DomainClassId) as DomainRelationshipXmlSerializer;
                    Debug.Assert(relSerializer != null, "Cannot find serializer for NamespaceHasInterfaces!");

					// Try and create an instance of the relationship
                    NamespaceHasInterfaces refInstanceInterfaces = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as NamespaceHasInterfaces;
                    if (refInstanceInterfaces != null)
                    {
						// If the relevant relationship type was taken from the XML then it is not a short-form and we need to report the fact
                        if (refInstanceInterfaces.GetType() == relToCheck)
                        {
                            SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(NamespaceHasInterfaces));
                        }
                        DomainRoleInfo.SetRolePlayer(refInstanceInterfaces, NamespaceHasInterfaces.NamespaceDomainRoleId, element);

						// Get the serializer to deserialize the relationship and move on
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(refInstanceInterfaces.GetDomainClass().Id);
                        Debug.Assert(serializer != null, "Cannot find serializer for " + refInstanceInterfaces.GetDomainClass().Name + "!");
                        serializer.Read(serializationContext, refInstanceInterfaces, reader);
                    }
                    else
                    {
						// Just skip to the next element
                        SerializationUtilities.Skip(reader);
                    }
                }
            }
		}

		/// <summary>
		/// Produces an instance of a Namespace and associates it with the defined partition in the store.
		/// This method will recognise abstract domain element types and select a concrete type while creating 
		/// an instance of the element to be used in the store.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader used for deserialization.</param>
		/// <param name="partition">Partition where these elements should be held in the store when deserialized.</param>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement newElement = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo derivedDomainClassInfo = null;
					if (derivedClasses.TryGetValue(elementName, out derivedDomainClassInfo))
					{
						if (derivedDomainClassInfo != null)
						{
							NamespaceSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id) as NamespaceSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClassInfo.Name + "!");
							newElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Creates the instance of the correct domain class and returns it to the caller.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader used for deserialization.</param>
		/// <param name="partition">Partition where these elements should be held in the store when deserialized.</param>
		/// <returns>A ModelElement instance based on the Xml read from the reader.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			Guid id;
			try
			{
				if (idString == null)
				{
					id = Guid.NewGuid();
					SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idString);
				}
				return new Namespace(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
		}

		/// <summary>
		/// Constructs a table of domain classes that are actually derived from the element being serialized associated with the xml tag name representing the derived element.
		/// </summary>
		/// <param name="serializationContext">serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data Directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(Namespace.DomainClassId);
			Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = baseClassInfo.AllDescendants;
			if (allDerivedClasses != null)
				foreach (DomainClassInfo info in allDerivedClasses)
				{
					Type type = info.ImplementationClass;
					if (!type.IsAbstract)
					{
						// Only work on concrete classes because their serializer is used below.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, info);
							}
						}
					}
				}
		}
		#endregion

		#region Moniker overridables

		/// <summary>
		/// When overriden in a derived class reads an instance of the specified moniker element from its XmlReader representation.
		/// This method will recognise abstract moniker element types and select a concrete type while creating 
		/// a moniker element to be used in the Reference.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader from which to deserialize the reference.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Relationship domain class id.</param>
		/// <param name="partition">partition to create the instance in.</param>
		/// <returns>A ModelElement instance based on the Xml read from the reader.</returns>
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

			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo derivedDomainClassInfo = null;
					if (derivedClassMonikers.TryGetValue(elementName, out derivedDomainClassInfo))
					{
						if (derivedDomainClassInfo != null)
						{
							NamespaceSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id) as NamespaceSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClassInfo.Name + "!");
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// When overriden in a derived class reads an instance of the specified moniker element from its XmlReader representation.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader from which to deserialize the reference.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Relationship domain class id.</param>
		/// <param name="partition">partition to create the instance in.</param>
		/// <returns>A Moniker instance based on the Xml read from the reader.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Read the value of the moniker Attribute into a local variable and continue if all goes well
			string componentID = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (componentID == null)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// Convert the ID to a Guid and ensure its format is the correct one
					Guid componentGuid = new Guid(componentID);
					componentID = componentGuid.ToString("D", CultureInfo.CurrentCulture);

					// Return a new instance of a moniker based on the Id of the Namespace instance and the domain class and assign its location to where we were reading from,
					//	also use the xml line info to set the location.
					Moniker newInstance = new Moniker(new MonikerKey(componentID, relDomainClassId, Namespace.DomainClassId, partition.Store), partition.Store);
					newInstance.Location = serializationContext.Location;

					// Set location information if we have it
					IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
					if (xmlLineInfo != null)
					{
						newInstance.Line = xmlLineInfo.LineNumber;
						newInstance.Column = xmlLineInfo.LinePosition;
					}

					return newInstance;
				}
				catch (FormatException)
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), componentID);
					return null;
				}
				catch (OverflowException)
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), componentID);
					return null;
				}
			}
		}

		/// <summary>
		/// Constructs a table of domain classes that are actually derived from the element being serialized associated with the xml tag name representing a moniker to the derived element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data Directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(Namespace.DomainClassId);
			Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = baseClassInfo.AllDescendants;
			if (allDerivedClasses != null)
				foreach (DomainClassInfo info in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, info);
						}
					}
				}
		}
		#endregion

		#region Writing methods

		/// <summary>
		/// Write an xml element that references an element declared elsewhere in the xml file or external to the file.
		/// This is generally used to record associations with other model elements on the same or other models.
		/// <remarks>This class has no direct knowledge of the class of element that it is serializing which
		/// means that customized handling for concrete model element types is not possible.</remarks>
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be serialized as a moniker.</param>
		/// <param name="writer">XmlWriter used for serialization.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relSerializer">Relationship.</param>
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

			// Get the Qualified Name of the element (this will be the Id for serialization purposes)
			string monikerId = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerId));

			// Write the moniker
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, monikerId);
			writer.WriteEndElement();
		}
		#endregion

		#region Write Pipeline

		/// <summary>
		/// Writes a fully populated instance of a Namespace as an XmlWriter element representation
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">XmlWriter used for serialization.</param>
		/// <param name="rootElementSettings">Element settings specifying a schema to be used for serializing the root element</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null, "serializationContext is null");
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null, "element is null");
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(writer != null, "writer is null");
			if (writer == null) throw new ArgumentNullException("writer");

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Serialize the Guid Id which is available to all domain elements
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Serialize all the relevant properties as attributes with the correct names
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Serialize the relevant sub-elements wiithout adding an extra heirarchical level by calling the correct method
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write all the attribute properties of an instance of a Namespace as an XmlWriter element representation
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Make sure the element passed in is the correct domain type or the serializer method will break
			Namespace namespaceInstance = element as Namespace; // Domain element type
			Debug.Assert(namespaceInstance != null, "Expecting an instance of Namespace");

			string propertyValue;

			// Serialize out the domain properties as attributes of the current element, checking for any serialization errors
			if (!serializationContext.Result.Failed)
			{
				propertyValue = namespaceInstance.Name;

				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(propertyValue))
						writer.WriteAttributeString("name", propertyValue);
				}
			}
		}

		/// <summary>
		/// Write a fully populated instance of a Namespace as an XmlWriter element representation
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">XmlWriter used for serialization.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Make sure the element passed in is the correct domain type before continuing
			Namespace namespaceInstance = element as Namespace; // Domain element type
			Debug.Assert(namespaceInstance != null, "Expecting an instance of Namespace!");
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, namespaceInstance, writer);
		}

		/// <summary>
		/// Write a fully populated instance of a Namespace as an XmlWriter element representation
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">XmlWriter used for serialization.</param>
		private static void WriteChildElements(SerializationContext serializationContext, Namespace element, XmlWriter writer)
		{
            {
                ReadOnlyCollection<NamespaceHasClasses> linksToTarget = NamespaceHasClasses.GetLinksToClasses(element);
                if (!serializationContext.Result.Failed && linksToTarget.Count > 0)
                {
                    writer.WriteStartElement("classes");

                    // Cache off the referenced type
                    Type refedType = typeof(NamespaceHasClasses);
                    foreach (NamespaceHasClasses link in linksToTarget)
                    {
                        if (serializationContext.Result.Failed)
                            break;

                        if (link.GetType() != refedType)
                        {
                            // This is for a normal long-form relationship that should be fully serialized

                            // Get the serializer for the referenced type, since we are serializing the full element here we want the element itself so that it gets used as a moniker
                            // in the main body of the file without the current document being specified.
                            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
                            Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
                            serializer.Write(serializationContext, link, writer);
                        }
                        else
                        {
                            ModelElement role = link.Class;

                            // This is for a short-form relationship in which we are serializing one of the roles directly to an element.
                            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(role.GetDomainClass().Id);
                            Debug.Assert(serializer != null, "Cannot find serializer for " + role.GetDomainClass().Name + "!");
                            serializer.Write(serializationContext, role, writer);
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            {
                ReadOnlyCollection<NamespaceHasInterfaces> linksToTarget = NamespaceHasInterfaces.GetLinksToInterfaces(element);
                if (!serializationContext.Result.Failed && linksToTarget.Count > 0)
                {
                    writer.WriteStartElement("interfaces");

                    // Cache off the referenced type
                    Type refedType = typeof(NamespaceHasInterfaces);
                    foreach (NamespaceHasInterfaces link in linksToTarget)
                    {
                        if (serializationContext.Result.Failed)
                            break;

                        if (link.GetType() != refedType)
                        {
                            // This is for a normal long-form relationship that should be fully serialized

                            // Get the serializer for the referenced type, since we are serializing the full element here we want the element itself so that it gets used as a moniker
                            // in the main body of the file without the current document being specified.
                            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
                            Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
                            serializer.Write(serializationContext, link, writer);
                        }
                        else
                        {
                            ModelElement role = link.Interface;

                            // This is for a short-form relationship in which we are serializing one of the roles directly to an element.
                            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(role.GetDomainClass().Id);
                            Debug.Assert(serializer != null, "Cannot find serializer for " + role.GetDomainClass().Name + "!");
                            serializer.Write(serializationContext, role, writer);
                        }
                    }
                    writer.WriteEndElement();
                }
            }
		}

		#endregion

		#region Qualified names

		/// <summary>
		/// Calculates a unique Id for the referenced element (unique within the current document as well as unique for all elements in the store).
		/// </summary>
		/// <param name="directory">Directory of serializers used during read and write operations to and from the associated XML.</param>
		/// <param name="element">element to get the id for.</param>
		/// <returns>A guaranteed unique identifier for the element being serialized (a guid in a string).</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Namespace namespaceInstance = element as Namespace; // Domain element type
			Debug.Assert(namespaceInstance != null, "Expecting an instance of Namespace!");

			// Return a guaranteed unique id for the current element instance.
			return namespaceInstance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Return the namespace qualifier "URI" associated with a model element moniker.
		/// </summary>
		/// <param name="directory">Directory of serializers used during read and write operations to and from the associated XML.</param>
		/// <param name="element">Current element being serialized.</param>
		/// <returns>String.Empty, if there is no namespace qualifier for Namespace.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			return string.Empty;
		}
		#endregion
	}
	#endregion
}
