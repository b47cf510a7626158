// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// the state and results of one read or write of a file, and the small XML helpers that generated serializers call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling
{
	public enum SerializationMessageKind { Info, Warning, Error }

	/// <summary>One warning or error met while a file is read or written.</summary>
	public class SerializationMessage
	{
		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column)
		{
			this.Kind = kind;
			this.Message = message;
			this.Location = location;
			this.Line = line;
			this.Column = column;
		}
		public SerializationMessageKind Kind { get; private set; }
		public string Message { get; private set; }
		public string Location { get; private set; }
		public int Line { get; private set; }
		public int Column { get; private set; }

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}): {3}: {4}", this.Location, this.Line, this.Column, this.Kind, this.Message);
		}
	}

	/// <summary>The messages of a read or write; an error marks it failed.</summary>
	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();

		public bool Failed { get; set; }
		public int Count { get { return this.messages.Count; } }

		public void AddMessage(SerializationMessage message)
		{
			if (message == null) throw new ArgumentNullException("message");
			this.messages.Add(message);
			if (message.Kind == SerializationMessageKind.Error) this.Failed = true;
		}

		public IEnumerator<SerializationMessage> GetEnumerator() { return this.messages.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
	}

	/// <summary>What serializers share during one read or write: the serializer directory, the file and the result.</summary>
	public class SerializationContext
	{
		public SerializationContext(DomainXmlSerializerDirectory directory) : this(directory, string.Empty, new SerializationResult()) { }

		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult serializationResult)
		{
			if (directory == null) throw new ArgumentNullException("directory");
			this.Directory = directory;
			this.Location = location ?? string.Empty;
			this.Result = serializationResult ?? new SerializationResult();
		}

		public DomainXmlSerializerDirectory Directory { get; private set; }
		public string Location { get; private set; }
		public SerializationResult Result { get; private set; }
		public bool WriteOptionalPropertiesWithDefaultValue { get; set; }
	}

	/// <summary>Settings of the root element of a file: target namespace and format version.</summary>
	public class RootElementSettings
	{
		public string SchemaTargetNamespace { get; set; }
		public Version Version { get; set; }
	}

	/// <summary>Finds the schema files of an XML namespace.</summary>
	public interface ISchemaResolver
	{
		IList<string> ResolveSchema(string targetNamespace);
	}

	/// <summary>Reader moves and value conversions of the generated serializers.</summary>
	public static class SerializationUtilities
	{
		/// <summary>Moves past the current element (or end tag) to the next element or end tag.</summary>
		public static void Skip(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (reader.EOF) return;
			if (reader.NodeType == XmlNodeType.Element) reader.Skip();
			else if (reader.NodeType == XmlNodeType.EndElement) reader.Read();
			ToElementOrEnd(reader);
		}

		/// <summary>Moves from a start tag to its first child element, or to its end tag when it has none.</summary>
		public static void SkipToFirstChild(XmlReader reader)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (reader.EOF) return;
			reader.Read();
			ToElementOrEnd(reader);
		}

		private static void ToElementOrEnd(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
				reader.Read();
		}

		/// <summary>Converts attribute text to a value of type T (enum names, numbers, booleans, strings).</summary>
		public static bool TryGetValue<T>(string value, out T result)
		{
			result = default(T);
			if (value == null) return false;
			if (typeof(T) == typeof(string)) { result = (T)(object)value; return true; }
			if (typeof(T).IsEnum)
			{
				try
				{
					object parsed = Enum.Parse(typeof(T), value.Trim(), true);
					result = (T)parsed;
					return true;
				}
				catch (ArgumentException) { return false; }
			}
			try
			{
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
				result = (T)converter.ConvertFromInvariantString(value);
				return true;
			}
			catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is ArgumentException || ex.InnerException is FormatException || ex.InnerException is OverflowException)
			{
				return false;
			}
		}

		/// <summary>The attribute text of a value: enum name, XML boolean (true/false), invariant number.</summary>
		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			if (value == null) return string.Empty;
			if (value is bool) return XmlConvert.ToString((bool)(object)value);
			if (typeof(T).IsEnum || typeof(T) == typeof(string)) return value.ToString();
			return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
		}

		/// <summary>
		/// Text as written to an attribute. XmlWriter and XmlReader escape and unescape markup themselves, so both
		/// directions leave the text as it is, which keeps a read after a write lossless.
		/// </summary>
		public static string EscapeXmlString(string value) { return value; }

		public static string UnescapeXmlString(string value) { return value; }

		/// <summary>A readable name of an element for messages: its name property, or its class and id.</summary>
		public static string GetElementName(ModelElement element)
		{
			if (element == null) return string.Empty;
			DomainPropertyInfo nameProperty = element.GetDomainClass().NameDomainProperty;
			string name = nameProperty == null ? null : nameProperty.GetValue(element) as string;
			return string.IsNullOrEmpty(name) ? element.GetDomainClass().Name + " " + element.Id.ToString("D", CultureInfo.InvariantCulture) : name;
		}
	}
}
