namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.IO;
	using System.Resources;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Schema;
	using global::Microsoft.VisualStudio.Modeling;
	using global::Microsoft.VisualStudio.Modeling.Design;

	#region NamespaceHasInterfaces XML Serializer
	/// <summary>
	/// XML Serializer for NamespaceHasInterfaces.
	/// </summary>
	public class NamespaceHasInterfacesSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Map of derived classes with their tag names as the keys.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Map of derived class monikers with their tag names as the keys.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// Public constructor.
		/// </summary>
		public NamespaceHasInterfacesSerializer()
			: base()
		{		
		}

		#region XmlTagName

		/// <summary>
		/// Get the tag name of the element in the serialized XML.
		/// </summary>
		/// <value>The tag name.</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return @"namespaceHasInterfaces";
			}
		}
		
		#endregion
			
		#region MonikerTagName

		/// <summary>
		/// Get the moniker element tag name.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "";
			}
		}
		#endregion

		#region MonikerAttributeName

		/// <summary>
		/// Get the identifier reference attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "";
			}
		}
		#endregion
		
		#region Read Methods

		/// <summary>
		/// Read the XML representation of the relationship instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The relationship instance to set role players for, and set property values on.</param>
		/// <param name="reader">The XmlReader to read from.  The reader must be positioned on the immediate parent XML element corresponding to the relationship.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			Debug.Assert(element != null);
			if ((element == null))
			{
				throw new ArgumentNullException("element");
			}

			Debug.Assert(reader != null);
			if ((reader == null))
			{
				throw new ArgumentNullException("reader");
			}

			// Read properties stored as attribute.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			if (!serializationContext.Result.Failed)
			{
				if(!reader.IsEmptyElement)
				{
					// Advance the reader to the first child element.
					SerializationUtilities.SkipToFirstChild(reader);
					
					// Read the target role player, since we need it to perform relationship fix-up
					ReadTargetRolePlayer(serializationContext, element, reader);
					
					// Deserialize the other elements child nodes (properties, custom child elements, or custom child elements that deserialize child instances)
					while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
			
						// Throw away any element we don't recognize
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "NamespaceHasInterfaces");
				}
			}
			
			// Move past the end tag
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Get and read the target role player instance, creating an instance of the proper derived class, if necessary.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The relationship instance.</param>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader" /> from which to read the XML representation of the relationship instance.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			Debug.Assert(element != null);
			if ((element == null))
			{
				throw new ArgumentNullException("element");
			}

			Debug.Assert(reader != null);
			if ((reader == null))
			{
				throw new ArgumentNullException("reader");
			}

			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(InterfaceBase.DomainClassId);
			Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for Interface!");
			
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				#region Create or Find the target role player and deserialize the target.
				
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				
				if (targetRolePlayer != null)
				{
					// Set the target Instance on relationship
					DomainRoleInfo.SetRolePlayer(element as ElementLink, NamespaceHasInterfaces.InterfaceDomainRoleId, targetRolePlayer);
					
					// Deserialize the target instance
					DomainClassXmlSerializer actualInstanceSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(actualInstanceSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					actualInstanceSerializer.Read(serializationContext, targetRolePlayer, reader);
					
					// Exit loop - we are done here with the target role.
					break;
				}
				else
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
				
				#endregion
			}
			
			if (targetRolePlayer == null)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "NamespaceHasInterfaces");
			}
		}
		
		/// <summary>
		/// Reads properties that are serialized as attributes of the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to read properties for.</param>
		/// <param name="reader">The XmlReader to read from.  The reader should be position on the parent element of the element.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		
		/// <summary>
		/// Reads properties and child elements that are serialized as nested XML elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to read properties for.</param>
		/// <param name="reader">The XmlReader to read from.  The reader should be position on the parent element of the element.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}
		#endregion

		#region CreateInstance and Create Derived Instance Methods

		/// <summary>
		/// Attempts to create the derived class of the relationship based on the NamespaceHasInterfaces XML element.
		/// If the element does not correspond to the relationship or any of its derived types, it returns an invalid reference.
		/// The method is called by the containing serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to read from.  The reader should be positioned at the element actually being read.</param>
		/// <param name="partition">Partition where new instance will be created.</param>
		/// <returns>The instance created.  If it should not be created, returns an invalid reference</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			Debug.Assert(reader != null);
			if ((reader == null))
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(partition != null);
			if ((partition == null))
			{
				throw new ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Attempts to create the derived class of the relationship based on the NamespaceHasInterfaces XML element.
		/// If the element does not correspond to the relationship or any of its derived types, it returns an invalid reference.
		/// The method is a handler that should be provided by derived relationship serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader to read from.  The reader should be positioned at the element actually being read.</param>
		/// <param name="partition">Partition where new instance will be created.</param>
		/// <returns>The instance created.  If it should not be created, an invalid reference</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			Debug.Assert(reader != null);
			if ((reader == null))
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(partition != null);
			if ((partition == null))
			{
				throw new ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement createdInstance = null;
			
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				#region Serialize the of this class or its derived classes
				
				// Determine the XML element name corresponding to this class
				string className = reader.LocalName;
				
				// Try to create an instance of this class
				if (!derivedTypesOnly && string.Compare(className, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of this relationship class and use that instead (fixup if needed)
					createdInstance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Try to create an instance of derived classes, if we don't yet have a map of derived classes,
					// load it first with all the classes that are not abstract.
					if (derivedClasses == null)
					   ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					
					Debug.Assert(derivedClasses != null);

					// Map the XML element name to the derived class so we don't need to go through all the serializers to find one that will handle the element
					DomainClassInfo derivedDomainClass = null;
					if (derivedClasses.TryGetValue(className, out derivedDomainClass) && derivedDomainClass != null)
					{
						NamespaceHasInterfacesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as NamespaceHasInterfacesSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");

						createdInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
				
				#endregion

				break;
			}
			
			return createdInstance;
		}
		
		/// <summary>
		/// Create a relationship instance.  To create an instance based on the XmlReader, call ReadRelationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader" /> from which to read the XML representation of the element.</param>
		/// <param name="partition">Partition where new instance will be created.</param>
		/// <returns>A relationship instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Partition dtdPartition = partition;
			
			return new NamespaceHasInterfaces(
				dtdPartition,
				new RoleAssignment[]{
					RoleAssignment.CreatePlaceholderRoleAssignment(NamespaceHasInterfaces.NamespaceDomainRoleId),
					RoleAssignment.CreatePlaceholderRoleAssignment(NamespaceHasInterfaces.InterfaceDomainRoleId)});
		}
		
		/// <summary>
		/// Construct derived classes map so we can look up the proper derived class based on the derived class XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			// Iterate all non-abstract, derived classes and build a map between the tag name and class, so we can look it up easier later
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(NamespaceHasInterfaces.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Type derivedImplClass = derivedDomainClass.ImplementationClass;
					if(!derivedImplClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (derivedSerializer != null)
						{
							string derivedXmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedXmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(derivedXmlTagName));
								derivedClasses.Add(derivedXmlTagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region TryCreateMonikerInstance and CreateMonikerInstance
		/// <summary>
		/// Attempts to create an instance of a relationship class based on the relationship moniker XML element.
		/// If the element does not correspond to the relationship or any of its derived types, it returns an invalid reference.
		/// <br />
		/// <br />
		/// These derived type serializers have this special method to TryCreateMonikerInstance instead of CreateMonikerInstance because relationship monikers can't be used to serialize instances.
		/// TryCreateMonikerInstance method is meant for monikers to "moniker instances" of derived relationships that have been auto-generated.
		/// When we encounter a relationship moniker, it is possible that the moniker refers to an unexpected derived relationship or a previously-serialized relationship based on an older version of
		/// the domain model.
		/// So, we need to account for these scenario by doing TryCreateMonikerInstance which checks the actual tag in the file and attempts to find a derived serializer to deserialize with. 
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">
		/// The XmlReader to read from.  The reader should be at the XML element that corresponds to this element or any of its derived elements.
		/// If the element should not be created, the reader should remain at the position where it was passed in.
		/// </param>
		/// <param name="sourceRolePlayer">The source role player instance.</param>
		/// <param name="relDomainClassId">The DomainClass Id to look up the right DomainClassXmlSerializer that should be used to handle the target role reference.</param>
		/// <param name="partition">Partition where new instance will be created.</param>
		/// <returns>An actual instance of this relationship or one of its derived classes.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			
			Debug.Assert(reader != null);
			if ((reader == null))
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(sourceRolePlayer != null);
			if ((sourceRolePlayer == null))
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}

			Debug.Assert(partition != null);
			if ((partition == null))
			{
				throw new ArgumentNullException("partition");
			}

			Moniker createdMoniker = null;
			
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				#region Create the moniker of this class or its derived classes
				
				// Determine the XML element name corresponding to this class
				string className = reader.LocalName;
				
				// Try to create an instance of this class
				if (string.Compare(className, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of the derived relationship class and use that instead
					// It is possible that the moniker specifies the tag of a non-aggregrate className, which the method sorts out.
					createdMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Try to create an instance of derived classes, if we don't yet have a map of derived classes
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					
					Debug.Assert(derivedClassMonikers != null);
					
					// Map the XML element name to the derived class so we don't need to go through all the serializers to find one that will handle the element
					DomainClassInfo derivedDomainClass = null;
					if (derivedClassMonikers.TryGetValue(className, out derivedDomainClass) && derivedDomainClass != null)
					{
						NamespaceHasInterfacesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as NamespaceHasInterfacesSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");

						createdMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
				
				#endregion
				
				break;
			}
			
			return createdMoniker;
		}
		
		/// <summary>
		/// Create a relationship moniker instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader" /> from which to read the XML representation of the element.</param>
		/// <param name="sourceRolePlayer">The source role player instance.</param>
		/// <param name="relDomainClassId">The DomainClass Id to look up the right DomainClassXmlSerializer that should be used to handle the target role reference.</param>
		/// <param name="partition">Partition where new instance will be created.</param>
		/// <returns>A relationship instance moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Construct derived classes moniker map so we can look up the proper derived moniker class based on the moniker tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			// Iterate all derived classes and build a map between the moniker tag name and class, so we can look it up easier later
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(NamespaceHasInterfaces.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedSerializer != null)
					{
						string derivedXmlMonikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedXmlMonikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(derivedXmlMonikerTagName));
							derivedClassMonikers.Add(derivedXmlMonikerTagName, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion
		
		#region WriteMoniker Methods

		/// <summary>
		/// <see cref="DomainRelationshipXmlSerializer.WriteMoniker" />
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to serialize as a moniker.</param>
		/// <param name="writer">The XmlWriter to write to.  The writer should be positioned at the location where the element should be serialized.</param>
		/// <param name="sourceRolePlayer">The source role player that can own this element.</param>
		/// <param name="relSerializer">The proper serializer to serialize the target role reference.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "NamespaceHasInterfaces");
		}
		
		#endregion

		#region Write Methods

		/// <summary>
		/// Writes the XML Representation of the element instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to write to.  The writer should be positioned at the location where the element should be serialized.</param>
		/// <param name="rootElementSettings">The XML element settings affecting the element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Default implementation. Serializes instance properties as attributes of the XML element for the instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		
		/// <summary>
		/// Default implementation. Serializes instance properties and child elements as nested XML elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion

		#region CalculateQualifiedName

		/// <summary>
		/// Calculate the qualified name of the source role.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory the DomainClassXmlSerializer that I'm using should use to do what it's doing. </param>
		/// <param name="element">The element to write to file.</param>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if ((directory == null))
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if ((element == null))
			{
				throw new ArgumentNullException("element");
			}

			NamespaceHasInterfaces instance = element as NamespaceHasInterfaces;
			Debug.Assert(instance != null, "Expecting an instance of NamespaceHasInterfaces!");
		
			Namespace player = instance.Namespace;
			if (player != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(player.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + player.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, player);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion

		#region GetMonikerQualifier

		/// <summary>
		/// Calculate the moniker qualifier of the source role.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory the DomainClassXmlSerializer that I'm using should use to do what it's doing. </param>
		/// <param name="element">The element to write to file.</param>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if ((directory == null))
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if ((element == null))
			{
				throw new ArgumentNullException("element");
			}

			NamespaceHasInterfaces instance = element as NamespaceHasInterfaces;
			Debug.Assert(instance != null, "Expecting an instance of NamespaceHasInterfaces!");
		
			Namespace player = instance.Namespace;
			if (player != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(player.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + player.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, player);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion

		#region SerializesId Property

		/// <summary>
		/// True if the id of NamespaceHasInterfaces instances is serialized.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return false;
			}
		}
		#endregion
		
		#region UsesFullForm Property

		/// <summary>
		/// True to use full form to serialize.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion
	}
	#endregion
}
