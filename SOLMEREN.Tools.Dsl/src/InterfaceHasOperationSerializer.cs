using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	public class InterfaceHasOperationSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		public InterfaceHasOperationSerializer()
		{
		}
		/// <summary>
		/// The xml tagname to be used for serialization.
		/// </summary>

		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "interfaceHasOperation";
			}
		}

		/// <summary>
		/// Tag name for element moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get { return string.Empty; }
		}

		/// <summary>
		/// The moniker attribute for monikers to this Element/Property.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get
			{
				return "";
			}
		}

		/// <summary>
		/// The method called to read an instance from the xml document.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element instance.</param>
		/// <param name="reader">The Xml document's reader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Read through all attribute value pairs and set the appropriate properties
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// Now read the role players of the target roles for the relationship
				if (reader.IsEmptyElement) // If we have an empty element, no point trying to read elements.
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceHasOperation");
				}
				else
				{
					SerializationUtilities.SkipToFirstChild(reader);
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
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
		/// Method called to read the Target Role from an Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The relationship instance.</param>
		/// <param name="reader">The Xml document's reader.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			ModelElement	targetRolePlayer = null;
			DomainClassXmlSerializer   targetRolePlayerSerializer;

			targetRolePlayerSerializer = serializationContext.Directory.GetSerializer( InterfaceOperation.DomainClassId);
			Debug.Assert( targetRolePlayerSerializer != null, "Cannot find serializer for InterfaceOperation!");

			while( !serializationContext.Result.Failed &&
                    !reader.EOF &&
					  reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				//	if it's the target role
				targetRolePlayer = targetRolePlayerSerializer.TryCreateInstance( serializationContext, reader, element.Partition);
				if( targetRolePlayer != null)
				{
					DomainRoleInfo.SetRolePlayer( element as ElementLink,
						 InterfaceHasOperation.OperationDomainRoleId, targetRolePlayer);
					DomainClassXmlSerializer serializer;
					serializer = serializationContext.Directory.GetSerializer( targetRolePlayer.GetDomainClass().Id);
					Debug.Assert( serializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					serializer.Read( serializationContext, targetRolePlayer, reader);
					break;
				}
				else
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip( reader);
				}
			}

			//	if no subelement was found for the target role
			if( targetRolePlayer == null)
			{
                SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceHasOperation");
			}
		}

		/// <summary>
		/// Method called to read the xml properties, which are encoded as xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The relationship instance.</param>
		/// <param name="reader">The Xml document's reader.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Method called to read the xml child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The relationship instance.</param>
		/// <param name="reader">The Xml document's reader.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
		}

		/// <summary>
		/// Creates an instance of a relationship, or an instance of a class that derived from that relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">The Xml document's reader.</param>
		/// <param name="partition">The partition that the model element should belong to.</param>
		/// <returns>Returns an instance of a relationship, or an instance of a class that derived from that relationship; null if we could not instantiate an element from the specified element.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Creates an instance of a class that derived from this relationship using the specified reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">The Xml document's reader.</param>
		/// <param name="partition">The partition that the model element should belong to.</param>
		/// <returns>Returns an instance of a relationship; null if we could not instantiate an element from the specified element.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Creates an instance of a relationship, or an instance of a class that derived from that relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">The Xml document's reader.</param>
		/// <param name="partition">The partition that the model element should belong to.</param>
		/// <param name="derivedTypesOnly">Only instantiate an instance of a type that derives from this relationship; do not allow this relationship.</param>
		/// <returns>Returns an instance of a relationship, or an instance of a class that derived from that relationship; null if we could not instantiate an element from the specified element.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement result = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (!derivedTypesOnly && string.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					//	instantiate an instance of this relationship
					result = CreateInstance( serializationContext, reader, partition);
				}
				else
				{
					if( derivedClasses == null)
						//	construct a lookup table to derived classes, for better performance
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo domainClassInfo = null;
					if( derivedClasses.TryGetValue( tagName, out domainClassInfo) && domainClassInfo != null)
					{
						//	instantiate an instance of a type that derived from this relationship
						InterfaceHasOperationSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as InterfaceHasOperationSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						result = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Creates an instance of a New relationship
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">The Xml reader</param>
		/// <param name="partition">The partition where the new element is made to reside.</param>
		/// <returns>The instance</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			Partition p = partition;
			RoleAssignment[] assignments = new RoleAssignment[2];
			assignments[0] = RoleAssignment.CreatePlaceholderRoleAssignment(InterfaceHasOperation.InterfaceDomainRoleId);
			assignments[1] = RoleAssignment.CreatePlaceholderRoleAssignment(InterfaceHasOperation.OperationDomainRoleId);
			return new InterfaceHasOperation(p, assignments);
		}

	    /// <summary>
	    /// Constructs a lookup table to derived classes, for better performance
	    /// </summary>
	    private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
	    {
	        Debug.Assert(this.derivedClasses == null);
	        this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
	        DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceHasOperation.DomainClassId);
	        Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
	        ReadOnlyCollection<DomainClassInfo> allDerived = domainClassInfo.AllDescendants;
	        if (allDerived != null)
	        {
	            foreach (DomainClassInfo current in allDerived)
	            {
	                Type domainImplType = current.ImplementationClass;
	                if (!domainImplType.IsAbstract)
	                {
	                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(current.Id);
	                    if (serializer != null)
	                    {
	                        string xmlTagName = serializer.XmlTagName;
	                        if (!String.IsNullOrEmpty(xmlTagName))
	                        {
	                            Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
	                            derivedClasses.Add(xmlTagName, current);
	                        }
	                    }
	                }
	            }
	        }

	    }

	    /// <summary>
		/// The method called to create a moniker from the xml document. Monikers are used to establish
		/// references among the elements in the xml document.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">The Xml document's reader.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The class id of the relationship.</param>
		/// <param name="partition">The partition on which the created element resides.</param>
		/// <returns></returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);

			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					//	instantiate a Moniker specified in this element
					result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						//	construct a lookup table to derived classes, for better performance
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo domainClassInfo = null;
					if (derivedClassMonikers.TryGetValue(tagName, out domainClassInfo) && domainClassInfo != null)
					{
						//	instantiate a Moniker specified in element of a type that derived from this relationship
						InterfaceHasOperationSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as InterfaceHasOperationSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Creates a Moniker instance from the xml, for this Relationship type only.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">The Xml document's reader.</param>
		/// <param name="sourceRolePlayer">The source role player.</param>
		/// <param name="relDomainClassId">The class id of the relationship.</param>
		/// <param name="partition">The partition on which the created element resides.</param>
		/// <returns>The moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// InterfaceHasOperation does not support monikers.
			throw new NotSupportedException();
		}

	    /// <summary>
	    /// Constructs a lookup table to monikers of derived relationships, for better performance
	    /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
	    {
	        Debug.Assert(this.derivedClassMonikers == null);
	        this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
	        DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceHasOperation.DomainClassId);
	        Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
	        ReadOnlyCollection<DomainClassInfo> allDerived = domainClassInfo.AllDescendants;
	        if (allDerived != null)
	        {
	            foreach (DomainClassInfo current in allDerived)
	            {
	                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(current.Id);
	                if (serializer != null)
	                {
	                    string monikerTagName = serializer.MonikerTagName;
	                    if (!String.IsNullOrEmpty(monikerTagName))
	                    {
	                        Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
	                        derivedClassMonikers.Add(monikerTagName, current);
	                    }
	                }
	            }
	        }

	    }

	    #region Serialization


		/// <summary>
		/// Serializes an instance of a Relationship Moniker into the xml writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element instance.</param>
		/// <param name="writer">The Xml document's writer.</param>
		/// <param name="sourceRolePlayer">The source role player of the relationship.</param>
		/// <param name="relSerializer">The serializer that requested for the moniker to be produced.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "InterfaceHasOperation");
		}

		/// <summary>
		/// Serializes an instance of this relationship into the xml writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element instance.</param>
		/// <param name="writer">The Xml document's writer.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// InterfaceHasOperation is not serialized as a root element.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Serializes key properties as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XML document's writer.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}

		/// <summary>
		/// Serializes an instance of this model element into the xml writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The model element instance.</param>
		/// <param name="writer">The Xml document's writer.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}

		#endregion

		#region Methods that can be called to get information about the serializer.
		/// <summary>
		/// Given the supplied directory containing serializers for all classes, the method calculates a fully qualified name for the supplied element. 
		/// The fully qualified name is typically a combination of the namespace of the element and its name. The implementation of this method can be 
		/// used to obtain a qualified name for the element for use as its moniker.
		/// </summary>
		/// <param name="directory">Directory containing the information about serializers of all elements. The method can be used to 
		/// obtain the serializer of the base class using the ClassId.</param>
		/// <param name="element">The element for which we need to calculate a qualified name.</param>
		/// <returns>A fully qualified name for the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			InterfaceHasOperation relElement = element as InterfaceHasOperation;
			Debug.Assert(relElement != null, "Expecting an instance of InterfaceHasOperation!");
			ModelElement rolePlayer = relElement.Interface;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Calculates the qualified name of the Model the supplied element belongs to. The method can also be used to obtain the qualified 
		/// name of the element itself. The qualified name is prefix so that moniker of the element is uniquely identifiable from a moniker
		/// that is not from this model.
		/// </summary>
		/// <param name="directory">Directory containing the information about serializers of all elements. The method can be used to 
		/// obtain the serializer of the base class using the ClassId.</param>
		/// <param name="element">The element for which we need to calculate the qualifier.</param>
		/// <returns>A qualifier for the element.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			InterfaceHasOperation relElement = element as InterfaceHasOperation;
			Debug.Assert(relElement != null, "Expecting an instance of InterfaceHasOperation!");
			ModelElement rolePlayer = relElement.Interface;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayer);
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// SerializesId is used to determine if the Class is serialized using its 
		/// id attribute or as child element
		/// </summary>
		public override bool SerializesId
		{
			get { return false; }
		}

		/// <summary>
		/// Indicates whether this element is serialized using its fully qualified form or 
		/// using is local name.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}
		#endregion
    }
}
