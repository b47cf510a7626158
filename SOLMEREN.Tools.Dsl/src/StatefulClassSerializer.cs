namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.XPath;
	using System.Xml.Schema;
	using System.Globalization;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections.Generic;

	/// <summary>
	/// DomainXmlSerializerBehavior StatefulClassSerializer
	/// </summary>
	public class StatefulClassSerializer : ClassSerializer
	{
		#region Fields
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Fields
		#region Constructor
		/// <summary>
		/// DomainXmlSerializationBehavior StatefulClassSerializer
		/// </summary>
		public StatefulClassSerializer() : base()
		{
		} // constructor
		#endregion // Constructor
		#region Overrides
		/// <summary>
		/// The Xml tag name used to serialize an element of this type.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "statefulClass"; }
		} // XmlTagName
		/// <summary>
		/// The Xml tag name used to serialize an instance of the moniker for an element of this type.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "statefulClassMoniker"; }
		} // MonikerTagName
		/// <summary>
		/// The name of the Xml attribute used to store the moniker string for an element of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		} // MonikerAttributeName
		/// <summary>
		/// Reads the xml and populates the model element accordingly.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The model element to populate.</param>
		/// <param name="reader">The xml used to populate the model element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");


			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Move into the element, skipping over embedded text and entity references
				// (such as &amp;) until the first embedded element node, ignoring the rest
				// of the nodes.
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
				{
					// Read the child element using the base object.
					base.ReadElements(serializationContext, element, reader);

					// If we have not advanced the reader we need to ignore the offending element
					// or we will never exit this while loop.
					if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				} // while (Element)
			}

			// Done, skip any remaining content.
			SerializationUtilities.Skip(reader);

		} // Read (XmlReader)
		/// <summary>
		/// Set the properties of the model element that are serialized in the Xml element's attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element being serialized.</param>
		/// <param name="reader">The xml reader to retrieve attributes from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			StatefulClass statefulClass = element as StatefulClass;
			Debug.Assert(statefulClass != null, "Expecting an instance of StatefulClass");
			if (!serializationContext.Result.Failed)
			{
				String strIdentifier = reader.GetAttribute(SerializationUtilities.EscapeXmlString("identifier"));
				if (strIdentifier != null)
				{
					String value;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(strIdentifier), out value))
					{
						statefulClass.Identifier = value;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "identifier", typeof(String), strIdentifier);
					}
				}
			}
		}
		/// <summary>
		/// Tries to create an element given a name for the element.
		/// </summary>
		/// <param name="serializationContext">The context containing serialization information.</param>
		/// <param name="reader">The xml reader to read from.</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>A new element bound to the partition if successful, null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Parameter validation
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			ModelElement modelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string qualifiedName = reader.LocalName;
				if (string.Compare(qualifiedName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// The Xml name passed maps exactly to the Serializer for this element.
					// just call CreateInstance, which is a safe call in this context
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// If the Xml name passed in does not match the serializer for this element exactly,
					// the element may be a valid derived element for this element.
					// Build a list of all derived elements for this to ask if this is created via that look up table.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo classInfo = null;
					if (derivedClasses.TryGetValue(qualifiedName, out classInfo) && (classInfo != null))
					{
						StatefulClassSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as StatefulClassSerializer;
						// Serializer should be found here - mismatch serializers and domain model is a serious error
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						// This element was found, call the serializer to properly build this element.
						modelElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		} // TryCreateInstance
		/// <summary>
		/// Attempts to create instances of only this exact type from an xml element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The xml reader to read from.</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>A new instance of this type of element bound to the partition if successful, null if the xml
		/// element being examined does not map to this type of element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string strID = reader.GetAttribute(SerializationUtilities.EscapeXmlString("Id"));
			try
			{
				System.Guid guidId;
				if (strID == null)
				{
					guidId = System.Guid.NewGuid();
					SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guidId);
				}
				else
				{
					guidId = new System.Guid(strID);
				}
				return new StatefulClass(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guidId));
			}
			catch (ArgumentNullException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), strID);
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), strID);
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), strID);
			}
			return null;
		} // CreateInstance
		/// <summary>
		/// Constructs a lookup table of all derived classes based on this one.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The metamodel directory the classes belong to.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture); 
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(StatefulClass.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if(allDescendants != null)
			{
				foreach(DomainClassInfo dci in allDescendants)
				{
					System.Type dciType = dci.ImplementationClass;
					// Don't care about abstract derivations
					if (!dciType.IsAbstract)
					{
						// Some of our targets may not be real XML element types, so insure we have a serializer
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(dci.Id);
						if (serializer != null)
						{
							string derivedTag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedTag))
							{
								Debug.Assert(!derivedClasses.ContainsKey(derivedTag));
								derivedClasses.Add(derivedTag, dci);
							}
						}
					}
				}
			}

		}// ConstructDerivedClasseLookupTable
		/// <summary>
		/// Tries to create an element given a name for the element.
		/// </summary>
		/// <param name="serializationContext">The context containing serialization information.</param>
		/// <param name="reader">The xml reader to read from.</param>
		/// <param name="sourceRolePlayer">The source element of this relationship moniker.</param>
		/// <param name="relDomainClassId">Guid of the relationship this applies to based on the dsl instance of this.</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>A new moniker to the element if successful, null otherwise.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Parameter validation
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion // Parameter validation
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string qualifiedName = reader.LocalName;
				if (string.Compare(qualifiedName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// The Xml name passed maps exactly to the canned MonikerXmlTag.  
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check to see if this is a derived moniker
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo classInfo = null;
					if (derivedClassMonikers.TryGetValue(qualifiedName, out classInfo) && (classInfo != null))
					{
						StatefulClassSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as StatefulClassSerializer;
						// Serializer should be found here - mismatch serializers and domain model is a serious error
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		} // TryCreateMonikerInstance
		/// <summary>
		/// Attempts to create instances of only this exact type from an xml element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The xml reader to read from.</param>
		/// <param name="sourceRolePlayer">The source element of this relationship moniker.</param>
		/// <param name="relDomainClassId">Guid of the relationship this applies to based on the dsl instance of this.</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>A new moniker to this type of element bound to the partition if successful, null if the xml
		/// element being examined does not map to this type of moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string qualifiedName = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (qualifiedName == null)
			{
				// Even if we wanted to use only the local name part, the moniker name should not be null in the XML/DSL files.
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new System.Guid(qualifiedName);
				qualifiedName = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker newMoniker = new Moniker(new MonikerKey(qualifiedName, relDomainClassId, StatefulClass.DomainClassId, partition.Store), partition.Store);
				newMoniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					newMoniker.Line = lineInfo.LineNumber;
					newMoniker.Column = lineInfo.LinePosition;
				}
				return newMoniker;
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedName);
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedName);
			}
			return null;
		} // CreateMonikerInstance
		/// <summary>
		/// Constructs a lookup table of all derived classes based on this one.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The metamodel directory the classes belong to.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(StatefulClass.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo dci in allDescendants)
				{
					// Some of our monikers may not be real targets from relationship serializers, so insure we have a serializer.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(dci.Id);
					if (serializer != null)
					{
						string derivedMonikerTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedMonikerTag))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(derivedMonikerTag));
							derivedClassMonikers.Add(derivedMonikerTag, dci);
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the moniker for this type of element to the serialization context.
		/// In some cases only the moniker of the element is serialized.  For example
		/// in some non chameleon scenarios (cross role derivations).
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The writer to write with.</param>
		/// <param name="sourceRolePlayer">The source object of this relationship.</param>
		/// <param name="relSerializer">The relationship serializer that is serializing this moniker.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Parameter validation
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
			#endregion // Parameter validation
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(SerializationUtilities.EscapeXmlString(this.MonikerAttributeName), SerializationUtilities.EscapeXmlString(qualifiedName));
			writer.WriteEndElement();

		}// WriteMoniker
		/// <summary>
		/// Writes the xml representing the object to the file.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The writer to write xml with.</param>
		/// <param name="rootElementSettings">The settings of the root element if used</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Parameter validation
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			#endregion // Parameter validation
			if (rootElementSettings == null || string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName);
			else
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString(SerializationUtilities.EscapeXmlString("Id"), element.Id.ToString("D", CultureInfo.CurrentCulture));
			// Write the element attributes, tag name, and Guid.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				// Write all children elements
				base.WriteElements(serializationContext, element, writer);
			}

			// Done writing element, exit
			writer.WriteEndElement();
		} // Write (XmlWriter)
		/// <summary>
		/// Returns the properties of the model element that are serialized in the Xml element's attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element being serialized.</param>
		/// <param name="writer">The xml writer to call WriteAttrbute with.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			StatefulClass statefulClass = element as StatefulClass;
			Debug.Assert(statefulClass != null, "Expecting an instance of StatefulClass");
			if (!serializationContext.Result.Failed)
			{
				String value = statefulClass.Identifier;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(value))
						writer.WriteAttributeString(SerializationUtilities.EscapeXmlString("identifier"), value);
				}
			}
		}
		#endregion  // Overrides
		/// <summary>
		/// Calculates a qualified name for the element based on the passed contextElement.
		/// XmlSerializer calculates Qualified Names based on the need of monikers (e.g. linked files).
		/// This is also used to build unique names for duplicated elements.
		/// </summary>
		/// <param name="directory">The XmlSerializer Directory.</param>
		/// <param name="element">The element.</param>
		/// <returns>Fully Qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Parameter validation
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			#endregion // Parameter validation
			StatefulClass statefulClass = element as StatefulClass;
			Debug.Assert(statefulClass != null, "Expecting an instance of StatefulClass!");
			// Explicitly use Id as qualified name.
			return statefulClass.Id.ToString("D", CultureInfo.CurrentCulture);

		}
		/// <summary>
		/// Gets the moniker qualifier for the element.
		/// </summary>
		/// <param name="directory">The directory containing this serializer instance.</param>
		/// <param name="element">The element whose moniker qualifier is requested.</param>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Parameter validation
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			#endregion // Parameter validation
			return String.Empty;
		}
	} // StatefulClassSerializer
} // namespace SOLMEREN.Tools.Dsl
