// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// the serializer directory and the bases of the generated element and relationship serializers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Pairs a domain class id with the serializer type for it.</summary>
	public class DomainXmlSerializerDirectoryEntry
	{
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
		{
			if (serializerType == null) throw new ArgumentNullException("serializerType");
			this.DomainClassId = domainClassId;
			this.SerializerType = serializerType;
		}
		public Guid DomainClassId { get; private set; }
		public Type SerializerType { get; private set; }
	}

	/// <summary>The serializers of a domain model (generated subclasses list them).</summary>
	public abstract class DomainXmlSerializationBehavior
	{
		protected DomainXmlSerializationBehavior() { }
		public abstract ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers { get; }
	}

	/// <summary>One serializer instance per domain class id, from the behaviors added to it.</summary>
	public class DomainXmlSerializerDirectory
	{
		private readonly Dictionary<Guid, Type> types = new Dictionary<Guid, Type>();
		private readonly Dictionary<Guid, DomainClassXmlSerializer> instances = new Dictionary<Guid, DomainClassXmlSerializer>();

		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			if (behavior == null) throw new ArgumentNullException("behavior");
			foreach (DomainXmlSerializerDirectoryEntry entry in behavior.AllSerializers)
			{
				this.types[entry.DomainClassId] = entry.SerializerType;
				this.instances.Remove(entry.DomainClassId);
			}
		}

		/// <summary>The serializer of the class id, or null when none is registered.</summary>
		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer serializer;
			if (this.instances.TryGetValue(domainClassId, out serializer)) return serializer;
			Type type;
			if (!this.types.TryGetValue(domainClassId, out type)) return null;
			serializer = (DomainClassXmlSerializer)Activator.CreateInstance(type, true);
			this.instances.Add(domainClassId, serializer);
			return serializer;
		}
	}

	/// <summary>
	/// Base of the serializer of one domain class. Generated serializers override every member; the base does the
	/// plain form: an element named XmlTagName with an Id attribute, and a moniker named MonikerTagName.
	/// </summary>
	public abstract class DomainClassXmlSerializer
	{
		protected DomainClassXmlSerializer() { }

		public virtual string XmlTagName { get { return string.Empty; } }
		public virtual string MonikerTagName { get { return string.Empty; } }
		public virtual string MonikerAttributeName { get { return string.Empty; } }

		/// <summary>Reads the element at the reader into the given element; the base reads nothing and moves past it.</summary>
		public virtual void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			SerializationUtilities.Skip(reader);
		}

		/// <summary>Writes the element with its Id attribute; generated serializers add its properties and children.</summary>
		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			writer.WriteEndElement();
		}

		/// <summary>Writes a nested (not root) element.</summary>
		public void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			this.Write(serializationContext, element, writer, null);
		}

		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, this.CalculateQualifiedName(serializationContext.Directory, element));
			writer.WriteEndElement();
		}

		/// <summary>Creates the element when the reader is on this serializer's tag, else returns null.</summary>
		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (!serializationContext.Result.Failed && reader.NodeType == XmlNodeType.Element
				&& string.Equals(reader.LocalName, this.XmlTagName, StringComparison.Ordinal))
				return this.CreateInstance(serializationContext, reader, partition);
			return null;
		}

		/// <summary>Generated serializers create their class here; the base knows no class and creates nothing.</summary>
		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return null;
		}

		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (!serializationContext.Result.Failed && reader.NodeType == XmlNodeType.Element
				&& string.Equals(reader.LocalName, this.MonikerTagName, StringComparison.Ordinal))
				return this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
			return null;
		}

		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return null;
		}

		/// <summary>The moniker text of the element; the base uses its id.</summary>
		public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		public virtual string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		public virtual void ReadRootElement(SerializationContext serializationContext, ModelElement element, XmlReader reader, ISchemaResolver schemaResolver)
		{
			this.Read(serializationContext, element, reader);
		}

		public virtual void WriteRootElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			this.Write(serializationContext, element, writer, new RootElementSettings());
		}
	}

	/// <summary>Base of the serializer of one domain relationship.</summary>
	public abstract class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
		protected DomainRelationshipXmlSerializer() { }

		/// <summary>Creates a link only when the reader is on the tag of a class derived from this relationship.</summary>
		public virtual ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return null;
		}

		/// <summary>A moniker for a reference written as a string; a relative string is qualified by the source's qualifier.</summary>
		public virtual Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			return new Moniker(new MonikerKey(monikerString, sourceElement.GetDomainClass().Id, domainClassId, store), store);
		}

		/// <summary>The string that refers to the target element.</summary>
		public virtual string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			return serializer == null ? targetElement.Id.ToString("D", CultureInfo.CurrentCulture) : serializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
		}

		public virtual bool SerializesId { get { return true; } }
		public virtual bool UsesFullForm { get { return false; } }
	}
}
