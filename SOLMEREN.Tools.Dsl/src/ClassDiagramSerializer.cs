using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Resources;
using System.Security.Permissions;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;

namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// Serializer for ClassDiagram
	/// </summary>
	public class ClassDiagramSerializer : DiagramSerializer
	{
		/// <summary>
		/// Lookup table from Xml tag names to domain classes derived from ClassDiagram.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lookup table from moniker tag names to domain classes derived from ClassDiagram.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// ClassDiagramSerializer Constructor
		/// </summary>
		public ClassDiagramSerializer()
		{
		}

		/// <summary>
		/// This is the XML tag name used to serialize an instance of ClassDiagram.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "classDiagram"; }
		}

		/// <summary>
		/// This is the XML tag name used to serialize a monikerized instance of ClassDiagram.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// This is the name of the XML attribute that stores the moniker of ClassDiagram in a serialized monikerized instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Read ClassDiagram from the specified reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ClassDiagram instance to fill with data read from the reader.</param>
		/// <param name="reader"><see cref="XmlReader" /> where to read the serialized element from.</param>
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
			
			// The reader should be positioned at the start of an element that can be 
			// deserialized into an instance of the ClassDiagram domain class.
			
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Read nested elements
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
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
		/// Called when Read(..) is called for an Xml element that does not match the enclosing domain class' XmlTagName.
		/// It is an opportunity for the serializer to handle unexpected elements or skip them.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader positioned at the current element to be processed.</param>
		/// <param name="partition">Partition into which the new instance should be placed.</param>
		/// <returns>ModelElement created, or null.</returns>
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
			
			ModelElement result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo unique = null;
					if (derivedClasses.TryGetValue(localName, out unique) && unique != null)
					{
						ClassDiagramSerializer serializer = serializationContext.Directory.GetSerializer(unique.Id) as ClassDiagramSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + unique.Name + "!");
						result = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Create an instance of ClassDiagram
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition in which the ModelElement is to be created.</param>
		/// <returns>ClassDiagram, never null.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new ClassDiagram(partition);
		}
		#region Routines for create instances of classes derived from ClassDiagram
		/// <summary>
		/// Create lookup table for all Xml tag names associated with all domain classes derived from ClassDiagram.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(ClassDiagram.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo info in allDescendants)
				{
					Type type = info.ImplementationClass;
					if (type.IsAbstract)
						continue;
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.XmlTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
							derivedClasses.Add(xmlTagName, info);
						}
					}
				}
			}
		}
		#endregion
		#region Routines for create instances of relationship monikers
		/// <summary>
		/// Called when Read(..) is called for a class that derives from ClassDiagram and 
		/// therefore implements IHasModelMoniker. It is an opportunity for the deserializer
		/// to create an instance of the relationship moniker of the correct type or return null.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader positioned at the current element to be processed.</param>
		/// <param name="sourceRolePlayer">The DSL element instantiated from the element enclosing the element under consideration.</param>
		/// <param name="relDomainClassId">Domain class id of the relationship within which the moniker will be created.</param>
		/// <param name="partition">Partition to create the moniker in.</param>
		/// <returns>Moniker created, or null.</returns>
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
			
			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo unique = null;
					if (derivedClassMonikers.TryGetValue(localName, out unique) && unique != null)
					{
						ClassDiagramSerializer serializer = serializationContext.Directory.GetSerializer(unique.Id) as ClassDiagramSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + unique.Name + "!");
						result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// ClassDiagram cannot be referenced by a moniker, so no moniker instance is ever created.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader positioned at the element to process.</param>
		/// <param name="sourceRolePlayer">The DSL element instantiated from the element enclosing the element under consideration.</param>
		/// <param name="relDomainClassId">Domain class id of the relationship within which the moniker will be created.</param>
		/// <param name="partition">Partition in which the new instance is to be created</param>
		/// <returns>Never returns; always throws <see cref="NotSupportedException"/>.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Create lookup table for all Xml tag names associated with all monikers for classes derived from ClassDiagram.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(ClassDiagram.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo info in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, info);
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Produce a ClassDiagram moniker for the specified writer
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">The element to create a moniker for.</param>
		/// <param name="writer">The xml writer where the moniker is written to.</param>
		/// <param name="sourceRolePlayer">ModelElement in which this moniker is contained.</param>
		/// <param name="relSerializer">DomainRelationshipXmlSerializer under which the moniker is written.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ClassDiagram");
		}
		/// <summary>
		/// Serialize a ClassDiagram to the specified writer.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ClassDiagram instance to serialize.</param>
		/// <param name="writer"><see cref="XmlWriter" /> where to write the serialized element to.</param>
		/// <param name="rootElementSettings">Settings used when serializing the root element of an SOLMERENToolsSerializationBehavior document. For embedded elements this parameter is ignored and is expected to be null.</param>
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
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Calculate qualified names.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="element">The element.</param>
		/// <returns>The qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory"); 
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element"); 
			
			ClassDiagram instance = element as ClassDiagram;
			Debug.Assert(instance != null, "Expecting an instance of ClassDiagram!");
			ModelElement root = DomainClassInfo.FindEmbeddingElement(instance);
			if (root != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(root.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + root.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, root);
			}
			return string.Empty;
		}
		/// <summary>
		/// Gets the moniker qualifier.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="element">The element.</param>
		/// <returns>The moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory"); 
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element"); 
			
			ClassDiagram instance = element as ClassDiagram;
			Debug.Assert(instance != null, "Expecting an instance of ClassDiagram!");
			ModelElement root = DomainClassInfo.FindEmbeddingElement(instance);
			if (root != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(root.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + root.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, root);
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Read a ClassDiagram from an XML data stream
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Deserialized model element, or null.</param>
		/// <param name="reader">Reader for the xml data</param>
		/// <param name="schemaResolver">Used to locate different versions of the schema.</param>
		public override void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			
			// Check the version number and report any mismatch with the current version.
			CheckVersion(serializationContext, reader);
			
			// Validate the SOLMERENToolsSerializationBehavior against the XML schema
			if (!serializationContext.Result.Failed)
			{
				if (schemaResolver != null)
				{
					string namespaceURI = reader.NamespaceURI;
					if (!string.IsNullOrEmpty(namespaceURI))
					{
						IList<string> schemas = schemaResolver.ResolveSchema(namespaceURI);
						if (schemas != null && schemas.Count > 0)
						{
							if (schemas.Count > 1)
							{
								SOLMERENToolsSerializationBehaviorSerializationMessages.AmbiguousSchema(serializationContext, reader, namespaceURI, schemas[0]);
							}
							System.Xml.Schema.XmlSchemaSet schemaSet = new System.Xml.Schema.XmlSchemaSet(reader.NameTable);
							schemaSet.Add(namespaceURI, schemas[0]);
							XmlReaderSettings settings = new XmlReaderSettings();
							settings.ConformanceLevel = ConformanceLevel.Auto;
							settings.ValidationType = ValidationType.Schema;
							settings.Schemas = schemaSet;
							SOLMERENToolsSerializationBehaviorSchemaValidationCallback callback = new SOLMERENToolsSerializationBehaviorSchemaValidationCallback(serializationContext);
							settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(callback.Handler);
							using (XmlReader r = XmlReader.Create(reader, settings))
							{
								callback.Reader = r;
								this.Read(serializationContext, element, r);
							}
							return;
						}
						SOLMERENToolsSerializationBehaviorSerializationMessages.NoSchema(serializationContext, reader, namespaceURI);
					}
				}
				this.Read(serializationContext, element, reader);
			}
		}
		private static void CheckVersion(SerializationContext serializationContext, XmlReader reader)
		{
			#region Check version compatibility
			Version currentVersion = new Version("1.0.0.0");
			string dslVersion = reader.GetAttribute("dslVersion");
			if (dslVersion != null)
			{
				try
				{
					Version version = new Version(dslVersion);
					if (version != currentVersion)
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, currentVersion, version);
					}
				}
				catch (System.ArgumentException)
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), dslVersion);
				}
				catch (FormatException)
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), dslVersion);
				}
				catch (OverflowException)
				{
					SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "dslVersion", typeof(System.Version), dslVersion);
				}
			}
			#endregion
		}
		/// <summary>
		/// Write a ClassDiagram to an XML data stream
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ClassDiagram to persist as xml</param>
		/// <param name="writer">XmlWriter to output the xml data to</param>
		public override void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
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
			
			RootElementSettings rootElementSettings = new RootElementSettings();
			rootElementSettings.Version = new Version("1.0.0.0");
			this.Write(serializationContext, element, writer, rootElementSettings);
		}
		/// <summary>
		/// Schema validation callback handler.
		/// </summary>
		private sealed class SOLMERENToolsSerializationBehaviorSchemaValidationCallback
		{
			private System.Xml.XmlReader reader;
			SerializationContext serializationContext;
			/// <summary>
			/// Creates new instance of SOLMERENToolsSerializationBehaviorSchemaValidationCallback.
			/// </summary>
			internal SOLMERENToolsSerializationBehaviorSchemaValidationCallback(SerializationContext serializationContext)
			{
				Debug.Assert(serializationContext != null);
				this.serializationContext = serializationContext;
			}
			/// <summary>
			/// Sets reader used for the validation.
			/// </summary>
			internal XmlReader Reader
			{
				[DebuggerStepThrough]
				set
				{
					reader = value;
				}
			}
			/// <summary>
			/// Reports errors found during schema validation.
			/// </summary>
			internal void Handler(object sender, System.Xml.Schema.ValidationEventArgs e)
			{
				Debug.Assert(serializationContext != null);
				if (serializationContext != null)
					SOLMERENToolsSerializationBehaviorSerializationMessages.SchemaValidationError(serializationContext, reader, e.Message);
			}
		}
	}
}
