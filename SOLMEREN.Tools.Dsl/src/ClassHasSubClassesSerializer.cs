using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
namespace SOLMEREN.Tools.Dsl
{
	public class ClassHasSubClassesSerializer : global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// ClassHasSubClasses serializer.
		/// </summary>
		public ClassHasSubClassesSerializer() : base()
		{
		}
		#endregion
		#region XML Constants
        /// <summary>
        /// The XmlTagName for DomainRelationship.
        /// </summary>
        public override string XmlTagName
		{
		    [DebuggerStepThrough]
		    get
		    {
		        return "classHasSubClasses";
		    }
		}

        /// <summary>
        /// ClassHasSubClasses is not monikerizable
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// ClassHasSubClasses is not monikerizable
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                return string.Empty;
            }
        }
        #endregion

#region ClassHasSubClasses Serialization/Deserialization

		#region Reading
        /// <summary>
        /// Reads the next element from the reader, and sets the properties of the given element.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The instance of the element to set.</param>
        /// <param name="reader">The xml reader.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(null != serializationContext);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(null != element);
            if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(null != reader);
            if (reader == null) throw new ArgumentNullException("reader");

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
                            // We've got something that we don't know about this.
                            // We'll report it as unexpected and skip it.
                            SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    // No child element was defined.  This means we're dealing with a
                    // dangling relationship.
                    SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasSubClasses");
                }
            }
            SerializationUtilities.Skip(reader);
        }


        /// <summary>
        /// Reads the target role from the role player
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The instance of the element to set.</param>
        /// <param name="reader">The xml reader.</param>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(null != serializationContext);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(null != element);
            if (element == null) throw new ArgumentNullException("element");
            Debug.Assert(null != reader);
            if (reader == null) throw new ArgumentNullException("reader");

            Moniker roleMoniker = null;
            // The target role must be of domain class Class or one of its concrete subclasses.
            DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(global::SOLMEREN.Tools.Dsl.ClassBase.DomainClassId);
            Debug.Assert(null != targetSerializer, "Cannot find serializer for Class!");
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                roleMoniker = targetSerializer.TryCreateMonikerInstance(
                                serializationContext,
                                reader,
                                ((ClassHasSubClasses)element).Superclass, // the role player is the related element
                                ClassHasSubClasses.DomainClassId, // the domainClass id for this relationship
                                element.Partition);
                if (roleMoniker != null)
                {
                    DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, ClassHasSubClasses.SubclassDomainRoleId, roleMoniker);
                    SerializationUtilities.Skip(reader);
                    break;
                }

                SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);// keep going, but remember that there was a bad element
                SerializationUtilities.Skip(reader);
            }

            if (roleMoniker == null)
            {
                // No child element was defined.  This means we're dealing with a
                // dangling relationship.
                SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ClassHasSubClasses");
            }
        }

        /// <summary>
        /// This method gets called when an unknown attribute is encountered on the relationship.
        /// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{}

        /// <summary>
        /// This method gets called when an unknown element is encountered on the relationship.
        /// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{}

		/// <summary>
		/// Deserializes a string to an instance of the given partition.
		/// Handles the class hierarchy rooted at this class.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(null != reader);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(null != partition);
			if (partition == null) throw new ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// This method gets called when a new instance of a class hierarchy rooted at this
		/// serializer is created. Both model and diagram parts are handled by the same serializer.
		/// Subclasses may override this method to alter the type of instance that gets created.
		/// </summary>
		/// <returns>Derived types should create the appropriate type of ElementLink. A Diagram element is also appropriate.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(null != reader);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(null != partition);
			if (partition == null) throw new ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}

        /// <summary>
        /// Internal worker method that creates an instance of the appropriate type or returns null if
        /// the Xml element cannot be deserialized by this serializer. If the derivedTypesOnly parameter
        /// is set only create derived elements, otherwise construct an element of the current type if
        /// the tag name matches.
        /// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				if (!derivedTypesOnly &&
					string.Compare(name, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Handle deserialization of the derived element domain classes
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != derivedClasses);
					DomainClassInfo newElementDomainClass = null;
					if (derivedClasses.TryGetValue(name, out newElementDomainClass)
						&& null != newElementDomainClass)
					{
						// This tag name belongs to a derived type.
						ClassHasSubClassesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(newElementDomainClass.Id) as ClassHasSubClassesSerializer;
						Debug.Assert(null != derivedSerializer, string.Concat("Cannot find serializer for ", newElementDomainClass.Name, "!"));
						newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Create the in-memory representation for the model element.  If the element is read from within a containment create role
		/// role assignments, otherwise its partition is in the containing resource.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Partition elementPartition = partition;
			RoleAssignment[] roleAssignments = new RoleAssignment[]
			{
				// Create placeholder role assignments for the forward roles.
				RoleAssignment.CreatePlaceholderRoleAssignment(ClassHasSubClasses.SuperclassDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(ClassHasSubClasses.SubclassDomainRoleId),
			};

			// Use the role assignments to create the new element.
			// Don't call ModelElement.Create, as placeholder role assignments
			// confuse generated code.
			return new ClassHasSubClasses(elementPartition, roleAssignments);
		}


        /// <summary>
        /// Finds and instantiates any ClassHasSubClasses derived types.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    	{
            // Construct the derived classes lookup table
			Debug.Assert(null == derivedClasses);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ClassHasSubClasses.DomainClassId);
			Debug.Assert(null != domainClass, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedDomainClasses = domainClass.AllDescendants;
			if (null != allDerivedDomainClasses)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerivedDomainClasses)
				{
					// Ignore the abstract members of the hierarchy
					Type derivedDomainClassType = derivedDomainClass.ImplementationClass;
					if (!derivedDomainClassType.IsAbstract)
					{
				        DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (null != derivedSerializer)
						{
							string derivedTag = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedTag))
							{
								Debug.Assert(!derivedClasses.ContainsKey(derivedTag));
								derivedClasses.Add(derivedTag, derivedDomainClass);
							}
						}
					}
				}
			}
        }

        /// <summary>
        /// Deserializes a string to create a moniker instance. Handles the class hierarchy rooted at this class.
        /// Throws the ArgumentNullException if any of arguments is null.
        /// </summary>

		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(null != reader);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(null != sourceRolePlayer);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(null != partition);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker newMonikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				if (string.Compare(name, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Handle the base element directly for optimization
					newMonikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Handle deserialization of the derived element monikers
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != derivedClassMonikers);
					DomainClassInfo newElementDomainClass = null;
					if (derivedClassMonikers.TryGetValue(name, out newElementDomainClass)
						&& null != newElementDomainClass)
					{
						// This tag name belongs to a derived type.
						ClassHasSubClassesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(newElementDomainClass.Id) as ClassHasSubClassesSerializer;
						Debug.Assert(null != derivedSerializer, string.Concat("Cannot find serializer for ", newElementDomainClass.Name, "!"));
						newMonikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMonikerInstance;
		}

		/// <summary>
		/// ClassHasSubClasses is not monikerizable, so no moniker instance can be created.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            throw new NotSupportedException();
		}


        /// <summary>
        /// Finds and instantiates any ClassHasSubClasses Moniker derived types.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Construct the derived classes lookup table
			Debug.Assert(null == derivedClassMonikers);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(ClassHasSubClasses.DomainClassId);
			Debug.Assert(null != domainClass, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedDomainClasses = domainClass.AllDescendants;
			if (null != allDerivedDomainClasses)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerivedDomainClasses)
				{
					// Include both the abstract and non-abstract members of the hierarchy
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (null != derivedSerializer)
					{
						string derivedTag = derivedSerializer.MonikerTagName;
						// MonikerTagName can be empty for derived classes
						if (!string.IsNullOrEmpty(derivedTag))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(derivedTag));
							derivedClassMonikers.Add(derivedTag, derivedDomainClass);
						}
					}
				}
			}
        }

        /// <summary>
        /// This method creates bare monikers, monikers without element deserialized in the monikerizable relationship context.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The instance of the element (ignored).</param>
        /// <param name="writer">The xml writer.</param>
        /// <param name="sourceRolePlayer">The rolePlayer for the source role.</param>
        /// <param name="relSerializer">The relationship serializer.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // ClassHasSubClasses is not monikerizable
            SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ClassHasSubClasses");
        }
        #endregion

		#region Writing
        /// <summary>
        /// Writes an element to the writer as a complete Xml element including its children elements.
        /// </summary>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            throw new NotSupportedException();
		}

		/// <summary>
		/// Serializes the properties and child elements of 'element' using 'writer' for deserializing this instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of the element to serialize.</param>
		/// <param name="writer">The xml writer.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{}

		/// <summary>
		/// Serializes child elements
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of the element to serialize.</param>
		/// <param name="writer">The xml writer.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{}
        #endregion

		#region Qualified Name calculation and Moniker handling/calculation
        /// <summary>
        /// Calculate the qualified name for the input element using the serializer directory, if necessary. Calculating
        /// the qualified name does not require a serialization context. Calculate the moniker for source role if necessary.
        /// </summary>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(null != element);
			if (element == null) throw new ArgumentNullException("element");
			// Assert if this is not an instance of a relationship class
			ClassHasSubClasses relationshipElement = element as ClassHasSubClasses;
			Debug.Assert(relationshipElement != null, "Expecting an instance of ClassHasSubClasses!");
			// Delegate to the serializer of the source role player to create the moniker
			ModelElement rolePlayer = relationshipElement.Superclass;
			if (null != rolePlayer)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(null != rolePlayerSerializer, string.Concat("Cannot find serializer for ", rolePlayer.GetDomainClass().Name, "!"));
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}

        /// <summary>
        /// Delegates to the serializer of the source role player to create a moniker. Calculating
        /// the moniker qualifier does not require a serialization context.
        /// </summary>
        /// <param name="directory">The serialization directory.</param>
        /// <param name="element">A model element.</param>
        /// <returns>Moniker qualifier.</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(null != directory);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(null != element);
            if (element == null) throw new ArgumentNullException("element");
            // Assert if this is not an instance of a relationship class
            ClassHasSubClasses relationshipElement = element as ClassHasSubClasses;
            Debug.Assert(relationshipElement != null, "Expecting an instance of ClassHasSubClasses!");
            // Delegate to the serializer of the source role player to create the moniker
            ModelElement rolePlayer = relationshipElement.Superclass;
            if (null != rolePlayer)
            {
                DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
                Debug.Assert(null != rolePlayerSerializer, string.Concat("Cannot find serializer for ", rolePlayer.GetDomainClass().Name, "!"));
                return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayer);
            }
            return string.Empty;
        }

		/// <summary>
		/// Monikerize the reference to construct a moniker from a moniker string created by MonikerizeReferences
		/// </summary>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(null != sourceElement);
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Class, "Expecting an instance of Class!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString)) throw new ArgumentNullException("monikerString");
			Debug.Assert(null != store);
			if (store == null) throw new ArgumentNullException("store");

			MonikerKey monikerKey = null;
			if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// We will be able to resolve the fully qualified moniker.
				monikerKey = new MonikerKey(monikerString, ClassHasSubClasses.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer sourceRolePlayerSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(null != sourceRolePlayerSerializer, string.Concat("Cannot find serializer for ", sourceElement.GetDomainClass().Name, "!"));
				string sourceRoleMonikerQualifier = sourceRolePlayerSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceRoleMonikerQualifier, monikerString), ClassHasSubClasses.DomainClassId, domainClassId, store);
			}
			return new Moniker(monikerKey, store);
		}

        /// <summary>
        /// Create the serialized value of a reference from a target element and its containing roleplayer, into a monikerString suitable for use in MonikerizeReference
        /// </summary>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			Debug.Assert(null != serializationContext);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(null != sourceElement);
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Class, "Expecting an instance of Class!");
			Debug.Assert(null != targetElement);
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is Class, "Expecting an instance of Class!");

			DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(null != targetRolePlayerSerializer, string.Concat("Cannot find serializer for ", targetElement.GetDomainClass().Name, "!"));
			string serializedValue = targetRolePlayerSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetRoleQualifier = targetRolePlayerSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(targetRoleQualifier))
			{
				DomainClassXmlSerializer sourceRolePlayerSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(null != sourceRolePlayerSerializer, string.Concat("Cannot find serializer for ", sourceElement.GetDomainClass().Name, "!"));
				string sourceRoleQualifier = sourceRolePlayerSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				if (string.Compare(targetRoleQualifier, sourceRoleQualifier, StringComparison.CurrentCulture) == 0)
				{
					// Both role players share the same qualifier, so strip it from the serialized value.
					Debug.Assert(serializedValue.StartsWith(targetRoleQualifier + "/", StringComparison.CurrentCulture));
					string newSerializedValue = serializedValue.Substring(targetRoleQualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(newSerializedValue))
					{
						serializedValue = newSerializedValue;
					}
				}
			}
			return serializedValue;
		}
        #endregion
		#region Properties
        /// <summary>
        /// This class id is not serialized since it is fixed.
        /// </summary>
		public override bool SerializesId
		{
			get
			{
				return false;
			}
		}
        /// <summary>
        /// This type does not require full form.
        /// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion
		#region Serializer and Deserializer Variables
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
#endregion
	}
}
