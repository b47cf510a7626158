namespace SOLMEREN.Tools.Dsl {
	#region Using directives
	
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Collections.ObjectModel;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Globalization;
	using System.Xml;
	using System.Xml.Schema;
	using Microsoft.VisualStudio.Modeling.Validation;
	
	#endregion
	
	public abstract class InterfaceSerializerBase:
		Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer {
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		#region Constructor
		/// <summary>
		/// InterfaceSerializerBase Constructor
		/// </summary>
		protected InterfaceSerializerBase() {
		}
		
		#endregion

		#region Public XML Serializer methods
		#region Public properties
		/// <summary>
		/// Returns the Xml tag name of Interface
		/// </summary>
		public override string XmlTagName {
			[DebuggerStepThrough]
			get {
				return "interface";
			}
		}
		/// <summary>
		/// Returns the Xml tag name of the interface moniker.
		/// </summary>
		public override string MonikerTagName {
			[DebuggerStepThrough]
			get {
				return "interfaceMoniker";
			}
		}
		/// <summary>
		/// Returns the attribute name of the interface moniker, that contains the moniker of an Interface.
		/// </summary>
		public override string MonikerAttributeName {
			[DebuggerStepThrough]
			get {
				return "Id";
			}
		}
		#endregion
		
		#region Public methods
		/// <summary>
		/// Deserialize Xml into an Interface
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement to deserialize Xml into</param>
		/// <param name="reader">Xml representation of an Interface</param>
		/// <remarks>During deserialization, we assume that the input xml is schema valid. We don't do 
		///         any verification to check if the input is a schema valid Xml or not.</remarks>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			#region Preconditions
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			#endregion
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed) {
				if (!reader.IsEmptyElement) {
					// Skip to the first child element
					SerializationUtilities.SkipToFirstChild(reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
						ReadElements (serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
							// Report a warning for an unexpected Xml element inside Interface.
							SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip the unexpected Xml element
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Deserialize Instance of Interface element from Xml
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement to deserialize Xml into</param>
		/// <param name="reader">Xml representation of an Interface</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			Interface interfaceElement = element as Interface;
			Debug.Assert(interfaceElement != null, "Expecting an instance of Interface");
			if (!serializationContext.Result.Failed) {
				string nameXmlString = reader.GetAttribute("name");
				if (nameXmlString != null) {
					string name;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(nameXmlString), out name)) {
						interfaceElement.Name = name;
					} else {
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), nameXmlString);
					}
				}
			}
			if (!serializationContext.Result.Failed) {
				string modifierXmlString = reader.GetAttribute("modifier");
				if (modifierXmlString != null) {
					ModifierTypeDecl modifier;
					if (SerializationUtilities.TryGetValue<ModifierTypeDecl>(SerializationUtilities.UnescapeXmlString(modifierXmlString), out modifier)) {
						interfaceElement.Modifier = modifier;
					} else {
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "modifier", typeof(ModifierTypeDecl), modifierXmlString);
					}
				}
			}
		}
		
		/// <summary>
		/// Deserialize Element from Xml.
		/// </summary>
		/// <param name="serializationContext">DomainClassXmlSerializerData that can 
		///    be used to get directory, resovlers, serializers etc.</param>
		/// <param name="element">ModelElement to read from Xml.</param>
		/// <param name="reader">Xml representation of an element</param>
		/// <remarks>During deserialization, we assume that the input xml is schema valid. We don't do 
		///         any verification to check if the input is a schema valid Xml or not.</remarks>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
			Interface interfaceElement = element as Interface;
			Debug.Assert(interfaceElement != null, "Expecting an instance of Interface!");
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) ReadChildElements(serializationContext, interfaceElement, reader);
		}
		
		private static void ReadChildElements(SerializationContext serializationContext, Interface element, XmlReader reader) {
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				switch (reader.LocalName) {
					case "operations":
						if (reader.IsEmptyElement) { SerializationUtilities.Skip(reader); break; }
						SerializationUtilities.SkipToFirstChild(reader);
						ReadInterfaceHasOperationInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						break;
					case "classes":
						if (reader.IsEmptyElement) { SerializationUtilities.Skip(reader); break; }
						SerializationUtilities.SkipToFirstChild(reader);
						ReadInterfaceHasImplementorsInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						break;
					default:
						// Can't read the current element
						return;
				}
			}
		}
		
		private static void ReadInterfaceHasOperationInstances(SerializationContext serializationContext, Interface element, XmlReader reader) {
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(InterfaceOperation.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for InterfaceOperation!");
				InterfaceOperation relatedElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as InterfaceOperation;
				if (relatedElement != null) {
					
					element.Operations.Add(relatedElement);
					serializer = serializationContext.Directory.GetSerializer(relatedElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + relatedElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, relatedElement, reader);
					
					continue;
				}
				Type linkType = typeof(InterfaceHasOperation);
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(InterfaceHasOperation.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for InterfaceHasOperation!");
				InterfaceHasOperation relationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as InterfaceHasOperation;
				if (relationship != null) {
					if (relationship.GetType() == linkType) {
						SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(InterfaceHasOperation));
					}
					DomainRoleInfo.SetRolePlayer(relationship, InterfaceHasOperation.InterfaceDomainRoleId, element);
					serializer = serializationContext.Directory.GetSerializer((relationship as ModelElement).GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + (relationship as ModelElement).GetDomainClass().Name + "!");
					serializer.Read(serializationContext, relationship, reader);
				} else {
					// Skip the Xml element that could not be resolved.
					SerializationUtilities.Skip(reader);
				}
			}
		}
		private static void ReadInterfaceHasImplementorsInstances(SerializationContext serializationContext, Interface element, XmlReader reader) {
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ClassBase.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Class!");
				Moniker relatedElementMoniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, InterfaceHasImplementors.DomainClassId, element.Partition);
				if (relatedElementMoniker != null) {
					new InterfaceHasImplementors(
						element.Partition,
						new RoleAssignment(InterfaceHasImplementors.InterfaceDomainRoleId, element),
						new RoleAssignment(InterfaceHasImplementors.ClassDomainRoleId, relatedElementMoniker));
					SerializationUtilities.Skip(reader);
					continue;
				}
				Type linkType = typeof(InterfaceHasImplementors);
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(InterfaceHasImplementors.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for InterfaceHasImplementors!");
				InterfaceHasImplementors relationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as InterfaceHasImplementors;
				if (relationship != null) {
					if (relationship.GetType() == linkType) {
						SOLMERENToolsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(InterfaceHasImplementors));
					}
					DomainRoleInfo.SetRolePlayer(relationship, InterfaceHasImplementors.InterfaceDomainRoleId, element);
					serializer = serializationContext.Directory.GetSerializer((relationship as ModelElement).GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + (relationship as ModelElement).GetDomainClass().Name + "!");
					serializer.Read(serializationContext, relationship, reader);
				} else {
					// Skip the Xml element that could not be resolved.
					SerializationUtilities.Skip(reader);
				}
			}
		}
		
		/// <summary>
		/// Create an instance of Interface from a Xml tag. If there
		/// are more than one class that is serialized with the specified XmlTagName
		/// it will try find the actual class from Xml and deserialize into the actual class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader to read the Xml that can be mapped to an element.</param>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <returns>Instance of an element. Null, if the XmlTagName in the XmlReader doesn't match 
		/// the XmlTagName of the element or any of its derived classes.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			Debug.Assert(serializationContext != null);	// don't allow anyone to use null SerializationContext
			#region Preconditions
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion

			// Resulting element created by this method
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				// Local name of the current Xml element being read
				string localElementName = reader.LocalName;
				if (String.Compare(localElementName, this.XmlTagName, StringComparison.CurrentCulture) == 0) {
					// Create an instance of element represented by this serializer
					element = this.CreateInstance(serializationContext, reader, partition);
				} else {
					// See if the local name matches any derived classes
					// First lazy initialize the cache
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo elementClass = null;
					// Find the class info, if the local name matches any derived class
					if (derivedClasses.TryGetValue(localElementName, out elementClass) && elementClass != null) {
						// Get the serializer for this derived class
						InterfaceSerializerBase derivedClassSerializer = serializationContext.Directory.GetSerializer(elementClass.Id) as InterfaceSerializerBase;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + elementClass.Name + "!");
						// Ask the derived class serializer to create the instance
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		
		/// <summary>
		/// Create instance of an element of Interface
		/// </summary>
		/// <remarks>
		/// Derived custom serializer should override this method to
		/// create instance of a derived type. By default it returns an instance of Interface.
		/// </remarks>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader to read attributes</param>
		/// <param name="partition">Partition where to create the element</param>
		/// <returns>Created element</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
			Guid id;
			string GuidIdString = reader.GetAttribute("Id");
			try {
				if (GuidIdString == null) {
					id = System.Guid.NewGuid();
					SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				} else {
					id = new Guid(GuidIdString);
				}
				return new Interface(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			} catch (ArgumentNullException) {
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), GuidIdString);
				return null;
			} catch (FormatException) {
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), GuidIdString);
				return null;
			} catch (OverflowException) {
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), GuidIdString);
				return null;
			}
		}
		
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedList = domainClassInfo.AllDescendants;
			if (derivedList != null) {
				foreach (DomainClassInfo derivedDomainClassInfo in derivedList) {
					Type derivedClassType = derivedDomainClassInfo.ImplementationClass;
					if (derivedClassType.IsAbstract)  { continue; }
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
					if (serializer == null) { continue; }
					string xmlTag = serializer.XmlTagName;
					if (String.IsNullOrEmpty(xmlTag)) { continue; }
					Debug.Assert(!derivedClasses.ContainsKey(xmlTag));
					derivedClasses.Add(xmlTag, derivedDomainClassInfo);
				}
			}
		}
		#endregion
		#region Moniker operations
		/// <summary>
		/// Try to create an instance of a monikerTag element if the current xml element 
		/// branches to any matching class.
		/// </summary>
		/// <param name="serializationContext">All information required during serialization.</param>
		/// <param name="reader">XmlReader to read xml that represents a moniker</param>
		/// <param name="sourceRolePlayer">ModelElement that will play source role of the relationship</param>
		/// <param name="relDomainClassId">Relationship class id</param>
		/// <param name="partition">Partition to create new element</param>
		/// <returns>Returns an instance of a Moniker class if monikerTag element is found. 
		/// Otherwise returns null.</returns>
		/// <remarks>During deserialization, we assume that the input xml is schema valid. We don't do 
		///         any verification to check if the input is a schema valid Xml or not.</remarks>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			Debug.Assert(serializationContext != null);
			#region Precondition check
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			#endregion
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element) {
				// Local name of the current Xml element being read
				string localElementName = reader.LocalName;
				if (String.Compare(localElementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0) {
					// Create an instance of element represented by this serializer
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				} else {
					// See if the local name matches monikers of any derived classes
					// First lazy initialize the cache
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo monikerClass = null;
					// Find the class info, if the local name matches any derived class
					if (derivedClassMonikers.TryGetValue(localElementName, out monikerClass) && monikerClass != null) {
						// Get the serializer for this derived class
						InterfaceSerializerBase monikerSerializer = serializationContext.Directory.GetSerializer(monikerClass.Id) as InterfaceSerializerBase;
						Debug.Assert(monikerSerializer != null, "Cannot find serializer for " + monikerClass.Name + "!");
						// Ask the derived class serializer to create the instance
						moniker = monikerSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		
		/// <summary>
		/// Create an instance of Moniker referring an instance of Interface element
		/// </summary>
		/// <remarks>
		/// Derived custom serializer should override this method to
		/// create instance of a derived type. By default it returns an instance of InterfaceBase.
		/// </remarks>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="sourceRolePlayer">Instance of source ModelElement</param>
		/// <param name="relDomainClassId">Relationship Domain Id</param>
		/// <param name="partition">Partition</param>
		/// <returns>Created Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			string guidIdValue = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (guidIdValue == null) {
				// Warn if xml didn't contain any reference to the instance of a ModelElement.
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try {
				Guid theGuid = new Guid(guidIdValue);
				guidIdValue = theGuid.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(
					new MonikerKey(guidIdValue, relDomainClassId, InterfaceBase.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null) {
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			} catch (FormatException) {
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), guidIdValue);
				return null;
			} catch (OverflowException) {
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), guidIdValue);
				return null;
			}
		}
		
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(InterfaceBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedList = domainClassInfo.AllDescendants;
			if (derivedList != null) {
				foreach(DomainClassInfo derivedDomainClassInfo in derivedList) {
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
					// Verify if anyone is providing serializer for this derived class
					if (serializer == null) continue;
					string monikerTag = serializer.MonikerTagName;
					if (String.IsNullOrEmpty(monikerTag)) continue;
					Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTag));
					derivedClassMonikers.Add(monikerTag, derivedDomainClassInfo);
				}
			}
		}
		
		/// <summary>
		/// Write monikerTag element for a role of a custom domain relationship. All monikers 
		/// are written using only text.
		/// </summary>
		/// <param name="serializationContext">Serialization context for the serialization process.</param>
		/// <param name="element">ModelElement<T> instance to represent as Moniker.</param>
		/// <param name="writer">XmlWriter to write Xml for Moniker.</param>
		/// <param name="sourceRolePlayer">Instance of source model element in the relationship.</param>
		/// <param name="relSerializer">Serializer of the element that the Moniker refers. This
		/// must be an instance of subclass of T.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
			Debug.Assert(serializationContext != null);
			#region Preconditions
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			#endregion
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!String.IsNullOrEmpty(qualifiedName));
			// Write opening xml tag for moniker
			writer.WriteStartElement(this.MonikerTagName);
			// Write xml attribute that contains qualified name.
			writer.WriteAttributeString(this.MonikerAttributeName, qualifiedName);
			// Write close element tag for moniker.
			writer.WriteEndElement();
		}
		#endregion
		
		#region Write ModelElement and MonikerTag
		/// <summary>
		/// Serialize Interface into Xml.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter to write Xml into.</param>
		/// <param name="rootElementSettings">Settings of the root Xml element being written.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
			#region Preconditions
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			#endregion
			
			// Write the opening xml tag name
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else writer.WriteStartElement(this.XmlTagName);
			
			// Write version if any
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			
			// Write Id of the element
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			// Write all properties that can be mapped as xml attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Write all properties and child elements & relationship that can be mapped as Xml Elements.
			if (!serializationContext.Result.Failed) {
				WriteElements(serializationContext, element, writer);
			}
			// Write the close xml tag
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write all properties that can be serialized as Xml attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement to write Xml from.</param>
		/// <param name="writer">XmlWriter to write Xml into.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			Interface interfaceElement = element as Interface;
			Debug.Assert(interfaceElement != null, "Expecting an instance of Interface");
			if (!serializationContext.Result.Failed) {
				string nameXmlString = interfaceElement.Name;
				if (!serializationContext.Result.Failed && !String.IsNullOrEmpty(nameXmlString)) writer.WriteAttributeString("name", nameXmlString);
			}
			if (!serializationContext.Result.Failed) {
				ModifierTypeDecl modifier = interfaceElement.Modifier;
				string modifierXmlString = SerializationUtilities.GetString(serializationContext, modifier);
				if (!serializationContext.Result.Failed) {
					writer.WriteAttributeString("modifier", modifierXmlString);
				}
			}
		}
		
		/// <summary>
		/// Write all properties and custom child elements that needs to be written as xml elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement to write Xml from.</param>
		/// <param name="writer">XmlWriter to write Xml into.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
			Interface interfaceElement = element as Interface;
			Debug.Assert(interfaceElement != null, "Expecting an instance of Interface!");
			if (!serializationContext.Result.Failed) WriteChildElements(serializationContext, interfaceElement, writer);
		}
		private static void WriteChildElements(SerializationContext serializationContext, Interface element, XmlWriter writer) {
			ReadOnlyCollection<InterfaceHasOperation> operationsLinks = InterfaceHasOperation.GetLinksToOperations(element);
			if (!serializationContext.Result.Failed && operationsLinks.Count > 0) {
				writer.WriteStartElement("operations");
				Type serializerType = typeof(InterfaceHasOperation);
				foreach (InterfaceHasOperation relationship in operationsLinks) {
					if (serializationContext.Result.Failed) break;
					// If the serializer matches exactly with its super class, it follows simple form (not expanded)
					if (relationship.GetType() == serializerType) {
						// Serialize ModelElement of the RolePlayer.
						ModelElement relatedElement = relationship.Operation;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relatedElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relatedElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, relatedElement, writer);
					} else {
						// Serialize the relationship itself
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer((relationship as ModelElement).GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + (relationship as ModelElement).GetDomainClass().Name + "!");
						serializer.Write(serializationContext, (relationship as ModelElement), writer);
					}
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<InterfaceHasImplementors> classesLinks = InterfaceHasImplementors.GetLinksToClasses(element);
			if (!serializationContext.Result.Failed && classesLinks.Count > 0) {
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(InterfaceHasImplementors.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for InterfaceHasImplementors!");
				writer.WriteStartElement("classes");
				Type serializerType = typeof(InterfaceHasImplementors);
				foreach (InterfaceHasImplementors relationship in classesLinks) {
					if (serializationContext.Result.Failed) break;
					// If the serializer matches exactly with its super class, it follows simple form (not expanded)
					if (relationship.GetType() == serializerType) {
						// Serialize Moniker of the RolePlayer.
						ModelElement relatedElement = relationship.Class;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relatedElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relatedElement.GetDomainClass().Name + "!");
						serializer.WriteMoniker(serializationContext, relatedElement, writer, element, relSerializer);
					} else {
						// Serialize the relationship itself
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer((relationship as ModelElement).GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + (relationship as ModelElement).GetDomainClass().Name + "!");
						serializer.Write(serializationContext, (relationship as ModelElement), writer);
					}
				}
				writer.WriteEndElement();
			}
		}
		#endregion
		
		#region Calculate Qualified name
		/// <summary>
		/// Create an identifier which identifies the Interface uniquely in
		///               the entire model.
		/// </summary>
		/// <remarks><para>Qualified name is mostly useful to store a reference to a model
		///          element (moniker) in Xml.</para>
		///         <para>If there is more than one instance of an element that is identified
		///          using the same qualified name, a runtime error (SerializationException) 
		///          would be reported to the user. Please use the directory to resolve additional
		///          information associated with this element that would make the qualified name
		///              unique.</para></remarks>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
			#region Precondition
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			#endregion
			#region Verify if element is of correct type
			Interface instance = element as Interface;
			Debug.Assert(instance != null, "Expecting an instance of Interface!");
			#endregion
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			#region Precondition
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			#endregion
			return string.Empty;
		}
		#endregion
		#endregion
	}
}
