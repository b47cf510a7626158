namespace SOLMEREN.Tools.Dsl
{
	#region ModelHasCommentsSerializer class
	/// <summary>
	/// Serializer for ModelHasComments
	/// </summary>
	public class ModelHasCommentsSerializer : global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// ModelHasCommentsSerializer Constructor
		/// </summary>
		public ModelHasCommentsSerializer()
			: base()
		{
		}
		#endregion
		#region Identity Methods
		/// <summary>
		/// Gets the name to be used as the root-node tag in the mdel file for the class
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "modelHasComments";
			}
		}
		/// <summary>
		/// Gets the tag name for the Moniker element.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Gets the name for the monikerAttribute attribute used to specify the absolute tag name of types.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion
		#region Read Methods
		/// <summary>
		/// The Read method called by the framework and that recursively descends the model.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="element"> ModelElement to deserialize. </param>
		/// <param name="reader"> Xml reader. </param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							global::SOLMEREN.Tools.Dsl.SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					global::SOLMEREN.Tools.Dsl.SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelHasComments");
				}
			}
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Read and bind target role player element or link.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="element"> ModelElement to deserialize. </param>
		/// <param name="reader"> Xml reader. </param>
		protected virtual void ReadTargetRolePlayer(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::Microsoft.VisualStudio.Modeling.ModelElement commentInstance = null;
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(CommentBase.DomainClassId);
			global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for Comment!");
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				commentInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (commentInstance != null)
				{
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as global::Microsoft.VisualStudio.Modeling.ElementLink, global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId, commentInstance);
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer2 = serializationContext.Directory.GetSerializer(commentInstance.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(serializer2 != null, "Cannot find serializer for " + commentInstance.GetDomainClass().Name + "!");
					serializer2.Read(serializationContext, commentInstance, reader);
					break;
				}
				global::SOLMEREN.Tools.Dsl.SOLMERENToolsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
			if (commentInstance == null)
			{
				global::SOLMEREN.Tools.Dsl.SOLMERENToolsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "ModelHasComments");
			}
		}
		/// <summary>
		/// Read properties from attributes.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="element"> ModelElement to deserialize. </param>
		/// <param name="reader"> Xml reader. </param>
		protected virtual void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}
		/// <summary>
		/// Read child elements - if not the first child element, will call local version if this is not the root.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="element"> ModelElement to deserialize. </param>
		/// <param name="reader"> Xml reader. </param>
		protected virtual void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}
		#endregion
		#region TryCreateInstance Methods
		/// <summary>
		/// TryCreateInstance an instance of ModelHasComments.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="reader"> Xml reader. </param>
		/// <param name="partition"> Partition. </param>
		/// <returns>Created instance or null if cannot support the element.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// This method doesn't create any instance - it just delegates to the derived types.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="reader"> Xml reader. </param>
		/// <param name="partition"> Partition. </param>
		/// <returns> ElementLink of created elements. </returns>
		public override global::Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}
		private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (!derivedTypesOnly && string.Compare(tagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (this.derivedClasses.TryGetValue(tagName, out domainClassInfo) && domainClassInfo != null)
					{
						global::SOLMEREN.Tools.Dsl.ModelHasCommentsSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as global::SOLMEREN.Tools.Dsl.ModelHasCommentsSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates an instance of ModelHasComments with placeholder role assignments.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			return new global::SOLMEREN.Tools.Dsl.ModelHasComments(partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::SOLMEREN.Tools.Dsl.ModelHasComments.ModelDomainRoleId), global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::SOLMEREN.Tools.Dsl.ModelHasComments.CommentDomainRoleId) });
		}
		/// <summary>
		/// Lazily constructs a dictionary for a quick tag-lookup of derived
		/// classes. This method is called the first time that a tag is not resolved
		/// by the normal algorithm in TryCreateInstance.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo modelHasCommentsDomainClass = domainDataDirectory.GetDomainClass(ModelHasComments.DomainClassId);
			global::System.Diagnostics.Debug.Assert(modelHasCommentsDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedTypes = modelHasCommentsDomainClass.AllDescendants;
			if (derivedTypes != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedType in derivedTypes)
				{
					global::System.Type implementationClass = derivedType.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedTypeSerializer = serializationContext.Directory.GetSerializer(derivedType.Id);
						if (derivedTypeSerializer != null)
						{
							string derivedTypeTag = derivedTypeSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedTypeTag))
							{
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(derivedTypeTag));
								this.derivedClasses.Add(derivedTypeTag, derivedType);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker Methods
		/// <summary>
		/// Try to create a ModelHasComments instance based on a Moniker (not expected).
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="reader"> Xml reader. </param>
		/// <param name="sourceRolePlayer"> ModelElement or ElementLink of the contextModelElement that provides the in process store location. </param>
		/// <param name="relDomainClassId"> The domain class Id for the relationship. </param>
		/// <param name="partition"> Partition. </param>
		/// <returns> Created moniker or null if cannot support the element. </returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (string.Compare(tagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					monikerInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out domainClassInfo) && domainClassInfo != null)
					{
						global::SOLMEREN.Tools.Dsl.ModelHasCommentsSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as global::SOLMEREN.Tools.Dsl.ModelHasCommentsSerializer;
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						monikerInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}
		/// <summary>
		/// Monikers are not supported for ModelHasComments.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			throw new global::System.NotSupportedException();
		}
		/// <summary>
		/// Lazily constructs a dictionary for a quick tag-lookup of derived classes' monikers.
		/// This method is called the first time that a tag is not resolved by the normal
		/// algorithm in TryCreateMonikerInstance.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo modelRootDomainClass = domainDataDirectory.GetDomainClass(ModelHasComments.DomainClassId);
			global::System.Diagnostics.Debug.Assert(modelRootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedTypes = modelRootDomainClass.AllDescendants;
			if (derivedTypes != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedType in derivedTypes)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedTypeSerializer = serializationContext.Directory.GetSerializer(derivedType.Id);
					if (derivedTypeSerializer != null)
					{
						string derivedTypeTag = derivedTypeSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedTypeTag))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedTypeTag));
							this.derivedClassMonikers.Add(derivedTypeTag, derivedType);
						}
					}
				}
			}
		}
		#endregion
		#region Write Methods
		/// <summary>
		/// Write a moniker for the specified ModelHasComments instance.
		/// </summary>
		/// <param name="serializationContext"> SerializationContext </param>
		/// <param name="element"> The element to serialize. </param>
		/// <param name="writer"> Xml writer. </param>
		/// <param name="sourceRolePlayer"> ModelElement or ElementLink at the source end of the EmbeddingElementLink that is writing the moniker - used to determine nested location. </param>
		/// <param name="relSerializer"> The relationship that's writing this moniker. </param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			global::SOLMEREN.Tools.Dsl.SOLMERENToolsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ModelHasComments");
		}
		/// <summary>
		/// Write the specified ModelHasComments relationship.
		/// </summary>
		/// <param name="serializationContext"> SerializationContext </param>
		/// <param name="element"> The element to serialize. </param>
		/// <param name="writer"> Xml writer. </param>
		/// <param name="rootElementSettings"> Root element settings. </param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			throw new global::System.NotSupportedException();
		}
		/// <summary>
		/// Write properties of the specified ModelHasComments instance as XML attributes.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="element"> Element of this serializer class. </param>
		/// <param name="writer"> Xml writer. </param>
		protected virtual void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}
		/// <summary>
		/// Write child elements.
		/// </summary>
		/// <param name="serializationContext"> Serialization context. </param>
		/// <param name="element"> Element of this serializer class. </param>
		/// <param name="writer"> Xml writer. </param>
		protected virtual void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}
		#endregion
		#region CalculateQualifiedName and GetMonikerQualifier Methods
		/// <summary>
		/// Calculates the qualified name of the specified instance.
		/// </summary>
		/// <param name="directory"> Xml serializer directory. </param>
		/// <param name="element"> The element to serialize. </param>
		/// <returns>QualifiedName.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::SOLMEREN.Tools.Dsl.ModelHasComments modelHasCommentsInstance = element as global::SOLMEREN.Tools.Dsl.ModelHasComments;
			System.Diagnostics.Debug.Assert(modelHasCommentsInstance != null, "Expecting an instance of ModelHasComments!");
			global::Microsoft.VisualStudio.Modeling.ModelElement modelRootElement = modelHasCommentsInstance.Model;
			if (modelRootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer qualifiedNameSerializer = directory.GetSerializer(modelRootElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(qualifiedNameSerializer != null, "Cannot find serializer for " + modelRootElement.GetDomainClass().Name + "!");
				return qualifiedNameSerializer.CalculateQualifiedName(directory, modelRootElement);
			}
			return string.Empty;
		}
		/// <summary>
		/// Gets the value to be used in the qualifier attribute of a Moniker (the "source" from the classProperty).
		/// </summary>
		/// <param name="directory"> Xml serializer directory. </param>
		/// <param name="element"> The element to serialize. </param>
		/// <returns>QualifiedName.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::SOLMEREN.Tools.Dsl.ModelHasComments modelHasCommentsInstance = element as global::SOLMEREN.Tools.Dsl.ModelHasComments;
			System.Diagnostics.Debug.Assert(modelHasCommentsInstance != null, "Expecting an instance of ModelHasComments!");
			global::Microsoft.VisualStudio.Modeling.ModelElement modelRootElement = modelHasCommentsInstance.Model;
			if (modelRootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer qualifiedNameSerializer = directory.GetSerializer(modelRootElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(qualifiedNameSerializer != null, "Cannot find serializer for " + modelRootElement.GetDomainClass().Name + "!");
				return qualifiedNameSerializer.GetMonikerQualifier(directory, modelRootElement);
			}
			return string.Empty;
		}
		#endregion
		#region SerializesId and UsesFullForm Properties
		/// <summary>
		/// Returns true if default serialization of ids is required for the model element - typically these are root-level reacable elements of the model file, such as views.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Returns true if full form serialization is required for the model element - typically these are elements that have internal structure or links that can only be accessed from within the context of the other instance.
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
