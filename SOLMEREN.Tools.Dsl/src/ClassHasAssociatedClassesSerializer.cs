using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// Serialization for the <see cref="ClassHasAssociatedClasses"/> class.
	/// </summary>
	public class ClassHasAssociatedClassesSerializer : DomainRelationshipXmlSerializer
	{

		/// <summary>
		/// Maps element names (local names) to derived domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses = null;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

		//=======================================================================

		#region Public API

		/// <summary>
		/// Gets the XML element name assigned to <see cref="ClassHasAssociatedClasses"/>.
		/// </summary>
		/// <value>The XML element name.</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "classHasAssociatedClasses"; }
		}

		/// <summary>
		/// Gets the XML element name assigned to monikers for <see cref="ClassHasAssociatedClasses"/>.
		/// </summary>
		/// <value>The XML element name to identify monikers for this type.</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the XML attribute name assigned to the moniker for <see cref="ClassHasAssociatedClasses"/>.
		/// </summary>
		/// <value>The XML attribute name to identify the moniker.</value>
		public override string MonikerAttributeName
		{
					[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Reads the element data for the relationship, and sets the target element ids.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Relationship instance to serialize.  If the instance is null or the read fails,
		/// a new instance should be created.</param>
		/// <param name="reader">XmlReader with input.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasAssociatedClasses");
				}
			}

			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads source and target element ids from the input stream using the current EmbeddingRelationshipReaderState.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Can be null if reader state stored element.</param>
		/// <param name="reader">XmlReader with input.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			Moniker targetMoniker = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ClassBase.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for Class!");
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				targetMoniker = serializer.TryCreateMonikerInstance(serializationContext, reader, ((ClassHasAssociatedClasses)element).SourceClass, ClassHasAssociatedClasses.DomainClassId, element.Partition);
				if (targetMoniker != null)
				{
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, ClassHasAssociatedClasses.TargetClassDomainRoleId, targetMoniker);
					SerializationUtilities.Skip(reader);
					break;
				}
				SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}

			if (targetMoniker == null)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasAssociatedClasses");
			}
		}

		/// <summary>
		/// Reads the properties from the attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">DomainModelElement instance.</param>
		/// <param name="reader">XmlReader</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ClassHasAssociatedClasses e = element as ClassHasAssociatedClasses;
			Debug.Assert(e != null, "Expecting an instance of ClassHasAssociatedClasses");

			if (!serializationContext.Result.Failed)
			{
				string nameString = reader.GetAttribute("name");
				if (nameString != null)
				{
					string name;
					if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(nameString), out name))
					{
						e.Name = name;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), nameString);
					}
				}
			}
		}

		/// <summary>
		/// Reads the nested XML elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">IDomainModelElement instance.</param>
		/// <param name="reader">XmlReader to input.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}




		/// <summary>
		/// Loads the XML element into a model element.
		/// If the element is a derived type, this method finds the appropriate derived class and delegates to it.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to input.</param>
		/// <param name="partition">Partition to which the new instance should be added.</param>
		/// <returns>A ModelElement or null of the given element is not of this type.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Loads the XML element into a relationship.
		/// If the element is a derived type, this method finds the appropriate derived class and delegates to it.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to input.</param>
		/// <param name="partition">Partition to which the new instance should be added.</param>
		/// <returns>A ModelElement or null of the given element is not of this type.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Internal helper function to creating an instance of (a derived class of) <see cref="ClassHasAssociatedClasses"/>, processing additional markup elements, if present.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> for this serialization operation.  Includes the serialization directory, result container, and affiliated data.</param>
		/// <param name="reader"><see cref="XmlReader"/> to load markup from.</param>
		/// <param name="partition">Target <see cref="Partition"/>.</param>
		/// <param name="derivedTypesOnly">If <see langword="true"/>, this method will not attempt to create an instance for the <see cref="ClassHasAssociatedClasses"/> base type-only (normal, non-derived element).</param>
		/// <returns><see cref="ClassHasAssociatedClasses"/> instance, or null, if not successful.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elemName = reader.LocalName;
				if (!derivedTypesOnly && String.Compare(elemName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					//Create the element instance and return it
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					//Check derived types
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo actualElementType = null;
					if (derivedClasses.TryGetValue(elemName, out actualElementType) && actualElementType != null)
					{
						ClassHasAssociatedClassesSerializer serializer = serializationContext.Directory.GetSerializer(actualElementType.Id) as ClassHasAssociatedClassesSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + actualElementType.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Created a <see cref="ClassHasAssociatedClasses"/> element instance of this type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to input.</param>
		/// <param name="partition">Partition to which the new instance should be added.</param>
		/// <returns>New instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Partition p = partition;
			return new ClassHasAssociatedClasses(p, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(ClassHasAssociatedClasses.SourceClassDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(ClassHasAssociatedClasses.TargetClassDomainRoleId) });
		}


		/// <summary>
		/// Creates and populates a lookup table that maps element names (XML tags for derived types) to DomainClassInfo objects.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> for this serialization operation.  Includes the serialization directory, result container, and affiliated data.</param>
		/// <param name="domainDataDirectory">Domain data directory with metadata.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);

			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo info = domainDataDirectory.GetDomainClass(ClassHasAssociatedClasses.DomainClassId);
			Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedInfos = info.AllDescendants;
			if (derivedInfos != null)
			{
				foreach (DomainClassInfo derivedInfo in derivedInfos)
				{
					Type actualType = derivedInfo.ImplementationClass;
					if (!actualType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
						if (serializer != null)
						{
							string elementName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(elementName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(elementName));
								this.derivedClasses.Add(elementName, derivedInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the XML element into a moniker.
		/// If the element is a derived type, this method finds the appropriate derived class and delegates to it.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to input.</param>
		/// <param name="sourceRolePlayer">ModelElement that is the source role player of the relationship</param>
		/// <param name="relDomainClassId">The domain class which this link inherits from.</param>
		/// <param name="partition">Partition to which the new instance should be added.</param>
		/// <returns>A DomainModelMoniker or null if the element is not a moniker or a type that can be resolved by this instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			Moniker element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elemName = reader.LocalName;
				if (string.Compare(elemName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					//Create the moniker instance and return it
					element = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					//Check derived types
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo actualElementType = null;
					if (derivedClassMonikers.TryGetValue(elemName, out actualElementType) && actualElementType != null)
					{
						ClassHasAssociatedClassesSerializer serializer = serializationContext.Directory.GetSerializer(actualElementType.Id) as ClassHasAssociatedClassesSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + actualElementType.Name + "!");
						element = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates a moniker instance of this type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to input.</param>
		/// <param name="sourceRolePlayer">ModelElement that is the source role player of the relationship</param>
		/// <param name="relDomainClassId">The domain class which this link inherits from.</param>
		/// <param name="partition">Partition to which the new instance should be added.</param>
		/// <returns>New instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// this relationship has no monikers.
			throw new NotSupportedException();
		}



		/// <summary>
		/// Creates and populates a lookup table that maps element names (XML tags for derived types) to DomainClassInfo objects.
		/// </summary>
		/// <param name="serializationContext"><see cref="SerializationContext"/> for this serialization operation.  Includes the serialization directory, result container, and affiliated data.</param>
		/// <param name="domainDataDirectory">Domain data directory with metadata.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo info = domainDataDirectory.GetDomainClass(ClassHasAssociatedClasses.DomainClassId);
			Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedInfos = info.AllDescendants;
			if (derivedInfos != null)
			{
				foreach (DomainClassInfo derivedInfo in derivedInfos)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
					if (serializer != null)
					{
						string monikerElementName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerElementName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerElementName));
							this.derivedClassMonikers.Add(monikerElementName, derivedInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the current element as a moniker node
		/// Delegates to the actual type, and creates
		/// the mandatory moniker attributes
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter for output.</param>
		/// <param name="sourceRolePlayer">ModelElement that is the source role player of the relationship</param>
		/// <param name="relSerializer">Relationship serializer</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ClassHasAssociatedClasses");
		}



		/// <summary>
		/// Writes the element data to the output stream.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to write.</param>
		/// <param name="writer">XmlWriter for output.</param>
		/// <param name="rootElementSettings">
		///  <para>
		///   Root element settings. Or null if the element to write is not a root element.
		///  </para>
		///  <para>
		///      At the root level any Xml element that has a dsl version number needs to be written as a child of the serialized document's rootnode. <see cref="RootElementSettings"/> holds information
		///      about the containing document's version number, the Xml namespace declarations local to the root node, and the serialization path
		///      needed to locate the actual parent node of an element that has a dsl version number. Serializers of class <see cref="ModelElement"/>
		///      are responsible for correctly populating the RootElementSettings instance for their direct nested child elements using the settings
		///      the serializer received itself from its parent serializer. The local Xml namespace declarations need to be stored into the
		///      RootElementsSettings.LocalNamespaceDeclarations member of the RootElementSettings instance and contain all namespace declarations added
		///      by the direct or indirect parent serializer. If a child node has the dslVersion attribute then it needs to move up its parent chain
		///      starting at the direct parent node and append its own node marker (e.g. xmlTagName + ".Children.") to the parent node path until it
		///      reaches the document's root node.
		///  </para>
		/// </param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			ClassHasAssociatedClasses relationship = element as ClassHasAssociatedClasses;
			Debug.Assert(relationship != null, "Expecting an instance of ClassHasAssociatedClasses!");

			ModelElement targetElement = relationship.TargetClass;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			serializer.WriteMoniker(serializationContext, targetElement, writer, relationship.SourceClass, this);
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the properties of the instance as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter for output.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ClassHasAssociatedClasses e = element as ClassHasAssociatedClasses;
			Debug.Assert(e != null, "Expecting an instance of ClassHasAssociatedClasses");

			if (!serializationContext.Result.Failed)
			{
				string name = e.Name;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(name))
						writer.WriteAttributeString("name", name);
				}
			}
		}

		/// <summary>
		/// Writes the nested XML elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">IDomainModelElement instance.</param>
		/// <param name="writer">XmlWriter to output.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Calculates a qualified name for the given element.
		/// </summary>
		/// <remarks>
		/// This method uses the element's moniker resolver to get the qualified name. If the element doesn't have a moniker resolver, this method delegates to the source role player serializer.
		/// </remarks>
		/// <param name="directory">Serializer directory to find serializers from relationships.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>Qualified name using monikerized names.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			ClassHasAssociatedClasses relationship = element as ClassHasAssociatedClasses;
			Debug.Assert(relationship != null, "Expecting an instance of ClassHasAssociatedClasses!");

			ModelElement sourceRole = relationship.SourceClass;
			if (sourceRole != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRole.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceRole.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, sourceRole);
			}

			return string.Empty;  // no name if you do not participate.
		}

		/// <summary>
		/// Gets the model element's moniker qualifier.
		/// </summary>
		/// <param name="directory">Serializer directory to find serializers from relationships.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>Moniker as a qualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			ClassHasAssociatedClasses relationship = element as ClassHasAssociatedClasses;
			Debug.Assert(relationship != null, "Expecting an instance of ClassHasAssociatedClasses!");

			ModelElement sourceRole = relationship.SourceClass;
			if (sourceRole != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRole.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceRole.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, sourceRole);
			}

			return string.Empty;  // no name if you do not participate.
		}

		/// <summary>
		/// Monikerize unresolved element reference that was deserialized
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">ModelElement containing the property of this element type.</param>
		/// <param name="domainClassId">Domain class of the reference to create.</param>
		/// <param name="monikerString">Moniker string for the reference object</param>
		/// <param name="store">Store to create the moniker</param>
		/// <returns>New moniker.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Class, "Expecting an instance of Class!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString))
				throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null)
				throw new ArgumentNullException("store");

			MonikerKey monikerKey = null;

			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				//It's an absolute path
				monikerKey = new MonikerKey(monikerString, ClassHasAssociatedClasses.DomainClassId, domainClassId, store);
			}
			else
			{
				//It's a relative path to an element that has an qualifier. (e.g. <qualifier>/<moniker>). We need to first get the qualifier
				//of the source role player
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string qualifier = serializer.GetMonikerQualifier(serializationContext.Directory, (ModelElement)sourceElement);

				//Construct the full moniker from the qualifier and the source element's own moniker.
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), ClassHasAssociatedClasses.DomainClassId, domainClassId, store);
			}

			return new Moniker(monikerKey, store);
		}

		/// <summary>
		/// Computes what the serialized representation of the target element reference should be.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="sourceElement">ModelElement containing the property of this element type.</param>
		/// <param name="targetElement">ModelElement that is referenced.  Can be null.</param>
		/// <returns>
		/// <para>
		/// The serialized representation of the target element reference.
		/// </para>
		/// <para>
		/// If the target is null or does not have enough information to compute a qualified name,
		///	this method should return null, which will cause an error message to be generated.
		/// </para>
		/// <para>
		/// If the current serializer or any of its subordinates do not have a dependency on the
		/// source element's qualifier and the target element has a qualifier, the qualified
		/// path to the target element should be returned.
		/// </para>
		/// <para>
		/// If both the source and target elements have a qualifier, the source qualifier has
		/// to be checked to see if some portion of it matches some portion of the target's qualifier.
		/// If so, the common qualifier portion should be stripped off, and the remainder of the
		/// target qualified path should be returned.  For example, if the source element had a
		/// multilevel qualified path 'A/B/C/D/E', with the leaf portion matching the simple moniker
		/// (E = c.monikerString where E is its qualifier and monikerString is its simple moniker
		/// string), and the target element had qualified path 'A/B/C/F/G', then the stripped off
		/// reference returned should be 'A/B/C/F/G' if no qualifier matches were found, 'C/F/G'
		/// if the first qualifier A/B/C matched, or F/G if the remainder of the qualifier A/B/C/D matched
		/// as well.
		/// </para>
		/// </returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Class, "Expecting an instance of Class!");
			Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is Class, "Expecting an instance of Class!");

			// Get the serializer for the target element - we need its qualified name
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = serializer.CalculateQualifiedName(serializationContext.Directory, targetElement);

			// Check if the qualified path we just calculated is also a qualifier for the target element
			string qualifierPath = serializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(qualifierPath))
			{
				// See if the qualifier is the same as for the source element	
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// Our implementation's only dependency on the source's qualifier is if it is exactly the same
				if (string.Compare(qualifierPath, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					Debug.Assert(qualifiedName.StartsWith(qualifierPath + "/", StringComparison.CurrentCulture));
					string result = qualifiedName.Substring(qualifierPath.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(result))
						qualifiedName = result;
				}
			}

			return qualifiedName;
		}

		/// <summary>
		/// Returns whether the serializer serializes the element's ID. Also returns false
		/// is the element doesn't have a property corresponding to the requested identifier. This allows
		/// the serializer to write additional built in identifiers that have the same name.
		/// (Site.Key for the Site feature for example)
		/// </summary>
		/// <value>
		/// True if the serializer should serialize the element's ID.
		/// </value>
		public override bool SerializesId
		{
			get { return false; }
		}


		/// <summary>
		/// Returns whether the element uses the full form of moniker or just the
		/// last part of the qualifier and the moniker itself.
		/// </summary>
		/// <value>True if using the full form of Moniker</value>
		public override bool UsesFullForm
		{
			get { return true; }
		}
		#endregion
	}
}
