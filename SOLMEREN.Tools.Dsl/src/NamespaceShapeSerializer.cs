namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Serializes a ModelElement as an XML element
	/// </summary>
	public class NamespaceShapeSerializer : NodeShapeSerializer
	{

		/// <summary>
		/// Initializes a new instance of the NamespaceShapeSerializer class.
		/// </summary>
		public NamespaceShapeSerializer()
		{
		}

		#region Read Methods

		/// <summary>
		/// Serializer is delegating instantiations to its derived <see cref="DomainClassXmlSerializer" />.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		/// <summary>
		/// Serializer is delegating instantiations to its derived <see cref="DomainClassXmlSerializer" />.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Native custom serializer XML tag name.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "namespaceShape"; }
		}

		/// <summary>
		/// Native custom moniker serializer XML tag name.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "namespaceShapeMoniker"; }
		}

		/// <summary>
		/// Native custom serializer moniker attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Core deserialization routine. Uses XML reader to deserialize this instance's XML, and creates/populates a corresponding ModelElement.
		/// </summary>
		/// <param name="serializationContext">Context to be used during the deserialization process.</param>
		/// <param name="element">the ModelElement we are populating.</param>
		/// <param name="reader">The xml reader to use.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
  			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
                    SerializationUtilities.SkipToFirstChild(reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element )
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element )
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// <para>TryCreateInstance</para>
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element )
			{ 
				// Quickly Screen Out XML Nodes
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo info = null;
					if (derivedClasses.TryGetValue(localName, out info) && info != null)
					{
						NamespaceShapeSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as NamespaceShapeSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + info.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// <para>Creates instance of this type from an xml reader.</para>
		/// </summary>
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
				return new NamespaceShape(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				);
			}
			catch(ArgumentNullException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch(FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch(OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			return null;
		}

		/// <summary>
		/// Constructs a lookup-table for derived classes' tag name and their representing domain class info.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(NamespaceShape.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			if (classInfo.AllDescendants != null)
			{
				foreach(DomainClassInfo childClassInfo in classInfo.AllDescendants)
				{
					Type implClass = childClassInfo.ImplementationClass;
					if (implClass.IsAbstract)
						continue;
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
					if (serializer != null)
					{
						string tagName = serializer.XmlTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
							this.derivedClasses.Add(tagName, childClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the shape data from the specified XmlReader and returns the moniker for the shape
		/// </summary>
		/// <param name="serializationContext">the SerializationContext for this serialization/deserialization.</param>
		/// <param name="reader">The xml reader to use.</param>
		/// <param name="sourceRolePlayer">The model element for the diagram's parent element.</param>
		/// <param name="relDomainClassId">The id of the DomainClass for the relationship between the parent ModelElement and the shape being serialized.</param>
		/// <param name="partition">The partition to add the created ModelElement to.</param>
		/// <returns>Moniker for the shape.</returns>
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element )
			{
				// Quickly Screen Out XML Nodes
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo info = null;
					if (derivedClassMonikers.TryGetValue(localName, out info) && info != null)
					{
						NamespaceShapeSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as NamespaceShapeSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + info.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Reads the shape data from the specified XmlReader and returns the moniker for the shape
		/// </summary>
		/// <param name="serializationContext">the SerializationContext for this serialization/deserialization.</param>
		/// <param name="reader">The xml reader to use.</param>
		/// <param name="sourceRolePlayer">The model element for the diagram's parent element.</param>
		/// <param name="relDomainClassId">The id of the DomainClass for the relationship between the parent ModelElement and the shape being serialized.</param>
		/// <param name="partition">The partition to add the created ModelElement to.</param>
		/// <returns>Moniker for the shape.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string id = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (id == null)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				Guid guid = new Guid(id);
				id = guid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, NamespaceShape.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			}
			catch(FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), id);
			}
			catch(OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), id);
			}
			return null;
		}

		/// <summary>
		/// Constructs a lookup-table for derived classes' tag name and their representing domain class info.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(NamespaceShape.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			if (classInfo.AllDescendants != null)
			{
				foreach(DomainClassInfo childClassInfo in classInfo.AllDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, childClassInfo);
						}
					}
				}
			}
		}
		#endregion // Read Methods

		#region Write Methods
		/// <summary>
		/// Writes out the moniker for the shape data to file.
		/// </summary>
		/// <param name="serializationContext">the SerializationContext for this serialization/deserialization.</param>
		/// <param name="writer">XmlWriter to output to.</param>
		/// <param name="element">Shape to serialize.</param>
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

			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes out XML for shape to file.
		/// </summary>
		/// <param name="serializationContext">the SerializationContext for this serialization/deserialization.</param>
		/// <param name="writer">XmlWriter to output to.</param>
		/// <param name="element">Shape to serialize.</param>
		/// <param name="rootElementSettings">Information about the element being used as a root element</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}	
			writer.WriteEndElement();
		}

		/// <summary>
		/// <para>Computes qualified name to be used in Moniker Xml.</para>
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			NamespaceShape instance = element as NamespaceShape;
			Debug.Assert(instance != null, "Expecting an instance of NamespaceShape!");
            
			// Evaluate qualified name
			// In the case that the element is backed by a signalling / nested type, one should
			// would want to use a qualified name other than the element.Id.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// <para>Gets moniker qualifier.</para>
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
            
			return string.Empty;
		}
		#endregion // Write Methods
    }
}
