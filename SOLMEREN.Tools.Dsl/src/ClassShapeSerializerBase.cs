namespace SOLMEREN.Tools.Dsl
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Xml;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    
    /// <summary>
    /// The DomainClassXmlSerializer for the ClassShapeBase class.
    /// </summary>
    public abstract class ClassShapeSerializerBase : CompartmentShapeSerializer
    {
        /// <summary>
        /// Lookup table of derived classes, indexed by their XML tag names.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;

        /// <summary>
        /// Lookup table of derived classes, indexed by their moniker tag names.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Initializes a new instance of <see cref="ClassShapeSerializerBase"/>.
        /// </summary>
        protected ClassShapeSerializerBase()
        {
        }
        
        /// <summary>
        /// Gets the tag name to use when serializing domain instances of this class.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough()]
            get { return "classShape"; }
        }
        
        /// <summary>
        /// Gets the tag name to use when serializing <see cref="Moniker"/> instances
        /// for this class.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough()]
            get { return "classShapeMoniker"; }
        }
        
        /// <summary>
        /// Gets the name of the attribute to use when serializing <see cref="Moniker"/>
        /// instances of this class.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough()]
            get { return "Id"; }
        }
        
        /// <summary>
        /// Read XML into an existing <see cref="ModelElement"/>.
        ///
        /// The reader is required to be positioned on the opening tag for
        /// <see cref="ModelElement"/>. After the call to this method, regardless
        /// of success or failure, the reader will be positioned just after the
        /// closing tag for <see cref="DomainClassXmlSerializer.XmlTagName"/>.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">That element into which the instance data is read.
        /// This should be an instance of the DomainClass associated with this serializer.
        /// </param>
        /// <param name="reader">The XmlReader to be used for reading.</param>
        
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            Debug.Assert(element != null);
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            Debug.Assert(reader != null);
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
    
            // Deserialize the properties of this DomainClass, from attributes in
            // the opening tag.
            ReadPropertiesFromAttributes(serializationContext, element, reader);

            // Deserialize the roles that are properties of this DomainClass, from elements.
            // This also handles this DomainClass's base classes.
            if (!serializationContext.Result.Failed)
            {
                // if an empty element, we do not need to read the rest of the XML for this element.
                if(!reader.IsEmptyElement)
                {
                    SerializationUtilities.SkipToFirstChild(reader);
                    while (!serializationContext.Result.Failed &&
                        !reader.EOF &&
                        reader.NodeType == XmlNodeType.Element)
                    {
                        ReadElements(serializationContext, element, reader);
                        if (!serializationContext.Result.Failed &&
                            !reader.EOF &&
                            reader.NodeType == XmlNodeType.Element)
                        {
                            SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
    
            // Move past the closing tag of this element.
            SerializationUtilities.Skip(reader);
        }
        
        /// <summary>
        /// Attempts to create a new <see cref="ModelElement"/> given the opening tag.
        ///
        /// If the tag is the one of this class, an instance of this class is created;
        /// otherwise the serializer of a derived class with a matching tag is used.
        ///
        /// The reader is required to be positioned on the opening tag for <see cref="ModelElement"/>.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">The XmlReader to be used for reading.</param>
        /// <param name="partition">The partition in which the new instance will be created.</param>
        /// <returns><see cref="ModelElement"/>instance.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            Debug.Assert(reader != null);
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            Debug.Assert(partition != null);
            if (partition == null)
            {
                throw new ArgumentNullException("partition");
            }
    
            ModelElement element = null;
    
            // Check for a valid node.
            if (!serializationContext.Result.Failed &&
                !reader.EOF &&
                reader.NodeType == XmlNodeType.Element)
            {
                string tagName = reader.LocalName;
    
                // Can we create an instance of this class?
                if (String.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // Look for a derived class whose serializer uses this tag name.
                    // The lookup table is built the first time it is needed.
                    if (this.derivedClasses == null)
                    {
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Debug.Assert(this.derivedClasses != null);
                    DomainClassInfo derivedClass = null;
                    if (derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null)
                    {
                        ClassShapeSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassShapeSerializerBase;
                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
                        element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
    
            return element;
        }
        
        /// <summary>
        /// Create an instance of this domain class given the opening element.
        /// The Id attribute of the element gives the id of the new instance.
        /// </summary>
        /// <returns><see cref="ModelElement"/> instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            string guidValue = reader.GetAttribute("Id");
            Guid guid;
            try
            {
                if (guidValue == null)
                {
                    guid = Guid.NewGuid();
                    SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
                }
                else
                {
                    guid = new Guid(guidValue);
                }
                return new ClassShape(partition,
                    new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
            }
            catch (ArgumentNullException)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidValue);
            }
            catch (FormatException)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidValue);
            }
            catch (OverflowException)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidValue);
            }
            return null;
        }
        
        /// <summary>
        /// Prepares a lookup table of derived classes, indexed by the unique XML tag-names.
        /// We do this lookup only when needed, optimizing the time required to create the lookup table.
        /// Abstract derived classes are not included.
        /// </summary>
        /// <param name="serializationContext">SerializationContext.</param>
        /// <param name="domainDataDirectory">DomainDataDirectory</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
    
            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(ClassShapeBase.DomainClassId);
            Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
            if (derivedClasses != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    Type implementationClass = derivedClass.ImplementationClass;
                    if (!implementationClass.IsAbstract)
                    {
                        DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                        if (derivedClassSerializer != null)
                        {
                            string derivedClassTag = derivedClassSerializer.XmlTagName;
                            // Skip sub-classes whose serializer has no tag name.
                            if (!string.IsNullOrEmpty(derivedClassTag))
                            {
                                Debug.Assert(!this.derivedClasses.ContainsKey(derivedClassTag));
                                this.derivedClasses.Add(derivedClassTag, derivedClass);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attempts to create a <see cref="Moniker"/> given the opening tag.
        /// If the tag is the moniker tag of this class, a moniker is created here;
        /// otherwise the serializer of a derived class with a matching moniker tag is used.
        /// </summary>
        /// <param name="serializationContext">Serialization Context</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">The source role player of the relationship.</param>
        /// <param name="relDomainClassId">The DomainRelationship ID.</param>
        /// <param name="partition">Partition in which ModelElement.Partition is assigned to.</param>
        /// <returns>A Moniker.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            Debug.Assert(reader != null);
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null)
            {
                throw new ArgumentNullException("sourceRolePlayer");
            }
            Debug.Assert(partition != null);
            if (partition == null)
            {
                throw new ArgumentNullException("partition");
            }
    
            Moniker moniker = null;

            // Check for a valid node.
            if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
            {
                string tagName = reader.LocalName;

                // Can we create an instance of this class?
                if (String.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Look for a derived class whose serializer uses this moniker tag name.
                    // The lookup table is built the first time it is needed.
                    if (this.derivedClassMonikers == null)
                    {
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Debug.Assert(this.derivedClassMonikers != null);
                    DomainClassInfo derivedClass = null;
                    if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null)
                    {
                        ClassShapeSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassShapeSerializerBase;
                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
                        moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return moniker;
        }

        /// <summary>
        /// Create an instance of a Moniker given the opening element.
        /// The moniker attribute holds the id of the referenced element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">sourceRolePlayer</param>
        /// <param name="relDomainClassId">relDomainClassId</param>
        /// <param name="partition">Partition</param>
        /// <returns>Moniker</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string monikerAttribute = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
            if (monikerAttribute == null)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }
            try
            {
                Guid monikerGuid = new Guid(monikerAttribute);

                // Normalize the id to its canonical form.
                monikerAttribute = monikerGuid.ToString("D", CultureInfo.CurrentCulture);
                Moniker moniker = new Moniker(new MonikerKey(monikerAttribute, relDomainClassId, ClassShapeBase.DomainClassId, partition.Store), partition.Store);
                moniker.Location = serializationContext.Location;
                IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
                if (xmlLineInfo != null)
                {
                    moniker.Line = xmlLineInfo.LineNumber;
                    moniker.Column = xmlLineInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerAttribute);
            }
            catch (OverflowException)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerAttribute);
            }
            return null;
        }
    
        /// <summary>
        /// Prepares a lookup table of derived classes, indexed by the unique XML moniker tag-names.
        /// We do this lookup only when needed, optimizing the time required to create the lookup table.
        /// </summary>
        /// <param name="serializationContext">SerializationContext.</param>
        /// <param name="domainDataDirectory">DomainDataDirectory</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(ClassShapeBase.DomainClassId);
            Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
            if (derivedClasses != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (derivedClassSerializer != null)
                    {
                        string derivedMonikerTag = derivedClassSerializer.MonikerTagName;
                        // Skip sub-classes whose serializer has no moniker tag name.
                        if (!string.IsNullOrEmpty(derivedMonikerTag))
                        {
                            Debug.Assert(!derivedClassMonikers.ContainsKey(derivedMonikerTag));
                            this.derivedClassMonikers.Add(derivedMonikerTag, derivedClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a moniker for a <see cref="ModelElement"/> of this type.
        ///
        /// The tag written is the one given by MonikerTagName, with the qualified name
        /// of the element in the attribute given by MonikerAttributeName.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">An <see cref="XmlWriter"/>to output to.</param>
        /// <param name="sourceRolePlayer">The role player on the other side of the DomainRelationship.</param>
        /// <param name="relSerializer">The serializer for the DomainRelationship.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            Debug.Assert(element != null);
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            Debug.Assert(writer != null);
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null)
            {
                throw new ArgumentNullException("sourceRolePlayer");
            }
            Debug.Assert(relSerializer != null);
            if (relSerializer == null)
            {
                throw new ArgumentNullException("relSerializer");
            }

            string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
            Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
            writer.WriteStartElement(this.MonikerTagName);
            writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the opening element, the version and id attributes, the properties as attributes,
        /// followed by the child elements.
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">An <see cref="XmlWriter"/>to output to.</param>
        /// <param name="rootElementSettings">A <see cref="RootElementSettings"/>object.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            Debug.Assert(element != null);
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            Debug.Assert(writer != null);
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
    
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
            else
                writer.WriteStartElement(XmlTagName);

            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
    
            WritePropertiesAsAttributes(serializationContext, element, writer);
            if (!serializationContext.Result.Failed)
            {
                WriteElements(serializationContext, element, writer);
            }
    
            writer.WriteEndElement();
        }
    
        
        /// <summary>
        /// Calculates the qualified name of a <see cref="ModelElement"/>, which is its id.
        /// This is the name used in the <see cref="Moniker"/>.
        /// </summary>
        /// <param name="directory">The associated DomainXmlSerializerDirectory of this serializer.</param>
        /// <param name="element">The ModelElement instance.</param>
        /// <returns>A <see cref="string"/> with the qualified name.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            Debug.Assert(element != null);
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
    
            ClassShape raw = element as ClassShape;
            Debug.Assert(raw != null, "Expecting an instance of ClassShape!");
            return raw.Id.ToString("D", CultureInfo.CurrentCulture);
        }
        
        /// <summary>
        /// Gets the package for this element type.
        /// </summary>
        /// <param name="directory">The associated <see cref="DomainXmlSerializerDirectory"/>.</param>
        /// <param name="element">The <see cref="ModelElement"/> whose package is required</param>
        /// <returns>Empty string, since no moniker qualifier is needed (a guid is unique).</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            Debug.Assert(element != null);
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return String.Empty;
        }

    }
}
