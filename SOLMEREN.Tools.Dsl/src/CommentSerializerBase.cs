using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	#region CommentSerializerBase
	/// <summary>
	/// Serializer for CommentSerializerBase
	/// </summary>
	public abstract class CommentSerializerBase : DomainClassXmlSerializer
	{
		#region Constructor, state, etc.
		/// <summary>
		/// Lookup table from xml tag to derived domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lookup table from moniker tag to derived domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		// Constructor
		/// <summary>
		/// CommentSerializerBase Constructor
		/// </summary>
		protected CommentSerializerBase()
		{
		}
		#endregion
		#region Public properties - XmlTagName, MonikerTagName, MonikerAttributeName
		/// <summary>
		/// XML tag name for a Comment.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "comment"; }
		}
		/// <summary>
		/// Gets the tag name for the element moniker. Should be overridden by verbose serializer if MonikerTagName != XmlTagName
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "commentMoniker"; }
		}
		/// <summary>
		/// Gets the name of the attribute containing the element moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion
		#region Serializer overrides - Read, ReadAttributes, ReadElements, LoadRootElement, TryCreateInstance, CreateInstance
		/// <summary>
		/// Read method. This will read an instance of CommentBase.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check parameters
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			#endregion
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					while (
						(!serializationContext.Result.Failed) &&
						(!reader.EOF) &&
						(XmlNodeType.Element == reader.NodeType))
					{
						ReadElements(serializationContext, element, reader);
						if ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
						{
							#region On unexpected element
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
							#endregion
						}										
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Reads the properties from the attributes. Derived classes can override the default behavior.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Comment host = element as Comment;
			Debug.Assert(host != null, "Expecting an instance of Comment");
			// Text property
			if (!serializationContext.Result.Failed)
			{
				string stringValue = reader.GetAttribute("text");
				if (stringValue != null)
				{
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out propertyValue))
					{
						host.Text = propertyValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "text", typeof(string), stringValue);
					}
				}
			}
		}
		/// <summary>
		/// Reads the child elements. Derived classes can override the default behavior.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Comment host = element as Comment;
			Debug.Assert(host != null, "Expecting an instance of Comment!");
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
				ReadChildElements(serializationContext, host, reader);
		}
		/// <summary>
		/// Reads the child elements.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, Comment element, XmlReader reader)
		{
			while ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
			{
				switch (reader.LocalName)
				{
					case "namespace":
						if (reader.IsEmptyElement) { SerializationUtilities.Skip(reader); break; }
						SerializationUtilities.SkipToFirstChild(reader);
						ReadCommentReferencesNamespaceInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						break;
					case "classes":
						if (reader.IsEmptyElement) { SerializationUtilities.Skip(reader); break; }
						SerializationUtilities.SkipToFirstChild(reader);
						ReadCommentReferencesClassInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						break;
					case "interfaces":
						if (reader.IsEmptyElement) { SerializationUtilities.Skip(reader); break; }
						SerializationUtilities.SkipToFirstChild(reader);
						ReadCommentReferencesInterfaceInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						break;
					default:
						return;
				}
			}
		}
		#region List relationship instance readers
		#region ReadCommentReferencesNamespaceInstances
		/// <summary>
		/// Reads zero to many of SOLMERENToolsDslDomainModel.CommentReferencesNamespace.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element with 0..* elements of SOLMERENToolsDslDomainModel.CommentReferencesNamespace.</param>
		/// <param name="reader">Xml reader positioned at the first relationship element; if the first element is not a relationship, no elements will be read.</param>
		private static void ReadCommentReferencesNamespaceInstances(SerializationContext serializationContext, Comment element, XmlReader reader)
		{
			while ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
			{
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(Namespace.DomainClassId);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for Namespace!");
				Moniker monikerTarget = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, CommentReferencesNamespace.DomainClassId, element.Partition);
				if (monikerTarget != null)
				{
					new CommentReferencesNamespace(element.Partition, new RoleAssignment(CommentReferencesNamespace.CommentDomainRoleId, element),new RoleAssignment(CommentReferencesNamespace.NamespaceDomainRoleId, monikerTarget));
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// Get serializer
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CommentReferencesNamespace.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for CommentReferencesNamespace!");
					// Create the instance
					CommentReferencesNamespace host = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CommentReferencesNamespace;
					if (host != null)
					{
						if (host.GetType() == typeof(CommentReferencesNamespace)) { SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CommentReferencesNamespace)); }
						// Setup relationship
						DomainRoleInfo.SetRolePlayer(host, CommentReferencesNamespace.CommentDomainRoleId, element);
						DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(host.GetDomainClass().Id);
						Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + host.GetDomainClass().Name + "!");
						domainClassSerializer.Read(serializationContext, host, reader);
					}
					else
					{
						// Read off additional element(s).
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		#endregion
		#region ReadCommentReferencesClassInstances
		/// <summary>
		/// Reads zero to many of SOLMERENToolsDslDomainModel.CommentReferencesClass.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element with 0..* elements of SOLMERENToolsDslDomainModel.CommentReferencesClass.</param>
		/// <param name="reader">Xml reader positioned at the first relationship element; if the first element is not a relationship, no elements will be read.</param>
		private static void ReadCommentReferencesClassInstances(SerializationContext serializationContext, Comment element, XmlReader reader)
		{
			while ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
			{
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(ClassBase.DomainClassId);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for Class!");
				Moniker monikerTarget = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, CommentReferencesClass.DomainClassId, element.Partition);
				if (monikerTarget != null)
				{
					new CommentReferencesClass(element.Partition, new RoleAssignment(CommentReferencesClass.CommentDomainRoleId, element),new RoleAssignment(CommentReferencesClass.ClassDomainRoleId, monikerTarget));
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// Get serializer
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CommentReferencesClass.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for CommentReferencesClass!");
					// Create the instance
					CommentReferencesClass host = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CommentReferencesClass;
					if (host != null)
					{
						if (host.GetType() == typeof(CommentReferencesClass)) { SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CommentReferencesClass)); }
						// Setup relationship
						DomainRoleInfo.SetRolePlayer(host, CommentReferencesClass.CommentDomainRoleId, element);
						DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(host.GetDomainClass().Id);
						Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + host.GetDomainClass().Name + "!");
						domainClassSerializer.Read(serializationContext, host, reader);
					}
					else
					{
						// Read off additional element(s).
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		#endregion
		#region ReadCommentReferencesInterfaceInstances
		/// <summary>
		/// Reads zero to many of SOLMERENToolsDslDomainModel.CommentReferencesInterface.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element with 0..* elements of SOLMERENToolsDslDomainModel.CommentReferencesInterface.</param>
		/// <param name="reader">Xml reader positioned at the first relationship element; if the first element is not a relationship, no elements will be read.</param>
		private static void ReadCommentReferencesInterfaceInstances(SerializationContext serializationContext, Comment element, XmlReader reader)
		{
			while ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
			{
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(InterfaceBase.DomainClassId);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for Interface!");
				Moniker monikerTarget = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, CommentReferencesInterface.DomainClassId, element.Partition);
				if (monikerTarget != null)
				{
					new CommentReferencesInterface(element.Partition, new RoleAssignment(CommentReferencesInterface.CommentDomainRoleId, element),new RoleAssignment(CommentReferencesInterface.InterfaceDomainRoleId, monikerTarget));
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// Get serializer
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CommentReferencesInterface.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for CommentReferencesInterface!");
					// Create the instance
					CommentReferencesInterface host = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CommentReferencesInterface;
					if (host != null)
					{
						if (host.GetType() == typeof(CommentReferencesInterface)) { SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CommentReferencesInterface)); }
						// Setup relationship
						DomainRoleInfo.SetRolePlayer(host, CommentReferencesInterface.CommentDomainRoleId, element);
						DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(host.GetDomainClass().Id);
						Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + host.GetDomainClass().Name + "!");
						domainClassSerializer.Read(serializationContext, host, reader);
					}
					else
					{
						// Read off additional element(s).
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		#endregion
		#endregion
		/// <summary>
		/// Creates an instance from the xml. Derived serializer overrides this method if the element represents a derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader positioned at element for instance to be created.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Instance of the type read from the XML, or NULL.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check parameters
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if(partition == null) throw new ArgumentNullException("partition");
			#endregion
			ModelElement element = null;
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
			{
				string xmlTag = reader.LocalName;
				if (0 == string.Compare(xmlTag, XmlTagName, StringComparison.CurrentCulture))
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo classInfo = null;
					if (derivedClasses.TryGetValue(xmlTag, out classInfo) && classInfo != null)
					{
						CommentSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as CommentSerializerBase;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates the instance. Class specific serializers must override this method.
		/// Note that the DomainClass of the created element must be equal to that
		/// of the current serializer (i.e. typeof(ClassSerializer) == this.GetType()).
		/// </summary>
		/// <remarks>Element must have at least an element Id (if present in xml).
		/// These properties are set:
		/// - Element Id
		/// - ElementPointer (if present)</remarks>
		/// <param name="serializationContext">Serialization context in which all of the deserialization takes place.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="partition">Partition into which the new instance will eventually be added.</param>
		/// <returns>Instance of Comment, or NULL if the Id is invalid.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			Guid elementId;
			try
			{
				if (id == null)
				{
					// Generate a new id
					elementId = Guid.NewGuid();
					SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					elementId = new Guid(id);
				}

				Comment element = new Comment(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId));
				return element;
			}
			catch (ArgumentNullException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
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
		/// Construct a lookup table for derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(CommentBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> deriveClassesList = domainClassInfo.AllDescendants;
			if (deriveClassesList != null)
			{
				foreach (DomainClassInfo derivedClassInfo in deriveClassesList)
				{
					// Find the serializer for the derived class, and get the xml tag.
					Type type = derivedClassInfo.ImplementationClass;
					if (type.IsAbstract) continue;
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedSerializer != null)
					{
						string tag = derivedSerializer.XmlTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							Debug.Assert(!derivedClasses.ContainsKey(tag));
							derivedClasses.Add(tag, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Moniker deserialization - TryCreateMonikerInstance, CreateMonikerInstance
		/// <summary>
		/// Deserializer consumes the moniker element. If concrete type of element is the same as the serializer, it will read the
		/// moniker and create a Moniker; otherwise, it will find the appropriate serializer and let that serializer do the work. 
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader positioned at element for instance to be created.</param>
		/// <param name="sourceRolePlayer">Element at source end of relationship into which resulting Moniker will be placed.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId in which element will participate.</param>
		/// <param name="partition">Partition into which new moniker will eventually be added.</param>
		/// <returns>Moniker instance (if unsuccessful, Moniker.Failed will be TRUE).</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check parameters
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if(partition == null) throw new ArgumentNullException("partition");
			#endregion
			Moniker element = null; 
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (XmlNodeType.Element == reader.NodeType))
			{
				string xmlTag = reader.LocalName;
				if (0 == string.Compare(xmlTag, MonikerTagName, StringComparison.CurrentCulture))
				{
					element = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo classInfo = null;
					if (derivedClassMonikers.TryGetValue(xmlTag, out classInfo) && classInfo != null)
					{
						CommentSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as CommentSerializerBase;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						element = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates a Moniker instance from the xml. Class specific serializers must override when class supports serialized monikers.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader positioned at element for moniker to be created.</param>
		/// <param name="sourceRolePlayer">Element at source end of relationship into which resulting Moniker will be placed.</param>
		/// <param name="relDomainClassId">Relationship DomainClassId in which element will participate.</param>
		/// <param name="partition">Partition into which new moniker will eventually be added.</param>
		/// <returns>Moniker for element.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Grab the Moniker for this element
			string monikerId = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(MonikerAttributeName));
			if (monikerId == null)
			{
				#region Error handling - no moniker id
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
				#endregion
			}
			try
			{
				// Create moniker instance
				Guid elementId = new Guid(monikerId);
				monikerId = elementId.ToString("D", CultureInfo.CurrentCulture);
				Moniker element = new Moniker(new MonikerKey(monikerId, relDomainClassId, CommentBase.DomainClassId, partition.Store), partition.Store);
				element.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					element.Line = xmlLineInfo.LineNumber;
					element.Column = xmlLineInfo.LinePosition;
				}
				return element;
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				return null;
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				return null;
			}
		}
		/// <summary>
		/// Construct a lookup table for derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(CommentBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> deriveClassesList = domainClassInfo.AllDescendants;
			if (deriveClassesList != null)
			{
				foreach (DomainClassInfo derivedClassInfo in deriveClassesList)
				{
					// Find the serializer for the derived class, and get the xml tag.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedSerializer != null)
					{
						string tag = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tag));
							derivedClassMonikers.Add(tag, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#region Serializer overrides - WriteMoniker, Write, WriteAttributes, WriteElements, CalculateQualifiedName, GetMonikerQualifier
		/// <summary>
		/// Writes a moniker for this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">Xml writer positioned where a start element can be written.</param>
		/// <param name="sourceRolePlayer">Element at source end of relationship in which this element participates.</param>
		/// <param name="relSerializer">Xml relationship serializer responsible for creating relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check parameters
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if(writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if(relSerializer == null) throw new ArgumentNullException("relSerializer");
			#endregion
			String monikerTargetKey = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerTargetKey));
			// Write moniker element tag
			writer.WriteStartElement(MonikerTagName);
			// Write out moniker for model element
			writer.WriteAttributeString(MonikerAttributeName, monikerTargetKey);
			// Close moniker element
			writer.WriteEndElement();
		}
		/// <summary>
		/// The Write method is used to serialize instances of this element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">Xml writer positioned where a start element can be written.</param>
		/// <param name="rootElementSettings">Root settings for top-most element when this element is the child of another element; otherwise, NULL.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check parameters
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if(writer == null) throw new ArgumentNullException("writer");
			#endregion
			// Write start element tag
			if ((rootElementSettings != null) && (!string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);
			// Write xml attributes for version (if present)
			if ((rootElementSettings != null) && (rootElementSettings.Version != (Version)null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			// Write attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				// Write elements
				WriteElements(serializationContext, element, writer);
			}
			// Write closing tag
			writer.WriteEndElement();
		}
		/// <summary>
		/// Write the properties as xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">Xml writer positioned where a start element can be written.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Comment host = element as Comment;
			Debug.Assert(host != null, "Expecting an instance of Comment");
			// Text property
			if (!serializationContext.Result.Failed)
			{
				string stringValue = host.Text;
				if (!serializationContext.Result.Failed && (stringValue != null) && 
				(serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(stringValue, string.Empty) != 0)))
				{
					writer.WriteAttributeString("text", stringValue);
				}
			}
		}
		/// <summary>
		/// Write the child elements. Derived classes should override this method if they support child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">Xml writer positioned where a start element can be written.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Comment host = element as Comment;
			Debug.Assert(host != null, "Expecting an instance of Comment!");
			if (!serializationContext.Result.Failed) WriteChildElements(serializationContext, host, writer);
		}
		/// <summary>
		/// Write the child elements.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, Comment element, XmlWriter writer)
		{
			#region Namespace instances
			ReadOnlyCollection<CommentReferencesNamespace> instances = CommentReferencesNamespace.GetLinksToNamespace(element);
			if (!serializationContext.Result.Failed && instances.Count > 0)
			{
				// Get serializer for named deserializers
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CommentReferencesNamespace.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for CommentReferencesNamespace!");
				writer.WriteStartElement("namespace");
				Type concreteInstanceType = typeof(CommentReferencesNamespace);
				foreach (CommentReferencesNamespace instance in instances)
				{
					if (serializationContext.Result.Failed) break;
					if (instance.GetType() != concreteInstanceType)
					{
						// Different concrete types - need to write like a full relationship.
						DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
						domainClassSerializer.Write(serializationContext, instance, writer);
					}
					else
					{
						// Write out moniker for namespace
						Namespace roleInstance = instance.Namespace;
						DomainClassXmlSerializer roleInstanceSerializer = serializationContext.Directory.GetSerializer(roleInstance.GetDomainClass().Id);
						Debug.Assert(roleInstanceSerializer != null, "Cannot find serializer for " + roleInstance.GetDomainClass().Name + "!");
						roleInstanceSerializer.WriteMoniker(serializationContext, roleInstance, writer, element, relSerializer);
					}
				}
				writer.WriteEndElement();
			}
			#endregion // Namespace instances
			#region Class instances
			ReadOnlyCollection<CommentReferencesClass> instances0 = CommentReferencesClass.GetLinksToclasses(element);
			if (!serializationContext.Result.Failed && instances0.Count > 0)
			{
				// Get serializer for named deserializers
				DomainRelationshipXmlSerializer relSerializer0 = serializationContext.Directory.GetSerializer(CommentReferencesClass.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer0 != null, "Cannot find serializer for CommentReferencesClass!");
				writer.WriteStartElement("classes");
				Type concreteInstanceType0 = typeof(CommentReferencesClass);
				foreach (CommentReferencesClass instance0 in instances0)
				{
					if (serializationContext.Result.Failed) break;
					if (instance0.GetType() != concreteInstanceType0)
					{
						// Different concrete types - need to write like a full relationship.
						DomainClassXmlSerializer domainClassSerializer0 = serializationContext.Directory.GetSerializer(instance0.GetDomainClass().Id);
						Debug.Assert(domainClassSerializer0 != null, "Cannot find serializer for " + instance0.GetDomainClass().Name + "!");
						domainClassSerializer0.Write(serializationContext, instance0, writer);
					}
					else
					{
						// Write out moniker for class
						ClassBase roleInstance0 = instance0.Class;
						DomainClassXmlSerializer roleInstanceSerializer0 = serializationContext.Directory.GetSerializer(roleInstance0.GetDomainClass().Id);
						Debug.Assert(roleInstanceSerializer0 != null, "Cannot find serializer for " + roleInstance0.GetDomainClass().Name + "!");
						roleInstanceSerializer0.WriteMoniker(serializationContext, roleInstance0, writer, element, relSerializer0);
					}
				}
				writer.WriteEndElement();
			}
			#endregion // Class instances
			#region Interface instances
			ReadOnlyCollection<CommentReferencesInterface> instances1 = CommentReferencesInterface.GetLinksTointerfaces(element);
			if (!serializationContext.Result.Failed && instances1.Count > 0)
			{
				// Get serializer for named deserializers
				DomainRelationshipXmlSerializer relSerializer1 = serializationContext.Directory.GetSerializer(CommentReferencesInterface.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer1 != null, "Cannot find serializer for CommentReferencesInterface!");
				writer.WriteStartElement("interfaces");
				Type concreteInstanceType1 = typeof(CommentReferencesInterface);
				foreach (CommentReferencesInterface instance1 in instances1)
				{
					if (serializationContext.Result.Failed) break;
					if (instance1.GetType() != concreteInstanceType1)
					{
						// Different concrete types - need to write like a full relationship.
						DomainClassXmlSerializer domainClassSerializer1 = serializationContext.Directory.GetSerializer(instance1.GetDomainClass().Id);
						Debug.Assert(domainClassSerializer1 != null, "Cannot find serializer for " + instance1.GetDomainClass().Name + "!");
						domainClassSerializer1.Write(serializationContext, instance1, writer);
					}
					else
					{
						// Write out moniker for interface
						InterfaceBase roleInstance1 = instance1.Interface;
						DomainClassXmlSerializer roleInstanceSerializer1 = serializationContext.Directory.GetSerializer(roleInstance1.GetDomainClass().Id);
						Debug.Assert(roleInstanceSerializer1 != null, "Cannot find serializer for " + roleInstance1.GetDomainClass().Name + "!");
						roleInstanceSerializer1.WriteMoniker(serializationContext, roleInstance1, writer, element, relSerializer1);
					}
				}
				writer.WriteEndElement();
			}
			#endregion // Interface instances
		}
		/// <summary>
		/// Serializer uses the element Id as the fully qualified name.
		/// </summary>
		/// <param name="directory">Domain xml serializer directory.</param>
		/// <param name="element">ModelElement instance being serialized.</param>
		/// <returns>Qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameters
			Debug.Assert(directory != null);
			if(directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			#endregion
			Comment target = element as Comment;
			Debug.Assert(target != null, "Expecting an instance of Comment!");
			return target.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		/// <summary>
		/// Serializer does not use a qualifier for the fully qualified name.
		/// </summary>
		/// <param name="directory">Domain xml serializer directory.</param>
		/// <param name="element">ModelElement instance being serialized.</param>
		/// <returns>No qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameters
			Debug.Assert(directory != null);
			if(directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			#endregion
			return string.Empty;
		}
		#endregion
	}
	#endregion
}
