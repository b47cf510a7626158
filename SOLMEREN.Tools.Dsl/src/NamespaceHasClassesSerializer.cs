namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
		
	/// <summary>
	/// Serializer class for relationship NamespaceHasClasses.
	/// </summary>
	public class NamespaceHasClassesSerializer : DomainRelationshipXmlSerializer
	{
		#region Lookup tables

		/// <summary>
		/// Creates (if not already created) and populates a dictionary containing
		/// all the derived classes and the tag name that you will be
		/// reading in the XML.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Creates (if not already created) and populates a dictionary containing
		/// all the derived classes and the moniker tag name that you will be
		/// reading in the XML.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		#endregion // Lookup tables

		#region Constructors

		/// <summary>
		/// Creates a new instance of NamespaceHasClassesSerializer.
		/// </summary>
		public NamespaceHasClassesSerializer()
		{
		}
		#endregion // Constructors

		#region XmlTagName

		/// <summary>
		/// Special debugging property which is NOT a proper tag name.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "namespaceHasClasses"; }
		}

		#endregion // XmlTagName

		#region MonikerTagName

		/// <summary>
		/// Returns an empty string because NamespaceHasClasses relationships cannot be monikerized.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		#endregion // MonikerTagName

		#region MonikerAttributeName

		/// <summary>
		/// Returns an empty string because NamespaceHasClasses relationships cannot be monikerized.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion // MonikerAttributeName

		#region Reading

		/// <summary>
		/// Reads the attributes, children, and target role player found on an XML element.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Assertions
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			#endregion

			// Read attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// go to first child
					SerializationUtilities.SkipToFirstChild(reader);

					// Read TargetRolePlayer
					ReadTargetRolePlayer(serializationContext, element, reader);

					// Process any child elements
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Unknown element
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// This could still be trying to interpret a derived class remove this node.
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Relationships must have a source, TargetRolePlayer and an
					// opening and closing tag.
					SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "NamespaceHasClasses");
				}
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target role player for this element.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Assertions
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			#endregion

			ModelElement targetElement = null;

			// Attempt to find the target role player's serializer
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(ClassBase.DomainClassId);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for Class!");

			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				targetElement = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetElement != null)
				{
					// Set the target role player
					DomainRoleInfo.SetRolePlayer(element as ElementLink, NamespaceHasClasses.ClassDomainRoleId, targetElement);

					// Read in the root element of the role player
					DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
					Debug.Assert(relSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
					relSerializer.Read(serializationContext, targetElement, reader);
					break;
				}
				else	// Unknown element; skip it
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			if (targetElement == null)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "NamespaceHasClasses");
			}
		}

		/// <summary>
		/// Reads properties from attributes.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Reads embedded elements.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Checks if the xml element in the stream is supported by this serializer,
		/// and if so returns a new instance of the element.  Otherwise, it returns null.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.  It must be on an element.
		/// It will check this element for support.</param>
		/// <param name="partition">The partition into which to put the instance.</param>
		/// <returns>The new element with no attributes set.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Assertions
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Checks if the xml element only contains derived types
		/// of the type supported by this serializer. If so, then
		/// a new instance of the concrete type is returned.
		/// Otherwise, it returns null.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.  It must be on an element.
		/// It will check this element for support.</param>
		/// <param name="partition">The partition into which to put the instance.</param>
		/// <returns>The new element with no attributes set.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Assertions
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Checks if the xml element in the stream is supported by this serializer,
		/// and if so returns a new instance of the element.  Otherwise, it returns null.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.  It must be on an element.
		/// It will check this element for support.</param>
		/// <param name="partition">The partition into which to put the instance.</param>
		/// <param name="derivedTypesOnly">True to look for derived types,
		/// false if the element itself needs to be created.</param>
		/// <returns>The new element with no attributes set.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Check whether it's a concrete type or not. 
				if ((!derivedTypesOnly && string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0))
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else	// Try to find an appropriate derived class.
				{
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// If it is supported by another serializer, then let that serializer create an instance.
						NamespaceHasClassesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as NamespaceHasClassesSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Creates an instance of NamespaceHasClasses. Child classes should override this
		/// method to create an instance of NamespaceHasClasses, and should	
		/// be populated with appropriate placeholder role instances.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new NamespaceHasClasses(partition, new RoleAssignment[] { 
					RoleAssignment.CreatePlaceholderRoleAssignment(NamespaceHasClasses.NamespaceDomainRoleId),
					RoleAssignment.CreatePlaceholderRoleAssignment(NamespaceHasClasses.ClassDomainRoleId)});
		}

		/// <summary>
		/// Constructs the lookup table of XmlTag -> DomainClassInfo.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(NamespaceHasClasses.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type elementType = descendant.ImplementationClass;
					if (!elementType.IsAbstract)
					{
						DomainClassXmlSerializer relSer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (relSer != null)
						{
							string tag = relSer.XmlTagName;
							if (!string.IsNullOrEmpty(tag))
							{
								Debug.Assert(!derivedClasses.ContainsKey(tag));
								derivedClasses.Add(tag, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks if the xml element in the stream is supported by this serializer,
		/// and if so returns a new instance of the moniker.  Otherwise, it returns null.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.  It must be on an element.
		/// It will check this element for support.</param>
		/// <param name="sourceRolePlayer">The instance that is the source to the moniker.</param>
		/// <param name="relDomainClassId">The id of the relationship domain class.</param>
		/// <param name="partition">The partition into which to put the instance.</param>
		/// <returns>The new element with no attributes set.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Assertions
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion

			Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Check whether it's a concrete type or not. 
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else	// Try to find an appropriate derived class.
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// If it is supported by another serializer, then let that serializer create an instance.
						NamespaceHasClassesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as NamespaceHasClassesSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Not supported: NamespaceHasClasses relationships cannot be monikerized,
		/// so this always throws a NotSupportedException.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader.  It must be on an element.
		/// It is not expected that any information could be read from this reader</param>
		/// <param name="sourceRolePlayer">The instance that is the source to the moniker.</param>
		/// <param name="relDomainClassId">The id of the relationship domain class.</param>
		/// <param name="partition">Partition of the object requesting resolution. Object that
		/// can be exported should throw if partition is different.</param>
		/// <returns><see cref="Moniker"/> instance.</returns>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Constructs the lookup table of Moniker XmlTag -> DomainClassInfo.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(NamespaceHasClasses.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = classInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer relSer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (relSer != null)
					{
						string moniker = relSer.MonikerTagName;
						if (!string.IsNullOrEmpty(moniker))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(moniker));
							derivedClassMonikers.Add(moniker, descendant);
						}
					}
				}
			}
		}
		#endregion // Reading

		#region Writing

		/// <summary>
		/// NamespaceHasClasses cannot be monikerized; reports this through the serialization messages.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The source ModelElement for the tag currently being written.
		/// This will be an unrooted element.</param>
		/// <param name="writer">Xml Writer</param>
		/// <param name="sourceRolePlayer">The instance that is the source to the moniker.</param>
		/// <param name="relSerializer">The serializer of the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{ 
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "NamespaceHasClasses");
		}

		/// <summary>
		/// Writing NamespaceHasClasses is not supported; always throws a NotSupportedException.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The source ModelElement for the tag currently being written.
		/// This will be an unrooted element.</param>
		/// <param name="writer">Xml Writer</param>
		/// <param name="rootElementSettings">Settings for a root-level ModelElement being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
            throw new NotSupportedException();
		}

		/// <summary>
		/// Write properties as attributes. Child serializers
		/// should override this method to add additional attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The relationship whose attributes to write.</param>
		/// <param name="writer">XmlWriter.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Write the child elements of this relationship. 
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The relationship whose children we want to write.</param>
		/// <param name="writer">XmlWriter.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Implements the CalculateQualifiedName method.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Assertions
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			#endregion

			NamespaceHasClasses relationship = element as NamespaceHasClasses;
			Debug.Assert(relationship != null, "Expecting an instance of NamespaceHasClasses!");
			ModelElement sourceRolePlayer = relationship.Namespace;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");
				return sourceSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			else
				return string.Empty;

		}

		/// <summary>
		/// Implements the GetMonikerQualifier method.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Assertions
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			#endregion

			NamespaceHasClasses relationship = element as NamespaceHasClasses;
			Debug.Assert(relationship != null, "Expecting an instance of NamespaceHasClasses!");
			ModelElement sourceRolePlayer = relationship.Namespace;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");
				return sourceSerializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			else
				return string.Empty;

		}

		/// <summary>
		/// Returns false.
		/// Relationships don't have Ids.
		/// </summary>
		public override bool SerializesId { get { return false; } }

		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool UsesFullForm { get { return false; } }
		#endregion // Writing
	}
}
