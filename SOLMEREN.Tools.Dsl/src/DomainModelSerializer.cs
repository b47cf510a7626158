using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	public class InterfaceSerializer : InterfaceSerializerBase
	{
		public InterfaceSerializer()
			:base()
		{
		}
	}

	/// <summary>
	/// Serializer to read and write instances of InterfaceOperation from SOLMERENToolsSerializationBehavior.
	/// The class is used internally by the DSL infrastructure.
	/// </summary>
	/// <remarks>
	/// Serialization is performed in full fidelity by the DSL infrastructure using this serializer.
	/// This allows you to focus only on the .xml format.
	/// </remarks>
	public class InterfaceOperationSerializer : DomainClassXmlSerializer
	{
		#region Fields
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructor
            /// <summary>
            /// Serializer to read and write instances of InterfaceOperation from SOLMERENToolsSerializationBehavior.
            /// </summary>
            /// <remarks>
            /// Serialization is performed in full fidelity by the DSL infrastructure using this serializer.
            /// This allows you to focus only on the .xml format.
            /// </remarks>
            public InterfaceOperationSerializer()
                : base()
            {
            }
		#endregion

		#region XmlTagName
			/// <summary>
			/// Returns the tag name prefix of the class represented by this serializer.
			/// </summary>
			public override string XmlTagName
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return "interfaceOperation";
				}
			}
		#endregion
	
		#region MonikerTagName
			/// <summary>
			/// Returns the moniker tag name of the class represented by this serializer.
			/// </summary>
			public override string MonikerTagName
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
                    return String.Empty;
				}
			}
		#endregion

		#region MonikerAttributeName
			/// <summary>
			/// Returns the attribute name in a moniker that contains the name of
			/// an element instance.
			/// </summary>
			public override string MonikerAttributeName
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return String.Empty;
				}
			}
		#endregion

		#region Read
		/// <summary>
		/// Constructs an instance of the class represented by this serializer and resolves its
		/// identifier.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation instance to be deserialized.</param>
		/// <param name="reader">Xml reader to read data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			#region Check parameters and initialize output variables
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			#endregion

			//Read properties
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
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
		/// Reads properties from Xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation instance to be deserialized.</param>
		/// <param name="reader">Xml reader to read data from.</param>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			InterfaceOperation instance = element as InterfaceOperation;
			Debug.Assert(instance != null, "Expecting an instance of InterfaceOperation");

			string stringValue;

			#region Type
			if (!serializationContext.Result.Failed)
			{
				stringValue = reader.GetAttribute("type");

				if (stringValue != null) // Optional
				{
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out propertyValue))
					{
						instance.Type = propertyValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(string), stringValue);
					}
				}
			}
			#endregion
			#region Parameters
			if (!serializationContext.Result.Failed)
			{
				stringValue = reader.GetAttribute("parameters");

				if (stringValue != null) // Optional
				{
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out propertyValue))
					{
						instance.Parameters = propertyValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "parameters", typeof(string), stringValue);
					}
				}
			}
			#endregion
			#region Name
			if (!serializationContext.Result.Failed)
			{
				stringValue = reader.GetAttribute("name");

				if (stringValue != null) // Optional
				{
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out propertyValue))
					{
						instance.Name = propertyValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), stringValue);
					}
				}
			}
			#endregion
			#region Description
			if (!serializationContext.Result.Failed)
			{
				stringValue = reader.GetAttribute("description");

				if (stringValue != null) // Optional
				{
					string propertyValue;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out propertyValue))
					{
						instance.Description = propertyValue;
					}
					else
					{
						SOLMERENToolsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), stringValue);
					}
				}
			}
			#endregion
		}
		/// <summary>
		/// Reads model element's properties and child elements from Xml elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation instance to be deserialized.</param>
		/// <param name="reader">Xml reader to read data from.</param>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
		}
		#endregion
		
		#region CreateInstance
		/// <summary>
		/// Schema instance can represent a base class or any of its derived classes.
		/// This method creates an instance of a proper class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to read data from.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <returns>An instance of InterfaceOperation or its derived classes.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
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

			ModelElement instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string name = reader.LocalName;

				if (String.Compare(name, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClasses != null);

					DomainClassInfo classInfo = null;

					if (derivedClasses.TryGetValue(name, out classInfo) && classInfo != null)
					{
						InterfaceOperationSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as InterfaceOperationSerializer;

						Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");

						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// Creates an instance of a class represented by this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to read data from.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <returns>A new instance of InterfaceOperation.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
            return new InterfaceOperation(partition);
		}

		/// <summary>
		///  Constructs a lookup table that associates class
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to get meta-model information from.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// We store  classes using string comparer since well-formed .xml is case sensitive and all element
			// xml names used by this serializer exactly match the corresponding class moniker names as opposed to class names.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(InterfaceOperation.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derived = rootClass.AllDescendants;
			if (derived != null)
			{
				foreach (DomainClassInfo classInfo in derived)
				{
					Type implClass = classInfo.ImplementationClass;
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id);

						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;

							if (!string.IsNullOrEmpty(xmlTagName))
							{
							    Debug.Assert(! derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, classInfo);
							}
						}
					}
				}
			}
		}
		#endregion

		#region TryCreateMonikerInstance



		/// <summary>
		/// Schema instance can represent a base class or any of its derived classes.
		/// This method creates an instance of a proper class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to read data from.</param>
		/// <param name="sourceRolePlayer">Element to use as a reference point when resolving child monikers.</param>
		/// <param name="relDomainClassId">Id of the parent-child relationship between sourceRolePlayer and the child monikers being resolved.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <returns>An instance of InterfaceOperation or its derived classes.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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


			Moniker instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string name = reader.LocalName;

				if (String.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo classInfo = null;

					if (derivedClassMonikers.TryGetValue(name, out classInfo) && classInfo != null)
					{
						InterfaceOperationSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as InterfaceOperationSerializer;

						Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");

						instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return instance;
		}

			/// <summary>
		/// Creates an instance of a class represented by this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to read data from.</param>
		/// <param name="sourceRolePlayer">Element to use as a reference point when resolving child monikers.</param>
		/// <param name="relDomainClassId">Id of the parent-child relationship between InterfaceOperation and the child monikers being resolved.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <returns>A new instance of InterfaceOperation.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		///  Constructs a lookup table that associates class
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to get meta-model information from.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			// We store  classes using string comparer since well-formed .xml is case sensitive and all element
			// xml names used by this serializer exactly match the corresponding class moniker names as opposed to class names.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(InterfaceOperation.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derived = rootClass.AllDescendants;
			if (derived != null)
			{
				foreach (DomainClassInfo classInfo in derived)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id);

					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;

						if (!string.IsNullOrEmpty(monikerTagName))
						{
						    Debug.Assert(! derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, classInfo);
						}
					}
				}
			}
		}

		#endregion

		#region WriteMoniker
		/// <summary>
		/// Serializes a (dangling) moniker corresponding to an instance of InterfaceOperation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation instance to be serialized.</param>
		/// <param name="writer">Xml writer to write data to.</param>
		/// <param name="sourceRolePlayer">Parent element.</param>
		/// <param name="relSerializer">Serializer for the parent-child relationship that identifies the parent.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "InterfaceOperation");
		}
		#endregion

		#region Write
		/// <summary>
		/// Serializes an instance of InterfaceOperation into a given XmlWriter.
		///
		/// Instance is serialized into an element represented by this serializer, with nested custom and custom
		/// children elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation instance to be serialized.</param>
		/// <param name="writer">Xml writer to write data to.</param>
		/// <param name="rootElementSettings">Optional settings if the element being written is the schema document root.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check parameters and initialize output variables
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");

			#endregion
			
			// Write start of InterfaceOperation
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			#region Write properties as attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);
			#endregion

			// Write embedded elements
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			// Close InterfaceOperation
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes model element's local properties as Xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation instance to be serialized.</param>
		/// <param name="writer">Xml writer to write data to.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			InterfaceOperation instance = element as InterfaceOperation;
			Debug.Assert(instance != null, "Expecting an instance of InterfaceOperation");

			string stringValue;

			#region Type
			if (!serializationContext.Result.Failed)
			{
				stringValue = instance.Type;

				if (!serializationContext.Result.Failed)
				{
					if (stringValue != null && (serializationContext.WriteOptionalPropertiesWithDefaultValue || 
						String.CompareOrdinal(stringValue, "void") != 0))
					{
						writer.WriteAttributeString("type", stringValue);
					}
				}
			}
			#endregion
			#region Parameters
			if (!serializationContext.Result.Failed)
			{
				stringValue = instance.Parameters;

				if (!serializationContext.Result.Failed)
				{
					if (!String.IsNullOrEmpty(stringValue))
						writer.WriteAttributeString("parameters", stringValue);
				}
			}
			#endregion
			#region Name
			if (!serializationContext.Result.Failed)
			{
				stringValue = instance.Name;

				if (!serializationContext.Result.Failed)
				{
					if (!String.IsNullOrEmpty(stringValue))
						writer.WriteAttributeString("name", stringValue);
				}
			}
			#endregion
			#region Description
			if (!serializationContext.Result.Failed)
			{
				stringValue = instance.Description;

				if (!serializationContext.Result.Failed)
				{
					if (!String.IsNullOrEmpty(stringValue))
						writer.WriteAttributeString("description", stringValue);
				}
			}
			#endregion
		}
		/// <summary>
		/// Writes model element's child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">InterfaceOperation instance to be serialized.</param>
		/// <param name="writer">Xml writer to write data to.</param>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
		}
		#endregion

		#region CalculateQualifiedName
		/// <summary>
		/// Calculates the qualified name for the given element.
		/// </summary>
		/// <param name="directory">Serializer directory to lookup serialiers that correspond to other elements in the given model element's scope.</param>
		/// <param name="element">Model element.</param>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			InterfaceOperation instance = element as InterfaceOperation;
			Debug.Assert(instance != null, "Expecting an instance of InterfaceOperation!");

			ModelElement parentElement = instance.Interface;
			if (parentElement != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentElement.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parentElement.GetDomainClass().Name + "!");

				return parentSerializer.CalculateQualifiedName(directory, parentElement);
			}
			else
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Calculates the qualifier for the  moniker corresponding to the given element.
		/// </summary>
		/// <param name="directory">Serializer directory to lookup serialiers that correspond to other elements in the given model element's scope.</param>
		/// <param name="element">Model element.</param>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			InterfaceOperation instance = element as InterfaceOperation;
			Debug.Assert(instance != null, "Expecting an instance of InterfaceOperation!");

			ModelElement scopeElement = instance.Interface;
			if (scopeElement != null)
			{
				DomainClassXmlSerializer scopeMonikerSerializer = directory.GetSerializer(scopeElement.GetDomainClass().Id);
				Debug.Assert(scopeMonikerSerializer != null, "Cannot find serializer for " + scopeElement.GetDomainClass().Name + "!");

				return scopeMonikerSerializer.GetMonikerQualifier(directory, scopeElement);
			}
			else
			{
				return String.Empty;
			}
		}
		#endregion
	}
}
