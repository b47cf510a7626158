/*
 * Reads and writes a Model as XML: a <model> element with Id, name and optional dslVersion
 * attributes, holding <namespaces> and <comments> sections. Loading starts at ReadRootElement,
 * which checks the version, may wrap the reader in a schema-validating reader, and then calls
 * Read. Read takes the attributes first and then the child sections, handing each child to the
 * serializer that the context's directory returns for its domain class. TryCreateInstance and
 * CreateInstance turn the Id attribute into the element's Guid, and monikers use the same Guid
 * text, so references written by WriteMoniker read back to the same key. Saving starts at
 * WriteRootElement and mirrors the read layout, and the loops check serializationContext.Result
 * before each step instead of throwing.
 */
namespace SOLMEREN.Tools.Dsl
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using Microsoft.VisualStudio.Modeling;

    /// <summary>
    /// DomainModel XmlSerializer for ModelSerializer.
    /// </summary>
	public class ModelSerializer : DomainClassXmlSerializer
	{
        #region Fields

        /// <summary>
        /// Cache that maps the XML tag names of non-abstract descendant domain classes of Model to
        /// their class info. It stays null until TryCreateInstance meets a tag other than
        /// XmlTagName, is built once by ConstructDerivedClassesLookupTable, and is then reused for
        /// the life of this serializer instance.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Lazily built cache of the same kind for moniker tag names, filled by
        /// ConstructDerivedClassMonikersLookupTable when TryCreateMonikerInstance meets a tag other
        /// than MonikerTagName.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #endregion Fields

        #region Constructors

		/// <summary>
        /// ModelSerializer Constructor.
        /// </summary>
		public ModelSerializer()
			: base()
		{
		}

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The XML tag name for a domain class.
        /// </summary>
        public override string XmlTagName
        {
            // Write writes this tag and TryCreateInstance compares reader.LocalName against it, so
            // saving and loading depend on the same value.
            [DebuggerStepThrough]
            get { return "model"; }
        }

        /// <summary>
        /// The XML tag name for a domain class moniker.
        /// </summary>
        public override string MonikerTagName
        {
            // WriteMoniker writes this tag for references to a model, and TryCreateMonikerInstance
            // matches it on load.
            [DebuggerStepThrough]
            get { return "modelMoniker"; }
        }

        /// <summary>
        /// The XML attribute name for a domain class moniker.
        /// </summary>
        public override string MonikerAttributeName
        {
            // Attribute that holds the Guid text of a referenced model: CreateMonikerInstance
            // reads it and WriteMoniker writes it. Its name is the same as the Id attribute that
            // Write puts on the model element itself.
            [DebuggerStepThrough]
            get { return "Id"; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads an element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to read.</param>
        /// <param name="reader">Xml reader.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Each argument is asserted, which stops debug builds, and also checked, so release
            // builds throw ArgumentNullException instead of failing later inside the read.
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            Debug.Assert(reader != null);
            if (null == reader) throw new ArgumentNullException("reader");

            // Attributes must be read while the reader still sits on the model's start tag,
            // because once it moves into a child, GetAttribute answers for that child instead.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            // If attribute reading failed the result, the children are not read, but the final
            // Skip below still runs.
            if (!serializationContext.Result.Failed)
            {
                // An empty <model/> has no content and no end tag, so the child loop is bypassed
                // entirely.
                if (!reader.IsEmptyElement)
                {
                    SerializationUtilities.SkipToFirstChild(reader);
                    // Known sections and unexpected elements take turns. ReadElements consumes any
                    // run of namespaces and comments sections and returns at the first other
                    // element, which is reported and skipped before the loop goes on. For example,
                    // <model><namespaces/><x/><comments>…</comments></model> reads namespaces,
                    // reports x, then reads comments. The loop ends at the end tag, at EOF, or
                    // once the result has failed.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        this.ReadElements(serializationContext, element, reader);
                        // Checked again after ReadElements, which may have consumed all remaining
                        // content and left the reader on the end tag, where nothing should be
                        // reported.
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            // Ignore unexpected elements
                            SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            // Skipping the unexpected element lets the next pass start at its
                            // following sibling instead of reporting the same element forever.
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }

            // Runs on every path, including failure and empty elements, so the caller always gets
            // the reader back after this final Skip.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Reads known domain properties that are serialized as attributes of the Xml domain element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to read.</param>
        /// <param name="reader">Xml reader.</param>
        protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // The cast is only asserted, so this method relies on callers passing a Model.
            Model model = element as Model;
            Debug.Assert(model != null, "Expecting an instance of Model");

            if (!serializationContext.Result.Failed)
            {
                string raw;
                raw = reader.GetAttribute("name"); // DomainModel/Model/@name
                // When the name attribute is missing, model.Name keeps its current value and no
                // message is raised, so name is optional in the file.
                if (raw != null)
                {
                    string propvalue;
                    // The raw text is unescaped and then converted. On failure,
                    // IgnoredPropertyValue is given the raw, still-escaped text, and Name is left
                    // unchanged.
                    if (SerializationUtilities.TryGetValue(SerializationUtilities.UnescapeXmlString(raw), out propvalue))
                    {
                        model.Name = propvalue;
                    }
                    else
                    {
                        SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), raw);
                    }
                }
            }
        }

        /// <summary>
        /// Deserializes properties and child elements that are written as elements within the Xml domain element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to read.</param>
        /// <param name="reader">Xml reader.</param>
        protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Model model = element as Model;
            Debug.Assert(model != null, "Expecting an instance of Model!");

            // ReadElements is the overridable step that Read calls on each pass; here it only
            // forwards to the static child reader while the reader is on an element.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                ReadChildElements(serializationContext, model, reader);
        }

        /// <summary>
        /// Deserialization of a child element within the Xml domain element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to read.</param>
        /// <param name="reader">Xml reader.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Not a user authored method.")]
        private static void ReadChildElements(SerializationContext serializationContext, Model element, XmlReader reader)
        {
            // Sections may appear in any order and may repeat, since each pass handles one whole
            // section element and then loops again.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                switch (reader.LocalName)
                {
                    // For a non-empty section, SkipToFirstChild moves into its content, the
                    // instance reader consumes the child elements, and Skip then moves on past the
                    // section. An empty <namespaces/> is simply skipped.
                    case "namespaces":
                        // DomainRole
                        if (!reader.IsEmptyElement)
                        {
                            SerializationUtilities.SkipToFirstChild(reader);
                            ModelSerializer.ReadModelHasNamespacesInstances(serializationContext, element, reader);
                            SerializationUtilities.Skip(reader);
                        }
                        else
                        {
                            SerializationUtilities.Skip(reader);
                        }
                        break;
                    // Handled exactly like the namespaces section, but its children go to
                    // ReadModelHasCommentsInstances.
                    case "comments":
                        // DomainRole
                        if (!reader.IsEmptyElement)
                        {
                            SerializationUtilities.SkipToFirstChild(reader);
                            ModelSerializer.ReadModelHasCommentsInstances(serializationContext, element, reader);
                            SerializationUtilities.Skip(reader);
                        }
                        else
                        {
                            SerializationUtilities.Skip(reader);
                        }
                        break;
                    // Returning leaves the reader on the unknown element, so Read reports it as
                    // unexpected and skips it. Skipping it here would lose that report.
                    default:
                        // Ignore unexpected elements
                        return;
                }
            }
        }


        /// <summary>
        /// Deserializes all instances of ModelHasNamespaces.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to read.</param>
        /// <param name="reader">Xml reader.</param>
        private static void ReadModelHasNamespacesInstances(SerializationContext serializationContext, Model element, XmlReader reader)
        {
            // Each child of <namespaces> is tried first in short form, as a Namespace element, and
            // then in long form, as a ModelHasNamespaces relationship element. WriteChildElements
            // writes the short form for links of exactly ModelHasNamespaces and the long form for
            // links of derived types.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
				DomainClassXmlSerializer Serializer = serializationContext.Directory.GetSerializer(Namespace.DomainClassId);
				Debug.Assert(Serializer != null, "Cannot find serializer for Namespace!");
				// A null result means the tag was not taken as a namespace, and the relationship
				// form is tried next.
				Namespace element0 = Serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Namespace;
				if (element0 != null)
				{
					// Adding the child to Namespaces links it to the model before its content is
					// read, so the child serializer fills an element that already has its parent.
					element.Namespaces.Add(element0);
					// The second lookup uses the created element's actual domain class, which may
					// be a subclass of Namespace with its own serializer.
					DomainClassXmlSerializer ChildSerializer = serializationContext.Directory.GetSerializer(element0.GetDomainClass().Id);
					Debug.Assert(ChildSerializer != null, "Cannot find serializer for " + element0.GetDomainClass().Name + "!");
					ChildSerializer.Read(serializationContext, (ModelElement)element0, reader);
				}
				else 
				{
					Type relType = typeof(ModelHasNamespaces);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer( ModelHasNamespaces.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for ModelHasNamespaces!");
					ModelHasNamespaces rel = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ModelHasNamespaces;
					if (rel != null)
					{
						// Only a link of exactly ModelHasNamespaces gets the
						// ExpectingShortFormRelationship message, because the writer emits only
						// the target for that type. Derived link types are read in this long form
						// without a message.
						if (rel.GetType() == relType)
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ModelHasNamespaces));
						}
						// The model end of the link comes from the enclosing element, not from the
						// file, and is set before the relationship's serializer reads the rest.
						DomainRoleInfo.SetRolePlayer(rel, ModelHasNamespaces.ModelDomainRoleId, element);
						DomainClassXmlSerializer RelChildSerializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
						Debug.Assert(RelChildSerializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
						RelChildSerializer.Read(serializationContext, (ModelElement)rel, reader);
					}
					else
					{
						// Ignore unexpected elements
						SerializationUtilities.Skip(reader);
					}
				}
			}
        }


        /// <summary>
        /// Deserializes all instances of ModelHasComments.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to read.</param>
        /// <param name="reader">Xml reader.</param>
        private static void ReadModelHasCommentsInstances(SerializationContext serializationContext, Model element, XmlReader reader)
        {
            // Same short-form-then-long-form scheme as ReadModelHasNamespacesInstances, applied to
            // the children of <comments>.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
				DomainClassXmlSerializer Serializer = serializationContext.Directory.GetSerializer(CommentBase.DomainClassId);
				Debug.Assert(Serializer != null, "Cannot find serializer for Comment!");
				// The serializer is looked up by CommentBase's class id, but the result is cast to
				// Comment. Anything created that is not a Comment becomes null here and is then
				// tried as a ModelHasComments relationship.
				Comment element0 = Serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Comment;
				if (element0 != null)
				{
					element.Comments.Add(element0);
					DomainClassXmlSerializer ChildSerializer = serializationContext.Directory.GetSerializer(element0.GetDomainClass().Id);
					Debug.Assert(ChildSerializer != null, "Cannot find serializer for " + element0.GetDomainClass().Name + "!");
					ChildSerializer.Read(serializationContext, (ModelElement)element0, reader);
				}
				else 
				{
					Type relType = typeof(ModelHasComments);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer( ModelHasComments.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for ModelHasComments!");
					ModelHasComments rel = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ModelHasComments;
					if (rel != null)
					{
						// The message is raised only for the exact ModelHasComments type, which
						// the writer normally emits in short form.
						if (rel.GetType() == relType)
						{
							SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(ModelHasComments));
						}
						// As with namespaces, the model end of the link is taken from the
						// enclosing element before the link's own serializer reads it.
						DomainRoleInfo.SetRolePlayer(rel, ModelHasComments.ModelDomainRoleId, element);
						DomainClassXmlSerializer RelChildSerializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
						Debug.Assert(RelChildSerializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
						RelChildSerializer.Read(serializationContext, (ModelElement)rel, reader);
					}
					else
					{
						// Ignore unexpected elements
						SerializationUtilities.Skip(reader);
					}
				}
			}
        }

        /// <summary>
        /// Deserialization of an instance of a domain class or one of its subclass instances.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="partition">Current partition.</param>
        /// <returns>An instance of the domain class.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Returns null rather than throwing when the result has already failed, when the
            // reader is not on an element, or when the tag matches neither this class nor any
            // known descendant.
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (null == reader) throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (null == partition) throw new ArgumentNullException("partition");

            ModelElement element = null;

            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string name = reader.LocalName;
                // An exact tag match creates a plain Model here. Any other tag goes through the
                // descendant table, so a tag registered for a subclass of Model is created by that
                // subclass's serializer.
                if (0 == String.Compare(name, XmlTagName, StringComparison.CurrentCulture))
                {
                    element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // The table is built once, on the first tag that does not match, from this
                    // partition's domain directory. Later calls reuse it whatever partition they
                    // pass.
                    if (null == derivedClasses)
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    Debug.Assert(derivedClasses != null);
                    DomainClassInfo derivedDomainClass = null;
                    if (derivedClasses.TryGetValue(name, out derivedDomainClass) && derivedDomainClass != null)
                    {
                        // Descendant serializers are expected to derive from ModelSerializer, so
                        // that the protected CreateInstance can be called on them through this
                        // type.
                        ModelSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ModelSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
                        element = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// Creates an instance of the proper class and initializes its Id.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="partition">Current partition.</param>
        /// <returns>A domain model element instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // The Id attribute is optional. Without it, a fresh Guid is made and MissingId is
            // reported, so the model still loads, but with a new identity.
            string idString = reader.GetAttribute("Id");
            Guid idOverride;
            try
            {
                if (idString == null)
                {
                    idOverride = Guid.NewGuid();
                    SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idOverride);
                }
                else
                {
                    // Guid(string) accepts the usual text forms, such as 32 hex digits with or
                    // without hyphens or braces. Malformed text raises FormatException, which is
                    // handled below.
                    idOverride = new Guid(idString);
                }
                // The Guid is assigned at construction through the Id property assignment, so the
                // element keeps the identity stored in the file.
                return new Model(
                    partition,
                    new PropertyAssignment(ElementFactory.IdPropertyAssignment, idOverride));
            }
            catch (ArgumentNullException)
            {
                // Each conversion failure reports InvalidPropertyValue with the raw text and
                // returns null, so the caller treats the element as not created.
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
        /// Construct dictionary that maps xml tag names of all derived types of ModelSerializer to the corresponding domain class.
        /// </summary>
        /// <param name="serializationContext">Current serialization context.</param>
        /// <param name="domainDataDirectory">domain model directory.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Runs at most once per instance, because TryCreateInstance calls it only while
            // derivedClasses is null.
            Debug.Assert(this.derivedClasses == null);

            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo myInfo = domainDataDirectory.GetDomainClass(Model.DomainClassId);
            Debug.Assert(myInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            // AllDescendants covers every level of subclass, not just direct children of Model.
            ReadOnlyCollection<DomainClassInfo> AllDescendants = myInfo.AllDescendants;
            if (AllDescendants != null)
            {
                foreach (DomainClassInfo domainClassInfo in AllDescendants)
                {
                    Type implType = domainClassInfo.ImplementationClass;
                    // Abstract classes cannot be instantiated, so their tags are left out of the
                    // creation table.
                    if (!implType.IsAbstract)
                    {
                        DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
                        // Descendants without a registered serializer, or with an empty tag name,
                        // are skipped. A duplicate tag only trips the assertion in debug builds,
                        // while Dictionary.Add throws ArgumentException for it in release builds.
                        if (childSerializer != null)
                        {
                            string childXmlTagName = childSerializer.XmlTagName;
                            if (!string.IsNullOrEmpty(childXmlTagName))
                            {
                                Debug.Assert(!this.derivedClasses.ContainsKey(childXmlTagName));
                                this.derivedClasses.Add(childXmlTagName, domainClassInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deserialization of an instance of a domain class or one of its subclass instances.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="sourceRolePlayer">Source ModelElement instance.</param>
        /// <param name="relDomainClassId">DomainRelationship class Id.</param>
        /// <param name="partition">Current partition.</param>
        /// <returns>An instance of Moniker.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (null == reader) throw new ArgumentNullException("reader");
            Debug.Assert(sourceRolePlayer != null);
            if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");
            Debug.Assert(partition != null);
            if (null == partition) throw new ArgumentNullException("partition");

            // Stays null unless one of the two branches below creates a moniker, so an unknown tag
            // yields null without a message.
            Moniker element = null;

            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string name = reader.LocalName;
                // Mirrors TryCreateInstance for references: the exact MonikerTagName creates a
                // moniker here, and other tags are looked up among the descendants' moniker tags.
                if (0 == String.Compare(name, MonikerTagName, StringComparison.CurrentCulture))
                {
                    element = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Built lazily on first use and kept for later calls, like derivedClasses.
                    if (null == derivedClassMonikers)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    Debug.Assert(derivedClassMonikers != null);
                    DomainClassInfo derivedDomainClass = null;
                    if (derivedClassMonikers.TryGetValue(name, out derivedDomainClass) && derivedDomainClass != null)
                    {
                        // As in TryCreateInstance, the descendant's serializer is expected to
                        // derive from ModelSerializer so that its protected CreateMonikerInstance
                        // is reachable.
                        ModelSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ModelSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
                        element = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return element;
        }

        /// <summary>
        /// Creates an instance of the proper class and initializes its Id.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="reader">Xml reader.</param>
        /// <param name="sourceRolePlayer">Source ModelElement instance.</param>
        /// <param name="relDomainClassId">DomainRelationship class Id.</param>
        /// <param name="partition">Current partition.</param>
        /// <returns>A domain model Moniker instance.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // The attribute text is unescaped before parsing. A null result is reported as
            // MissingMoniker and returns null without creating a moniker.
            string monikerString = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
            if (null == monikerString)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            try
            {
                // Parsing and reformatting normalise the text. For example, the braced form and
                // the 32-digit form without hyphens both become the lowercase hyphenated D form
                // that CalculateQualifiedName produces, so different spellings give the same key
                // text.
                Guid guid = new Guid(monikerString);
                monikerString = guid.ToString("D", CultureInfo.CurrentCulture);
                // The key combines the normalised Guid text, the relationship class id passed in,
                // and Model's class id, and the moniker is created in the partition's store.
                Moniker moniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, Model.DomainClassId, partition.Store), partition.Store);
                // The moniker records the file location and, when the reader supplies it, the line
                // and column of the reference.
                moniker.Location = serializationContext.Location;

                // Readers that do not implement IXmlLineInfo leave Line and Column unset.
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if (lineInfo != null)
                {
                    moniker.Line = lineInfo.LineNumber;
                    moniker.Column = lineInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                // An unparseable Guid is reported with the unescaped text and yields no moniker.
                SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
                return null;
            }
            catch (OverflowException)
            {
                SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
                return null;
            }
        }

        /// <summary>
        /// Construct dictionary that maps xml tag names of all derived types of ModelSerializer to the corresponding domain class.
        /// </summary>
        /// <param name="serializationContext">Current serialization context.</param>
        /// <param name="domainDataDirectory">domain model directory.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Built once, because TryCreateMonikerInstance calls it only while
            // derivedClassMonikers is null.
            Debug.Assert(this.derivedClassMonikers == null);
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo myInfo = domainDataDirectory.GetDomainClass(Model.DomainClassId);
            Debug.Assert(myInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> AllDescendants = myInfo.AllDescendants;
            if (AllDescendants != null)
            {
                // Unlike ConstructDerivedClassesLookupTable, there is no IsAbstract check here, so
                // an abstract descendant with a serializer and a non-empty moniker tag is
                // included.
                foreach (DomainClassInfo domainClassInfo in AllDescendants)
                {
                    DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
                    if (childSerializer != null)
                    {
                        string childMonikerTagName = childSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(childMonikerTagName))
                        {
                            // A duplicate moniker tag only trips the assertion in debug builds,
                            // while Add throws ArgumentException for it in release builds.
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(childMonikerTagName));
                            this.derivedClassMonikers.Add(childMonikerTagName, domainClassInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes a local role player as a moniker.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to write.</param>
        /// <param name="writer">XmlWriter instance.</param>
        /// <param name="sourceRolePlayer">Source ModelElement instance.</param>
        /// <param name="relSerializer">DomainRelationship serializer.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (null == writer) throw new ArgumentNullException("writer");
            Debug.Assert(sourceRolePlayer != null);
            if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");
            Debug.Assert(relSerializer != null);
            if (null == relSerializer) throw new ArgumentNullException("relSerializer");

            // The written Id is the model's Guid in D form, the same text CreateMonikerInstance
            // arrives at after normalising, so a written reference reads back to the same Guid
            // text.
            string monikerString = CalculateQualifiedName(serializationContext.Directory, element);
            Debug.Assert(!string.IsNullOrEmpty(monikerString));

            // Writes one empty element such as <modelMoniker Id="…"/>. sourceRolePlayer and
            // relSerializer are checked for null but play no part in the output.
            writer.WriteStartElement(MonikerTagName);
            writer.WriteAttributeString(MonikerAttributeName, monikerString);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes a model element to a stream.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to write.</param>
        /// <param name="writer">XmlWriter instance.</param>
        /// <param name="rootElementSettings">Custom settings for the root element (namespace and version).</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (null == writer) throw new ArgumentNullException("writer");

            // The namespace is applied only when it is non-empty, so a null or empty
            // SchemaTargetNamespace writes an unqualified <model>.
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
            else
                writer.WriteStartElement(XmlTagName);
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            // The Id is always written, so CreateInstance can restore the same Guid instead of
            // reporting MissingId and making a new one.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
            // Attributes must come before any child element, because XmlWriter cannot add
            // attributes to an element once its content has started.
            WritePropertiesAsAttributes(serializationContext, element, writer);
            // Children are skipped once the result has failed, but the start tag is still closed
            // below.
            if (!serializationContext.Result.Failed) {
                WriteElements(serializationContext, element, writer);
            }
            // The end element is written even after a failure, which keeps the writer's element
            // nesting balanced.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes all properties to the stream.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to write.</param>
        /// <param name="writer">XmlWriter instance.</param>
        protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            Model model = element as Model;
            Debug.Assert(model != null, "Expecting an instance of Model");

            // Nothing is written when the result has already failed.
            if (!serializationContext.Result.Failed) {
                {
                    // Inlined write: DomainModel/Model/@name
                    string value = model.Name;
                    if (!serializationContext.Result.Failed) {
                        // A null or empty name is left out. On read, a missing name attribute
                        // leaves Name as it was, so no empty attribute is ever produced.
                        if (!string.IsNullOrEmpty(value))
                            writer.WriteAttributeString("name", value);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes all elements to the stream.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to write.</param>
        /// <param name="writer">XmlWriter instance.</param>
        protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            Model model = element as Model;
            Debug.Assert(model != null, "Expecting an instance of Model!");

            // Child sections are written only while the result has not failed.
            if (!serializationContext.Result.Failed)
            {
                WriteChildElements(serializationContext, model, writer);
            }
        }

        /// <summary>
        /// Writes out child elements of the current element
        /// </summary>
        private static void WriteChildElements(SerializationContext serializationContext, Model element, XmlWriter writer)
        {
            // Sections are written namespaces first, then comments. A section appears only when it
            // has at least one link, so an empty collection writes no element, and that reads back
            // as nothing to add.
            DomainClassXmlSerializer ChildSerializer;
            {
                ReadOnlyCollection<ModelHasNamespaces> rels = ModelHasNamespaces.GetLinksToNamespaces(element);
                if (!serializationContext.Result.Failed && rels.Count > 0)
                {
                    writer.WriteStartElement("namespaces");

                    Type relType = typeof(ModelHasNamespaces);
                    foreach (ModelHasNamespaces rel in rels) 
                    {
                        // Once a failure is seen, no further links are written, but the section
                        // element is still closed below.
                        if (serializationContext.Result.Failed) break;
                        // Links of a derived relationship type are written whole by their own
                        // serializer, the long form. Links of exactly ModelHasNamespaces are
                        // written as the target Namespace only, the short form. These are the two
                        // forms ReadModelHasNamespacesInstances accepts.
                        if (rel.GetType() != relType)
                        {
                            ChildSerializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
                            Debug.Assert(ChildSerializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
                            ChildSerializer.Write(serializationContext, (ModelElement)rel, writer);
                        }
                        else
                        {
                            // In short form the link itself leaves no trace in the file; on read
                            // it is rebuilt by adding the target to Namespaces.
                            ModelElement target = rel.Namespace;
                            ChildSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
                            Debug.Assert(ChildSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
                            ChildSerializer.Write(serializationContext, target, writer);
                        }
                    }
                    writer.WriteEndElement();
                }
            }
            {
                ReadOnlyCollection<ModelHasComments> rels = ModelHasComments.GetLinksToComments(element);
                if (!serializationContext.Result.Failed && rels.Count > 0)
                {
                    writer.WriteStartElement("comments");

                    Type relType = typeof(ModelHasComments);
                    foreach (ModelHasComments rel in rels) 
                    {
                        if (serializationContext.Result.Failed) break;
                        // Same short-form or long-form choice as for namespaces, based on whether
                        // the link's type is exactly ModelHasComments.
                        if (rel.GetType() != relType)
                        {
                            ChildSerializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
                            Debug.Assert(ChildSerializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
                            ChildSerializer.Write(serializationContext, (ModelElement)rel, writer);
                        }
                        else
                        {
                            // The target Comment is written by the serializer for its actual
                            // domain class, so subclasses of Comment keep their own format.
                            ModelElement target = rel.Comment;
                            ChildSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
                            Debug.Assert(ChildSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
                            ChildSerializer.Write(serializationContext, target, writer);
                        }
                    }
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Calculates a unique moniker qualifier for a ModelElement that is the target of a local reference.
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory instance.</param>
        /// <param name="element">Target ModelElement instance.</param>
        /// <returns>A string qualifier used in the moniker Xml attributes for intra-file references.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Not a user authored method.")]
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (null == directory) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            // The cast is only asserted, so callers must pass a Model.
            Model model = element as Model;
            Debug.Assert(model != null, "Expecting an instance of Model!");

			// The qualified name is just the model's Guid in D form, 8-4-4-4-12 hex digits joined
			// by hyphens, so it is as unique as element ids are.
			return model.Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Calculates the qualifier component of a Moniker's MonikerKey attribute.
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory instance.</param>
        /// <param name="element">ModelElement instance.</param>
        /// <returns>Moniker Qualifier string.</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (null == directory) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");

            // The qualifier is always empty for models. The Guid returned by
            // CalculateQualifiedName is the whole moniker text.
            return string.Empty;
        }

        #region RootElement members.
        /// <summary>
        /// Deserializes a model element from an Xml file and validates it against its schema.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance.</param>
        /// <param name="reader">Xml file reader.</param>
        /// <param name="schemaResolver">ISchemaResolver instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Exception throwing is done through SerializationContext.")]
        public override void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (null == reader) throw new ArgumentNullException("reader");

            // The version is checked on the original reader while it is still on the root start
            // tag, before any wrapping, so dslVersion is read from the root element.
            CheckVersion(serializationContext, reader);

            // Nothing is read at all if the version check, or anything before it, has failed the
            // result.
            if (!serializationContext.Result.Failed)
            {
                // Perform schema validation only if schemaResolver is specified.
                if (null != schemaResolver)
                {
                    // 'namespace' is not a reserved identifier: http://www.w3.org/TR/REC-xml-names/#sec-intro.
                    string namespaceName = reader.NamespaceURI;
                    // An unqualified root element, or a null schemaResolver, skips validation and
                    // falls through to the plain Read below.
                    if (!string.IsNullOrEmpty(namespaceName))
                    {
                        IList<string> schemas = schemaResolver.ResolveSchema(namespaceName);
                        if (schemas != null && schemas.Count > 0)
                        {
                            // When several schemas match one namespace, AmbiguousSchema warns and
                            // the first one is used.
                            if (schemas.Count > 1) // More than one schema found for namespace, emitting warning.
                            {
                                SOLMERENToolsSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, namespaceName, schemas[0]);
                            }

                            // Schema validation.
                            XmlSchemaSet schemaSet = new XmlSchemaSet(reader.NameTable);
                            // Sharing the reader's name table lets the schema set and the
                            // validating reader compare names against the same atomised strings.
                            schemaSet.Add(namespaceName, schemas[0]);
                            XmlReaderSettings settings = new XmlReaderSettings();
                            settings.ConformanceLevel = ConformanceLevel.Auto;
                            settings.ValidationType = ValidationType.Schema;
                            settings.Schemas = schemaSet;
                            SOLMERENToolsSerializationBehaviorSchemaValidationCallback validationCallback = new SOLMERENToolsSerializationBehaviorSchemaValidationCallback(serializationContext);
                            // Because a handler is attached, validation errors and warnings are
                            // raised as events to the callback rather than thrown. The callback
                            // reports them through serializationContext.
                            settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(validationCallback.Handler);
                            using (XmlReader validatingReader = XmlReader.Create(reader, settings))
                            {
                                // The callback receives the validating reader only after it is
                                // created, so messages carry that reader. Reader is null until
                                // this assignment.
                                validationCallback.Reader = validatingReader;
                                Read(serializationContext, element, validatingReader);
                            }
                            // Returns so that the unvalidated Read below does not run a second
                            // time over the same input.
                            return;
                        }
                        else
                        {
                            // A namespace with no schema is reported by NoSchema, and the file is
                            // then read without validation.
                            SOLMERENToolsSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, namespaceName);
                        }
                    }
                }

                // Validation is off
                Read(serializationContext, element, reader);
            }
        }

        /// <summary>
        /// Check if version in file being loaded matches assembly version
        /// </summary>
        private static void CheckVersion(SerializationContext serializationContext, XmlReader reader)
        {
            System.Version generatorVersion = new System.Version("1.0.0.0");
            string fileVersionString = reader.GetAttribute("dslVersion");
            // A missing dslVersion attribute is accepted without any message.
            if (fileVersionString != null)
            {
                try
                {
                    // Text that cannot be parsed raises one of the three exceptions caught below:
                    // the wrong number of parts, letters in a part, or a part beyond Int32. Each
                    // is reported as an invalid dslVersion value.
                    System.Version fileVersion = new System.Version(fileVersionString);

                    if (fileVersion != generatorVersion)
                    {
                        SOLMERENToolsSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, generatorVersion, fileVersion);
                    }
                }
                catch (ArgumentException)
                {
                    SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), fileVersionString);
                }
                catch (FormatException)
                {
                    SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), fileVersionString);
                }
                catch (OverflowException)
                {
                    SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), fileVersionString);
                }
            }
        }

        /// <summary>
        /// Root element serialization with target namespace and version settings.
        /// </summary>
        /// <param name="serializationContext">SerializationContext instance.</param>
        /// <param name="element">ModelElement instance to write.</param>
        /// <param name="writer">XmlWriter instance.</param>
        public override void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (null == writer) throw new ArgumentNullException("writer");

            // Writes through Write with a fixed schema namespace and version 1.0.0.0. That version
            // equals the one CheckVersion expects, so files saved here load without a
            // version-mismatch message.
            RootElementSettings rootSettings = new RootElementSettings();
            rootSettings.SchemaTargetNamespace = "http://schemas.microsoft.com/dsltools/SOLMERENTools";
            rootSettings.Version = new System.Version("1.0.0.0");

            Write(serializationContext, element, writer, rootSettings);
        }

        #region SchemaValidationCallback Class

        /// <summary>
        /// Receives schema validation events from the validating reader created in ReadRootElement
        /// and passes each message, with that reader, to SchemaValidationError so it is recorded in
        /// the serialization context.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification="Developer writes instantiations.")]
        private sealed class SOLMERENToolsSerializationBehaviorSchemaValidationCallback
        {
            private SerializationContext serializationContext;
            /// <summary>
            /// Assigned after construction through the Reader setter, and null until then.
            /// </summary>
            private XmlReader reader;

            internal SOLMERENToolsSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
            {
                Debug.Assert(serializationContext != null);
                this.serializationContext = serializationContext;
            }

            internal XmlReader Reader
            {
                [DebuggerStepThrough]
                set { reader = value; }
            }

            /// <summary>
            /// Errors and warnings are reported the same way, since the severity in
            /// ValidationEventArgs is not checked.
            /// </summary>
            internal void Handler(object sender, ValidationEventArgs e)
            {
                Debug.Assert(serializationContext != null);
                if (serializationContext != null)
                    SOLMERENToolsSerializationBehaviorSerializationMessages.SchemaValidationError(serializationContext, reader, e.Message);
            }
        }

        #endregion
        #endregion
        #endregion Methods
	}
}
