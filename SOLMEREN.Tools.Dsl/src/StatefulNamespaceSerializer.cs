using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// StatefulNamespace domain model serializer.
	/// </summary>
	public class StatefulNamespaceSerializer : NamespaceSerializer
	{
		/// <summary>
		/// Maps XML tags to the corresponding derived class info.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps monikers to the corresponding derived class info.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructs the class.
		/// </summary>
		public StatefulNamespaceSerializer()
		{
		}

		#region DomainClassXmlSerializer overrides
		/// <summary>
		/// Gets the tag that xml seriailzation should use for this class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "statefulNamespace"; }
		}

		/// <summary>
		/// Gets the tag that xml seriailzation should use for monikers of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "statefulNamespaceMoniker"; }
		}

		/// <summary>
		/// Gets the property name that serializes moniker values for this class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Deserializes custom attributes on an element from an XmlReader.
		/// </summary>
		/// <param name="serializationContext">[in] Context of the serialization in progress.
		///		The serializationContext contains a collection of useful resources,
		///		such as the result collector and a reference table that resolves monikers.</param>
		/// <param name="element">[in] An element being read.</param>
		/// <param name="reader">[in] The XmlReader that serializes the model.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			#region Argument checking
			// These are all things that "Should Never Happen" resulting from our generated code.
			// People might see these if they hand-edit generated files.
			Debug.Assert(serializationContext != null && true);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null && true);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null && true);
			if (reader == null) throw new ArgumentNullException("reader");
			#endregion
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			#region Descend to the child nodes
			if (!serializationContext.Result.Failed)
			{
				// If the XmlReader thinks that we are not on a leaf node read the children
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// An unknown element was encountered; skip it and keep reading.
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			#endregion
			// Get the reader off the end tag
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read properties from XML's attributes
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element loaded from the DSL file.</param>
		/// <param name="reader">The reader for the DSL file.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			StatefulNamespace relInstance = element as StatefulNamespace;
			Debug.Assert(relInstance != null, "Expecting an instance of StatefulNamespace");
			#region Read Identifier
			if (!serializationContext.Result.Failed)
			{
				string valueToDeserialize = reader.GetAttribute("identifier");
				if (valueToDeserialize != null)
				{
					string convertedValue;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(valueToDeserialize), out convertedValue))
					{
						relInstance.Identifier = convertedValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "identifier", typeof(string), valueToDeserialize);
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Attempt to create an instance to represent an xml tag.
		/// </summary>
		/// <param name="serializationContext">Information about the current serialization in progress.</param>
		/// <param name="reader">The current xml reader.</param>
		/// <param name="partition">The partition into which elements, relationships and embedding relationships should be placed.</param>
		/// <returns>A new model element instance or null. The instance may not be fully hooked-up.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Argument checking
			// These are all things that "Should Never Happen" resulting from our generated code.
			// People might see these if they hand-edit generated files.
			Debug.Assert(serializationContext != null && true);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null && true);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null && true);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			ModelElement createdElement = null;
			#region Create derived class instance based element name
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string element = reader.LocalName;
				if (string.Compare(element, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo domainClass = null;
					if (derivedClasses.TryGetValue(element, out domainClass) && domainClass != null)
					{
						StatefulNamespaceSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as StatefulNamespaceSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						createdElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			#endregion
			return createdElement;
		}

		/// <summary>
		/// Create an instance to represent an xml tag.
		/// </summary>
		/// <param name="serializationContext">Information about the current serialization in progress.</param>
		/// <param name="reader">The current xml reader.</param>
		/// <param name="partition">The partition into which elements, relationships and embedding relationships should be placed.</param>
		/// <returns>A new model element instance. The instance may not be fully hooked-up.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string id = reader.GetAttribute("Id");
			try
			{
				Guid newId;
				if (id == null)
				{
					// Generate a new id
					newId = Guid.NewGuid();
					SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
				}
				else
				{
					newId = new Guid(id);
				}
				return new StatefulNamespace(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, newId));
			}
			catch(ArgumentNullException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch(FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			return null;
		}

		/// <summary>
		/// Construct the derived classes lookup table.
		/// </summary>
		/// <param name="serializationContext">Information about the current serialization in progress.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory for the DomainModel.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(StatefulNamespace.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo dci in descendants)
				{
					Type implementationClassType = dci.ImplementationClass;
					if (!implementationClassType.IsAbstract)
					{
						DomainClassXmlSerializer directSerializer = serializationContext.Directory.GetSerializer(dci.Id);
						if (directSerializer != null)
						{
							string tagName = directSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, dci);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempt to create a moniker instance to represent an xml tag.
		/// </summary>
		/// <param name="serializationContext">Information about the current serialization in progress.</param>
		/// <param name="reader">The current xml reader.</param>
		/// <param name="sourceRolePlayer">The source role player instance.</param>
		/// <param name="relDomainClassId">The domain class for the embedding relationship.</param>
		/// <param name="partition">The partition in which any model element should be placed</param>
		/// <returns>A new model element moniker instance or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Argument checking
			// These are all things that "Should Never Happen" resulting from our generated code.
			// People might see these if they hand-edit generated files.
			Debug.Assert(serializationContext != null && true);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null && true);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null && true);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null && true);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			Moniker createdMoniker = null;
			#region Create derived class instance based moniker name
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string element = reader.LocalName;
				if (string.Compare(element, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo domainClass = null;
					if (derivedClassMonikers.TryGetValue(element, out domainClass) && domainClass != null)
					{
						StatefulNamespaceSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as StatefulNamespaceSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						createdMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			#endregion
			return createdMoniker;
		}

		/// <summary>
		/// Create a moniker instance to represent an xml tag.
		/// </summary>
		/// <param name="serializationContext">Information about the current serialization in progress.</param>
		/// <param name="reader">The current xml reader.</param>
		/// <param name="sourceRolePlayer">The source role player instance.</param>
		/// <param name="relDomainClassId">The domain class for the embedding relationship.</param>
		/// <param name="partition">The partition in which any model element should be placed</param>
		/// <returns>A new model moniker element instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (monikerString == null)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				Guid monikerGuid = new Guid(monikerString);
				monikerString = monikerGuid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, StatefulNamespace.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch(FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
		}

		/// <summary>
		/// Construct the derived class monikers lookup table.
		/// </summary>
		/// <param name="serializationContext">Information about the current serialization in progress.</param>
		/// <param name="domainDataDirectory">The domain data directory of the domain model.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(StatefulNamespace.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo dci in descendants)
				{
					DomainClassXmlSerializer directSerializer = serializationContext.Directory.GetSerializer(dci.Id);
					if (directSerializer != null)
					{
						string tagName = directSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, dci);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker to xml.
		/// </summary>
		/// <param name="serializationContext">[in] Context of the serialization in progress.
		///		The serializationContext contains a collection of useful resources,
		///		such as the result collector and a reference table that resolves monikers.</param>
		/// <param name="element">[in] An element being serialized.</param>
		/// <param name="writer">[in] The XmlReader that serializes the model.</param>
		/// <param name="sourceRolePlayer">The source role player for the relationship.</param>
		/// <param name="relSerializer">The serializer for the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Argument checking
			Debug.Assert(serializationContext != null && true);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null && true);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null && true);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null && true);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null && true);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			#endregion
			string monikerID = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerID));
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, monikerID);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize the domain model to xml. Derived classes should override this method to provide model specific
		/// serializer instances. Returned serializers should be read only instances which hold no per model
		/// serialization state.
		/// </summary>
		/// <param name="serializationContext">[in] Context of the serialization in progress.
		///		The serializationContext contains a collection of useful resources,
		///		such as the result collector and a reference table that resolves monikers.</param>
		/// <param name="element">[in] An element being serialized.</param>
		/// <param name="writer">[in] The XmlWriter that serializes the model.</param>
		/// <param name="rootElementSettings">Optional information about the root element. May be null.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Argument checking
			// These are all things that "Should Never Happen" resulting from our generated code.
			// People might see these if they hand-edit generated files.
			Debug.Assert(serializationContext != null && true);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null && true);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null && true);
			if (writer == null) throw new ArgumentNullException("writer");
			#endregion
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write properties to XML's attributes
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element in the domain model to serialize to DSL file.</param>
		/// <param name="writer">The writer for the DSL file.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			StatefulNamespace relInstance = element as StatefulNamespace;
			Debug.Assert(relInstance != null, "Expecting an instance of StatefulNamespace");
			#region Write Identifier
			if (!serializationContext.Result.Failed)
			{
				string value = relInstance.Identifier;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(value)) writer.WriteAttributeString("identifier", value);
				}
			}
			#endregion
		}

		/// <summary>
		/// Returns a guid string that is unique for this specific instance.
		/// May be called only after the domain model schema has been successfully registered.
		/// </summary>
		/// <param name="directory">Directory contains all serializers.
		/// May be used to get serializers from the model assembly (or other resources).</param>
		/// <param name="element">The element to construct monker from.</param>
		/// <returns>A moniker representing the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Argument checking
			// These are all things that "Should Never Happen" resulting from our generated code.
			// People might see these if they hand-edit generated files.
			Debug.Assert(directory != null && true);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null && true);
			if (element == null) throw new ArgumentNullException("element");
			#endregion
			StatefulNamespace instance = element as StatefulNamespace;
			Debug.Assert(instance != null, "Expecting an instance of StatefulNamespace!");
			#region Return the Guid id of the instance
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
			#endregion
		}

		/// <summary>
		/// For elements that can have monikers, return the monikers qualifier.
		/// This is invoked only after the domain model schema has been successfully registered.
		/// </summary>
		/// <param name="directory">Directory contains all serializers.
		/// May be used to get serializers from the model assembly (or other resources).</param>
		/// <param name="element">The element to get the qualifier of.</param>
		/// <returns>A string can be used as the qualifier of the instance.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Argument checking
			// These are all things that "Should Never Happen" resulting from our generated code.
			// People might see these if they hand-edit generated files.
			Debug.Assert(directory != null && true);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null && true);
			if (element == null) throw new ArgumentNullException("element");
			#endregion
			return string.Empty;
		}
		#endregion

	}
}
