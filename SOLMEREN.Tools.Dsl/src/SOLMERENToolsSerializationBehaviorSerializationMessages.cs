/*
 * The messages that the serializers report while a .solmeren model or its .diagram is read or
 * written. Each method formats one text from the DomainModelResx resources, tags it with the file,
 * line and column it concerns, and adds it to the context's SerializationResult. Errors (values
 * that cannot be read, references that cannot be resolved, a format version other than the one
 * this designer writes) mark the result failed, so the load stops without throwing; warnings
 * (unknown elements, ignored values, generated ids) let the load go on.
 */
namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.Resources;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Utility class to provide serialization messages.
	/// </summary>
	public static class SOLMERENToolsSerializationBehaviorSerializationMessages
	{
		#region Resource Manager
		/// <summary>
		/// Gets the ResourceManager that holds the message texts (the domain model's resources).
		/// </summary>
		public static ResourceManager ResourceManager
		{
			[DebuggerStepThrough]
			get { return SOLMERENToolsDomainModel.SingletonResourceManager; }
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Adds a message to the context's result, at the reader's position when the reader knows it.
		/// </summary>
		private static void AddMessage(SerializationContext serializationContext, XmlReader reader, SerializationMessageKind kind, string resourceKey, params object[] args)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			int line = 0;
			int column = 0;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null && lineInfo.HasLineInfo())
			{
				line = lineInfo.LineNumber;
				column = lineInfo.LinePosition;
			}
			AddMessage(serializationContext.Result, serializationContext.Location, line, column, kind, resourceKey, args);
		}

		private static void AddMessage(SerializationResult serializationResult, string location, int line, int column, SerializationMessageKind kind, string resourceKey, params object[] args)
		{
			Debug.Assert(serializationResult != null);
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			string format = ResourceManager.GetString(resourceKey, CultureInfo.CurrentUICulture) ?? resourceKey;
			string text = string.Format(CultureInfo.CurrentCulture, format, args);
			serializationResult.AddMessage(new SerializationMessage(kind, text, location, line, column));
		}

		private static string ElementTag(XmlReader reader)
		{
			return reader == null ? string.Empty : reader.Name;
		}
		#endregion

		#region Read messages
		/// <summary>
		/// An attribute holds a value that cannot be converted to the property's type, so the element cannot be read (error).
		/// </summary>
		public static void InvalidPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Error, "InvalidPropertyValue", value, propertyName, propertyType == null ? string.Empty : propertyType.Name, ElementTag(reader));
		}

		/// <summary>
		/// The reader met an element that the serializer does not know; it is skipped (warning).
		/// </summary>
		public static void UnexpectedXmlElement(SerializationContext serializationContext, XmlReader reader)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Warning, "UnexpectedXmlElement", ElementTag(reader));
		}

		/// <summary>
		/// An attribute holds a value that cannot be converted; the property keeps its default (warning).
		/// </summary>
		public static void IgnoredPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Warning, "IgnoredPropertyValue", value, propertyName, propertyType == null ? string.Empty : propertyType.Name, ElementTag(reader));
		}

		/// <summary>
		/// A relationship element names no target role player (error).
		/// </summary>
		public static void DanglingRelationship(SerializationContext serializationContext, XmlReader reader, string relationshipName)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Error, "DanglingRelationship", relationshipName);
		}

		/// <summary>
		/// A relationship that is written in short form was found in full form; it is read anyway (warning).
		/// </summary>
		public static void ExpectingShortFormRelationship(SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Warning, "ExpectingShortFormRelationship", relationshipType == null ? string.Empty : relationshipType.Name);
		}

		/// <summary>
		/// An element has no Id; a new one was generated (warning).
		/// </summary>
		public static void MissingId(SerializationContext serializationContext, XmlReader reader, Guid newId)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Warning, "MissingId", ElementTag(reader), newId.ToString("D", CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// A moniker element lacks its moniker attribute (error).
		/// </summary>
		public static void MissingMoniker(SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Error, "MissingMoniker", ElementTag(reader), monikerAttributeName);
		}

		/// <summary>
		/// More than one schema is known for the file's namespace; the first one is used (warning).
		/// </summary>
		public static void AmbiguousSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace, string usedSchema)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Warning, "AmbiguousSchema", targetNamespace, usedSchema);
		}

		/// <summary>
		/// No schema is known for the file's namespace; the file is read without validation (information).
		/// </summary>
		public static void NoSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Info, "NoSchema", targetNamespace);
		}

		/// <summary>
		/// The file was written in another format version than the one this designer reads (error).
		/// </summary>
		public static void VersionMismatch(SerializationContext serializationContext, XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Error, "VersionMismatch", actualVersion, expectedVersion);
		}

		/// <summary>
		/// The file does not follow its schema (error).
		/// </summary>
		public static void SchemaValidationError(SerializationContext serializationContext, XmlReader reader, string message)
		{
			AddMessage(serializationContext, reader, SerializationMessageKind.Error, "SchemaValidationError", message);
		}
		#endregion

		#region Write messages
		/// <summary>
		/// An element that has no moniker was to be written as a reference (error).
		/// </summary>
		public static void CannotMonikerizeElement(SerializationContext serializationContext, string elementName)
		{
			AddMessage(serializationContext, null, SerializationMessageKind.Error, "CannotMonikerizeElement", elementName);
		}
		#endregion

		#region Moniker resolution messages
		/// <summary>
		/// A reference names no element of the model; the reference is dropped (error).
		/// </summary>
		public static void UnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			Debug.Assert(moniker != null);
			if (moniker == null) throw new ArgumentNullException("moniker");
			AddMessage(serializationResult, moniker.Location, moniker.Line, moniker.Column, SerializationMessageKind.Error, "UnresolvedMoniker", moniker.MonikerKey.Key);
		}

		/// <summary>
		/// A reference repeats a link that already exists; the repeat is dropped (warning).
		/// </summary>
		public static void MonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			Debug.Assert(moniker != null);
			if (moniker == null) throw new ArgumentNullException("moniker");
			AddMessage(serializationResult, moniker.Location, moniker.Line, moniker.Column, SerializationMessageKind.Warning, "MonikerResolvedToDuplicateLink", moniker.MonikerKey.Key);
		}

		/// <summary>
		/// Two elements share one moniker, so references to it are ambiguous (error).
		/// </summary>
		public static void AmbiguousMoniker(SerializationContext serializationContext, string moniker, ModelElement element1, ModelElement element2)
		{
			AddMessage(serializationContext, null, SerializationMessageKind.Error, "AmbiguousMoniker", moniker, SerializationUtilities.GetElementName(element1), SerializationUtilities.GetElementName(element2));
		}
		#endregion
	}
}
