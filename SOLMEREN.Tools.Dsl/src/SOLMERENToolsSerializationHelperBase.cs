/*
 * The load and save engine of the designer. A .solmeren file holds the model (root <model>) and a
 * .diagram file beside it holds the class diagram (root <classDiagram>). Loading reads both in one
 * serializing transaction: first the model, then the diagram, whose shapes refer to model elements
 * by moniker, and then resolves every moniker. A model without a readable .diagram gets a new
 * ClassDiagram linked to it as its presentation. Any error in the model file leaves the store as it
 * was and returns null; the messages stay in the SerializationResult. Saving writes each file to
 * memory first and replaces the file only when nothing failed.
 */
namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using DslValidation = global::Microsoft.VisualStudio.Modeling.Validation;

	/// <summary>
	/// Helper class for serializing and deserializing SOLMERENTools models.
	/// </summary>
	public abstract class SOLMERENToolsSerializationHelperBase
	{
		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		protected SOLMERENToolsSerializationHelperBase()
		{
		}
		#endregion

		#region Serializer directory and moniker resolvers
		/// <summary>
		/// Creates the serializer directory that holds the serializers of the SOLMERENTools serialization behavior.
		/// </summary>
		/// <param name="store">Store the directory serves.</param>
		public virtual DomainXmlSerializerDirectory GetDirectory(Store store)
		{
			#region Check Parameters
			if (store == null)
				throw new ArgumentNullException("store");
			#endregion
			DomainXmlSerializerDirectory directory = new DomainXmlSerializerDirectory();
			directory.AddBehavior(SOLMERENToolsSerializationBehavior.Instance);
			return directory;
		}

		/// <summary>
		/// Returns the moniker resolvers of the store, keyed by the id of the domain model whose elements each one resolves.
		/// </summary>
		/// <param name="store">Store for which the resolvers are made.</param>
		public virtual IDictionary<Guid, IMonikerResolver> GetMonikerResolvers(Store store)
		{
			#region Check Parameters
			if (store == null)
				throw new ArgumentNullException("store");
			#endregion
			Dictionary<Guid, IMonikerResolver> result = new Dictionary<Guid, IMonikerResolver>();
			result.Add(SOLMERENToolsDomainModel.DomainModelId, new SOLMERENToolsSerializationBehaviorMonikerResolver(store, this.GetDirectory(store)));
			return result;
		}
		#endregion

		#region Load
		/// <summary>
		/// Loads a SOLMERENTools model and its diagram. A missing or unreadable diagram is replaced by a new one.
		/// </summary>
		/// <param name="serializationResult">Stores serialization result from the load operation.</param>
		/// <param name="store">Store into which the model and diagram are loaded.</param>
		/// <param name="modelFileName">Name of the file from which the model is loaded.</param>
		/// <param name="diagramFileName">Name of the file from which the diagram is loaded.</param>
		/// <param name="schemaResolver">An ISchemaResolver that allows the serializer to do schema validation on the root element (and everything inside it).</param>
		/// <param name="validationController">The ValidationController that runs the Load validation after a successful load; may be null.</param>
		/// <returns>The loaded Model instance, or null when the model file could not be read.</returns>
		public virtual Model LoadModelAndDiagram(SerializationResult serializationResult, Store store, string modelFileName, string diagramFileName, ISchemaResolver schemaResolver, DslValidation::ValidationController validationController)
		{
			#region Check Parameters
			if (serializationResult == null)
				throw new ArgumentNullException("serializationResult");
			if (store == null)
				throw new ArgumentNullException("store");
			if (string.IsNullOrEmpty(modelFileName))
				throw new ArgumentNullException("modelFileName");
			if (string.IsNullOrEmpty(diagramFileName))
				throw new ArgumentNullException("diagramFileName");
			#endregion

			Model modelRoot = null;
			Partition partition = store.DefaultPartition;
			DomainXmlSerializerDirectory directory = this.GetDirectory(store);
			SOLMERENToolsSerializationBehaviorMonikerResolver resolver = new SOLMERENToolsSerializationBehaviorMonikerResolver(store, directory);
			using (Transaction transaction = store.TransactionManager.BeginTransaction("Load model and diagram", true))
			{
				SerializationContext modelContext = new SerializationContext(directory, modelFileName, serializationResult);
				modelRoot = this.ReadRootElement(modelContext, partition, modelFileName, Model.DomainClassId, schemaResolver) as Model;
				if (modelRoot == null && !serializationResult.Failed)
				{	// An empty model file gives a new, empty model.
					modelRoot = new Model(partition);
				}
				if (!serializationResult.Failed)
				{
					resolver.ResolveMonikers(modelContext);
				}
				if (serializationResult.Failed)
				{	// The transaction is rolled back when disposed, so nothing of the file stays in the store.
					return null;
				}

				ClassDiagram diagram = this.LoadDiagram(serializationResult, partition, modelRoot, diagramFileName, directory, resolver, schemaResolver);
				if (diagram == null)
				{	// No usable diagram: make a new one for the model.
					diagram = new ClassDiagram(partition);
					diagram.Associate(modelRoot);
				}
				else
				{
					diagram.PlaceChildShapes();
				}
				transaction.Commit();
			}

			if (validationController != null)
			{
				validationController.Validate(store, DslValidation::ValidationCategories.Load);
			}
			return modelRoot;
		}

		/// <summary>
		/// Reads the diagram file inside a nested transaction. When the diagram cannot be read, its messages are kept as
		/// warnings, what was read of it is undone and null is returned, so the caller creates a new diagram.
		/// </summary>
		private ClassDiagram LoadDiagram(SerializationResult serializationResult, Partition partition, Model modelRoot, string diagramFileName, DomainXmlSerializerDirectory directory, SOLMERENToolsSerializationBehaviorMonikerResolver resolver, ISchemaResolver schemaResolver)
		{
			if (!File.Exists(diagramFileName))
			{
				return null;
			}
			SerializationResult diagramResult = new SerializationResult();
			SerializationContext diagramContext = new SerializationContext(directory, diagramFileName, diagramResult);
			ClassDiagram diagram = null;
			using (Transaction transaction = partition.Store.TransactionManager.BeginTransaction("Load diagram", true))
			{
				diagram = this.ReadRootElement(diagramContext, partition, diagramFileName, ClassDiagram.DomainClassId, schemaResolver) as ClassDiagram;
				if (diagram != null && !diagramResult.Failed)
				{
					resolver.ResolveMonikers(diagramContext);
				}
				if (diagram != null && !diagramResult.Failed && diagram.ModelElement != modelRoot)
				{	// The diagram presents another model (or none): link it to this one.
					diagram.Associate(modelRoot);
				}
				if (diagram != null && !diagramResult.Failed)
				{
					transaction.Commit();
				}
				else
				{
					diagram = null;
					transaction.Rollback();
				}
			}
			foreach (SerializationMessage message in diagramResult)
			{	// Problems of the diagram never stop the model from opening.
				SerializationMessageKind kind = message.Kind == SerializationMessageKind.Error ? SerializationMessageKind.Warning : message.Kind;
				serializationResult.AddMessage(new SerializationMessage(kind, message.Message, message.Location, message.Line, message.Column));
			}
			return diagram;
		}

		/// <summary>
		/// Reads the root element of a file with the serializer of the given class. Returns null for an empty file; a file that is not
		/// well-formed XML or whose root element is of another kind is reported as an error.
		/// </summary>
		private ModelElement ReadRootElement(SerializationContext serializationContext, Partition partition, string fileName, Guid rootClassId, ISchemaResolver schemaResolver)
		{
			DomainClassXmlSerializer rootSerializer = serializationContext.Directory.GetSerializer(rootClassId);
			Debug.Assert(rootSerializer != null, "Cannot find serializer for the root element!");
			ModelElement root = null;
			try
			{
				using (FileStream fileStream = File.OpenRead(fileName))
				{
					if (fileStream.Length <= 5)
					{	// Blank (or almost blank, to account for encoding header bytes) files hold no element.
						return null;
					}
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.IgnoreWhitespace = true;
					settings.IgnoreComments = true;
					settings.IgnoreProcessingInstructions = true;
					settings.DtdProcessing = DtdProcessing.Prohibit;
					using (XmlReader reader = XmlReader.Create(fileStream, settings))
					{
						reader.MoveToContent();
						root = rootSerializer.TryCreateInstance(serializationContext, reader, partition);
						if (root == null)
						{
							if (!serializationContext.Result.Failed)
							{
								this.AddError(serializationContext, reader as IXmlLineInfo, string.Format(CultureInfo.CurrentCulture,
									SOLMERENToolsSerializationBehaviorSerializationMessages.ResourceManager.GetString("UnexpectedRootElement") ?? "{0}", reader.Name, rootSerializer.XmlTagName));
							}
						}
						else
						{
							rootSerializer.ReadRootElement(serializationContext, root, reader, schemaResolver);
						}
					}
				}
			}
			catch (XmlException ex)
			{
				this.AddError(serializationContext, ex.LineNumber, ex.LinePosition, ex.Message);
			}
			catch (IOException ex)
			{
				this.AddError(serializationContext, 0, 0, ex.Message);
			}
			catch (UnauthorizedAccessException ex)
			{
				this.AddError(serializationContext, 0, 0, ex.Message);
			}
			return serializationContext.Result.Failed ? null : root;
		}

		private void AddError(SerializationContext serializationContext, IXmlLineInfo lineInfo, string message)
		{
			bool hasLine = lineInfo != null && lineInfo.HasLineInfo();
			this.AddError(serializationContext, hasLine ? lineInfo.LineNumber : 0, hasLine ? lineInfo.LinePosition : 0, message);
		}

		private void AddError(SerializationContext serializationContext, int line, int column, string message)
		{
			serializationContext.Result.AddMessage(new SerializationMessage(SerializationMessageKind.Error, message, serializationContext.Location, line, column));
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the given model to the given file, with the given encoding.
		/// </summary>
		/// <param name="serializationResult">Stores serialization result from the save operation.</param>
		/// <param name="modelRoot">Model instance to be saved.</param>
		/// <param name="fileName">Name of the file in which the Model instance will be saved.</param>
		/// <param name="encoding">Encoding to use when saving the Model instance.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Whether optional properties with default value will be saved.</param>
		public virtual void SaveModel(SerializationResult serializationResult, Model modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			#region Check Parameters
			if (serializationResult == null)
				throw new ArgumentNullException("serializationResult");
			if (modelRoot == null)
				throw new ArgumentNullException("modelRoot");
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException("fileName");
			#endregion

			DomainXmlSerializerDirectory directory = this.GetDirectory(modelRoot.Store);
			byte[] content = this.WriteRootElement(serializationResult, directory, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue);
			if (!serializationResult.Failed && content != null)
			{
				this.WriteFile(serializationResult, fileName, content);
			}
		}

		/// <summary>
		/// Saves the given model and diagram to the given files, with the given encoding. Neither file is written when either fails.
		/// </summary>
		/// <param name="serializationResult">Stores serialization result from the save operation.</param>
		/// <param name="modelRoot">Model instance to be saved.</param>
		/// <param name="modelFileName">Name of the file in which the model will be saved.</param>
		/// <param name="diagram">ClassDiagram to be saved.</param>
		/// <param name="diagramFileName">Name of the file in which the diagram will be saved.</param>
		/// <param name="encoding">Encoding to use when saving the model and the diagram.</param>
		/// <param name="writeOptionalPropertiesWithDefaultValue">Whether optional properties with default value will be saved.</param>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, Model modelRoot, string modelFileName, ClassDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			#region Check Parameters
			if (serializationResult == null)
				throw new ArgumentNullException("serializationResult");
			if (modelRoot == null)
				throw new ArgumentNullException("modelRoot");
			if (string.IsNullOrEmpty(modelFileName))
				throw new ArgumentNullException("modelFileName");
			if (diagram == null)
				throw new ArgumentNullException("diagram");
			if (string.IsNullOrEmpty(diagramFileName))
				throw new ArgumentNullException("diagramFileName");
			#endregion

			DomainXmlSerializerDirectory directory = this.GetDirectory(modelRoot.Store);
			byte[] modelContent = this.WriteRootElement(serializationResult, directory, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue);
			if (serializationResult.Failed) return;
			byte[] diagramContent = this.WriteRootElement(serializationResult, directory, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue);
			if (serializationResult.Failed) return;
			this.WriteFile(serializationResult, modelFileName, modelContent);
			if (serializationResult.Failed) return;
			this.WriteFile(serializationResult, diagramFileName, diagramContent);
		}

		/// <summary>
		/// Writes the root element into memory and returns the bytes, or null when the write failed.
		/// </summary>
		private byte[] WriteRootElement(SerializationResult serializationResult, DomainXmlSerializerDirectory directory, ModelElement rootElement, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			DomainClassXmlSerializer rootSerializer = directory.GetSerializer(rootElement.GetDomainClass().Id);
			Debug.Assert(rootSerializer != null, "Cannot find serializer for " + rootElement.GetDomainClass().Name + "!");
			SerializationContext serializationContext = new SerializationContext(directory, fileName, serializationResult);
			serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = encoding ?? new UTF8Encoding(false);
			using (MemoryStream stream = new MemoryStream())
			{
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					rootSerializer.WriteRootElement(serializationContext, rootElement, writer);
				}
				return serializationResult.Failed ? null : stream.ToArray();
			}
		}

		private void WriteFile(SerializationResult serializationResult, string fileName, byte[] content)
		{
			try
			{
				File.WriteAllBytes(fileName, content);
			}
			catch (IOException ex)
			{
				serializationResult.AddMessage(new SerializationMessage(SerializationMessageKind.Error, ex.Message, fileName, 0, 0));
			}
			catch (UnauthorizedAccessException ex)
			{
				serializationResult.AddMessage(new SerializationMessage(SerializationMessageKind.Error, ex.Message, fileName, 0, 0));
			}
		}
		#endregion
	}
}
