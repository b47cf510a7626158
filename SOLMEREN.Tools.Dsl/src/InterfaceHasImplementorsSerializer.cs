/*
 * Reads InterfaceHasImplementors links from XML and turns their references to and from moniker
 * strings, on top of the Visual Studio Modeling serialization framework. Read first reads
 * attribute properties, then steps into the children, binds the Class role player from a moniker
 * in ReadTargetRolePlayer, and loops over the remaining child elements. Instance creation
 * dispatches on the element's tag name: the class's own tag yields a link with placeholder role
 * assignments, and other tags are looked up in tables of derived classes that are built on first
 * use and cached in two fields. Reference strings are qualified, or shortened, against the moniker
 * qualifier of the role players. Write throws NotSupportedException, and WriteMoniker only reports
 * a CannotMonikerizeElement message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// Serializes and deserializes instances of the InterfaceHasImplementors relationship.
	/// </summary>
	[CLSCompliant(false)]
	public class InterfaceHasImplementorsSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor

        /// <summary>
        /// InterfaceHasImplementorsSerializer Constructor
        /// </summary>
        public InterfaceHasImplementorsSerializer()
            : base()
        {
		}
		
		#endregion
		
		#region Abstracts

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.XmlTagName"/>.
        /// </summary>
        public override string XmlTagName { [DebuggerStepThrough] get { return "interfaceHasImplementors"; } }
        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.MonikerTagName"/>.
        /// </summary>
        public override string MonikerTagName { [DebuggerStepThrough] get { return string.Empty; } }
        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.MonikerAttributeName"/>.
        /// </summary>
        public override string MonikerAttributeName { [DebuggerStepThrough] get { return string.Empty; } }

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.Read"/>.
        /// </summary>      
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
            // Each public entry point checks its arguments twice. The assert stops debug builds at
            // once, and the throw still guards release builds, where Debug.Assert calls are
            // compiled out.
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
			
			// Read attribute-related properties
			ReadPropertiesFromAttributes(serializationContext, element, reader);
            // Once the shared result has failed, for example through an error reported while
            // reading attributes, all child reading is skipped. An empty relationship element has
            // no child that could carry the Class moniker, so the else branch reports it as
            // dangling.
            if (!serializationContext.Result.Failed)
            {
                // Caller should already be positioned on XmlTag!
                if (!reader.IsEmptyElement)
                {
					// start at the first child
					SerializationUtilities.SkipToFirstChild(reader);

					// Read target element
					ReadTargetRolePlayer(serializationContext, element, reader);

					// Read relationship elements
					while (!(serializationContext.Result.Failed || reader.EOF) && (reader.NodeType == XmlNodeType.Element))
					{
						// ReadElements is an empty virtual hook here, so unless a subclass
						// overrides it the reader does not move. Any element left after the role
						// player then falls to the check below, is reported as unexpected and is
						// skipped. The loop ends at the end tag, at EOF or on failure.
						ReadElements(serializationContext, element, reader);
						
						// Still being on an element after ReadElements means that element was not
						// consumed. Skipping it guarantees the loop makes progress instead of
						// looping on the same node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Received unexpected xml - report error.
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							
							// Skip unexpected xml and return to reading relationship.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Relationship with missing role player!
					SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceHasImplementors");
				}
            }
            // Skip runs on every path, including a failed or empty element, so the reader is moved
            // on from this relationship's element before control returns to the caller.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Read the target role element.
        /// </summary>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Same argument checks as in Read; subclasses may call this hook directly.
            Debug.Assert(serializationContext != null);
            if(serializationContext == null)
            {
                throw new ArgumentNullException("serializationContext");
            }
            
            Debug.Assert(element != null);
            if(element == null) 
            {
                throw new ArgumentNullException("element");
            }

            Debug.Assert(reader != null);
            if(reader == null) 
            {
                throw new ArgumentNullException("reader");
            }

            // Stays null if no child yields a moniker, or if the loop stops on failure or EOF
            // first. That null is what triggers the dangling-relationship report at the end.
            Moniker moniker = null;
			// Locate the Class as this is the role player for the role specified in the relationship
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ClassBase.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for Class!");

			// Create the moniker and add it to the relationship.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Each child element is offered to that serializer, along with the link's
				// Interface as the source role player and this relationship's id. A null result
				// means the tag was not recognised.
				moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, ((InterfaceHasImplementors)element).Interface, InterfaceHasImplementors.DomainClassId, element.Partition);
				if (moniker != null)
				{
                    // The first recognised moniker becomes the Class role player of the link. Its
                    // element is then skipped and the loop breaks, so at most one target is read
                    // and any later children are left to Read's loop.
                    DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, InterfaceHasImplementors.ClassDomainRoleId, moniker);
                    SerializationUtilities.Skip(reader); break; 
				}
				else
				{
					// Received unexpected xml - report error.
					SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					
					// Skip unexpected xml and return to reading relationship.
					SerializationUtilities.Skip(reader);
               }
			}			

			// This also fires when failure or EOF ended the loop before any moniker was created.
			if (moniker == null)
			{
				// Relationship with missing role player!
				SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InterfaceHasImplementors");
			}
        }

        /// <summary>
        /// Read properties persisted as element attributes.
        /// </summary>
        protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
        }

        /// <summary>
        /// Read properties persisted as element children.
        /// </summary>
        protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
        }

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.TryCreateInstance"/>.
        /// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
            // Argument checks as in Read.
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
			
			// Passing false lets an exact match on this class's own tag create the base link
			// itself.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.TryCreateDerivedInstance"/>.
        /// </summary>
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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
			
            // Passing true means only tags of registered derived classes produce an instance. The
            // 'as ElementLink' turns anything else into null.
            return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Returns null when the result has failed, at EOF, when not on an element, or when the tag
		/// matches neither this class (if allowed) nor a derived class. Example: with
		/// derivedTypesOnly false and the reader on an interfaceHasImplementors element,
		/// CreateInstance runs directly.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// The comparison is culture-sensitive and case-sensitive, so a tag that differs
				// only in case is not treated as this class.
				if (!derivedTypesOnly && String.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once, on the first non-matching tag, and then reused by
					// this serializer instance. It is never rebuilt.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						// The derived class's serializer must itself derive from
						// InterfaceHasImplementorsSerializer for this cast to yield it. The assert
						// reports the class name in debug builds.
						InterfaceHasImplementorsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InterfaceHasImplementorsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.CreateInstance"/>.
        /// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Both roles start as placeholder assignments, so the link exists before its role
            // players are set. ReadTargetRolePlayer later sets the Class role from a moniker.
            return new InterfaceHasImplementors(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(InterfaceHasImplementors.InterfaceDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(InterfaceHasImplementors.ClassDomainRoleId) });
        }

		/// <summary>
		/// Maps the XmlTagName of each non-abstract descendant of this relationship to its
		/// DomainClassInfo. Only descendants that have a registered serializer and a non-empty tag
		/// are added.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Keys compare in the current culture, matching the tag comparison used for this
			// class's own tag.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(InterfaceHasImplementors.DomainClassId);
			Debug.Assert(thisClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = thisClass.AllDescendants;

			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					Type implementationClass = descendant.ImplementationClass;
					// Abstract implementation classes are left out, since their tag could never be
					// used to create an instance.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (derivedSerializer != null)
						{
							string derivedTag = derivedSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(derivedTag))
							{
								// A second descendant with the same tag would make Add throw
								// ArgumentException. The assert flags that case earlier in debug
								// builds.
								Debug.Assert(!derivedClasses.ContainsKey(derivedTag));
								derivedClasses.Add(derivedTag, descendant);
							}
						}
					}
				}
			}
		}


        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.TryCreateMonikerInstance"/>.
        /// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            // Argument checks as in the other entry points, here with four arguments.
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
			
			// Stays null when the result has failed, at EOF, off an element, or for an
			// unrecognised tag.
			Moniker instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// On a match the call goes to this class's CreateMonikerInstance, which throws
				// NotSupportedException.
				if (String.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily like the derived-class table, but keyed by MonikerTagName. Tags
					// found there are handed to the derived serializer's CreateMonikerInstance.
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						InterfaceHasImplementorsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InterfaceHasImplementorsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// The derived serializer creates the moniker, using the same source role
						// player and relationship id that were passed in.
						instance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}
		
        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.CreateMonikerInstance"/>.
        /// </summary>
        protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // Any call that reaches this class's own implementation throws.
            throw new NotSupportedException();
        }

		/// <summary>
		/// Differs from ConstructDerivedClassesLookupTable in two ways: it keys by MonikerTagName,
		/// and it keeps descendants whose implementation class is abstract.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(InterfaceHasImplementors.DomainClassId);
			Debug.Assert(thisClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> descendants = thisClass.AllDescendants;

			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (derivedSerializer != null)
					{
						string derivedMonikerTag = derivedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(derivedMonikerTag))
						{
							// A duplicated moniker tag would make Add throw; the assert catches it
							// earlier in debug builds.
							Debug.Assert(!derivedClassMonikers.ContainsKey(derivedMonikerTag));
							derivedClassMonikers.Add(derivedMonikerTag, descendant);
						}
					}
				}
			}
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.WriteMoniker"/>.
        /// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Reports through the context's messages that this link cannot be monikerized. Nothing
			// is written to the writer.
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "InterfaceHasImplementors");
        }
		
        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.Write"/>.
        /// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing the link itself is refused by this serializer.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Write the element properties contained as attributes.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Write the element properties contained as xml elements.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.CalculateQualifiedName"/>.
        /// </summary>
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "monikers")]
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
            // Argument checks as elsewhere.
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
			
			// The link's qualified name is that of its Interface role player, computed by that
			// player's own serializer. A link with no Interface yields an empty string.
			InterfaceHasImplementors linkInstance = element as InterfaceHasImplementors;
			Debug.Assert(linkInstance != null, "Expecting an instance of InterfaceHasImplementors!");

			ModelElement rolePlayer;
			DomainClassXmlSerializer serializer;

			// Source
			rolePlayer = linkInstance.Interface;
			if (rolePlayer != null)
			{
				serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				// The whole result comes from the role player's serializer; this class adds
				// nothing to it.
				return serializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return String.Empty;
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.GetMonikerQualifier"/>.
        /// </summary>
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "monikers")]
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
			
			// Same delegation to the Interface role player as in CalculateQualifiedName, but for
			// the moniker qualifier.
			InterfaceHasImplementors linkInstance = element as InterfaceHasImplementors;
			Debug.Assert(linkInstance != null, "Expecting an instance of InterfaceHasImplementors!");
			
			ModelElement rolePlayer;
			DomainClassXmlSerializer serializer;
			
			// Source
			rolePlayer = linkInstance.Interface;
			if (rolePlayer != null)
			{
				serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return String.Empty;
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.MonikerizeReference"/>.
        /// </summary>
		[SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", 
			Justification = "Not used for element blending")]
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
            }
			
			Debug.Assert(sourceElement != null);
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
            }
			
			// The source type is only asserted; release builds do not check it.
			Debug.Assert(sourceElement is Interface, "Expecting an instance of Interface!");
			
			Debug.Assert(!String.IsNullOrEmpty(monikerString));
			if (String.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
            }
			
			Debug.Assert(store != null);
			if (store == null)
			{
				throw new ArgumentNullException("store");
            }
			
			MonikerKey monikerKey = null;
			
			// If its already fully qualified, then no processing is required.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// A string that is already fully qualified is used as given. The key pairs it with
				// this relationship's id and the requested target domainClassId.
				monikerKey = new MonikerKey(monikerString, InterfaceHasImplementors.DomainClassId, domainClassId, store);
			}
			else
			{
				// Moniker string needs to be qualified
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				// Otherwise the source Interface's qualifier is put in front with a slash. For
				// example, qualifier "A" and moniker "B" give the key string "A/B".
				string monikerQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// Qualify if no parent context is already existant (assume that a parent context will have qualified the moniker).
				monikerKey = new MonikerKey(String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", monikerQualifier, monikerString), InterfaceHasImplementors.DomainClassId, domainClassId, store);
			}
			// The moniker wraps the key in the store and is not resolved here.
			return new Moniker(monikerKey, store);
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.SerializeReference"/>.
        /// </summary>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			// Argument checks as elsewhere; both role player types are only asserted.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) 
            {
				throw new ArgumentNullException("serializationContext");
            }
			
			Debug.Assert(sourceElement != null);
			if (sourceElement == null) 
            {
				throw new ArgumentNullException("sourceElement");
            }
			
			Debug.Assert(sourceElement is Interface, "Expecting an instance of Interface!");
			
			Debug.Assert(targetElement != null);
			if (targetElement == null) 
            {
				throw new ArgumentNullException("targetElement");
            }
			
			Debug.Assert(targetElement is Class, "Expecting an instance of Class!");
			
			// Bind to the TARGET serializer, as the target has the main definition
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			// The target Class's serializer supplies both the full name and its qualifier.
			Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");

			// Relationship must resolve targets to full monikers for cross context references
			string qualifiedName = serializer.CalculateQualifiedName(serializationContext.Directory, targetElement);

			// Remove unecessary context qualifiers
			string monikerQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// Shortening is only tried when the target has a non-empty qualifier. Otherwise the
			// full qualified name is returned.
			if (!String.IsNullOrEmpty(monikerQualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceMonikerQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// Only when source and target share a qualifier can the prefix be dropped, because
				// MonikerizeReference adds the source's qualifier back.
				if (String.Compare(monikerQualifier, sourceMonikerQualifier, StringComparison.CurrentCulture) == 0)
				{
					// Moniker must strip the context qualifier
					Debug.Assert(qualifiedName.StartsWith(monikerQualifier + "/", StringComparison.CurrentCulture));
					// Length + 1 also removes the slash. For example, qualifier "P" and qualified
					// name "P/Q" give "Q".
					string simpleName = qualifiedName.Substring(monikerQualifier.Length + 1);
					// If the remainder would itself test as fully qualified, MonikerizeReference
					// would use it unprefixed and build a different key. So the full name is kept
					// in that case.
					if (!SimpleMonikerResolver.IsFullyQualified(simpleName)) qualifiedName = simpleName;
				}
			}
			
			// This is either the shortened simple name or the full qualified name.
			return qualifiedName;
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.SerializesId"/>.
        /// </summary>
		public override bool SerializesId
		{
			get
			{
				// Tells the framework that this link's serializer writes no Id of its own.
				return false;
			}
		}

        /// <summary>
        /// See <see cref="DomainRelationshipXmlSerializer.UsesFullForm"/>.
        /// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Tells the framework that this serializer does not use the full form for this
				// relationship.
				return false;
			}
		}
		
		#endregion
		
		#region Fields

		/// <summary>
		/// Maps XML tag names to derived relationship classes. It is filled on first use by
		/// InternalTryCreateInstance and cached for the life of this serializer instance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names to derived classes, for TryCreateMonikerInstance. It is built
		/// lazily in the same way as the derived-class table.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
	}
}
