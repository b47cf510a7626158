// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK: the base serializers of shapes, connectors and diagrams. A node shape is
// written as its tag with Id and absoluteBounds ("x, y, width, height" in diagram units), the moniker
// of its subject (written by the subject's own serializer) and a nestedChildShapes element holding its
// nested shapes. A connector is written with the name of the relationship it shows and, under nodes,
// the monikers of its two end shapes; Diagram.PlaceChildShapes binds it to its link after a load.
// Compartments are not written: they are rebuilt from the shape's compartment mappings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Reads and writes what every shape carries: Id, bounds and the shape's own elements.</summary>
	public abstract class ShapeElementSerializer : DomainClassXmlSerializer
	{
		protected const string NestedChildShapesTagName = "nestedChildShapes";
		private const string AbsoluteBoundsAttributeName = "absoluteBounds";

		/// <summary>Stands for the shape's reference (to its subject or to an end shape) when another serializer writes a moniker.</summary>
		protected static readonly DomainRelationshipXmlSerializer ShapeReferenceSerializer = new ShapeReferenceXmlSerializer();

		public override string MonikerAttributeName
		{
			get { return "Id"; }
		}

		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (reader == null) throw new ArgumentNullException("reader");
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// An element no shape serializer knows is passed over.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}

		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			writer.WriteStartElement(this.MonikerTagName);
			writer.WriteAttributeString(this.MonikerAttributeName, this.CalculateQualifiedName(serializationContext.Directory, element));
			writer.WriteEndElement();
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		/// <summary>Reads the bounds.</summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ShapeElement shape = element as ShapeElement;
			string bounds = reader.GetAttribute(AbsoluteBoundsAttributeName);
			if (shape == null || bounds == null) return;
			try
			{
				shape.AbsoluteBounds = RectangleD.Parse(bounds);
			}
			catch (FormatException)
			{
				AddMessage(serializationContext, reader, SerializationMessageKind.Error, "Invalid value '" + bounds + "' of " + AbsoluteBoundsAttributeName + ".");
			}
		}

		/// <summary>Reads the nested shapes; stops at an element it does not know.</summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				if (reader.LocalName == NestedChildShapesTagName)
				{
					this.ReadNestedChildShapes(serializationContext, (ShapeElement)element, reader);
				}
				else if (!this.ReadOwnElement(serializationContext, element, reader))
				{
					return;
				}
			}
		}

		/// <summary>Reads one element that only this kind of shape writes; false when the element is not one of them.</summary>
		protected virtual bool ReadOwnElement(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			return false;
		}

		/// <summary>Writes the bounds.</summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeElement shape = element as ShapeElement;
			if (shape != null) writer.WriteAttributeString(AbsoluteBoundsAttributeName, shape.AbsoluteBounds.ToString());
		}

		/// <summary>Writes the nested shapes that have a serializer and should be written.</summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeElement shape = element as ShapeElement;
			if (shape == null) return;
			List<ShapeElement> children = new List<ShapeElement>();
			foreach (ShapeElement child in shape.NestedChildShapes)
			{
				if (this.ShouldWriteNestedShape(child) && serializationContext.Directory.GetSerializer(child.GetDomainClass().Id) != null) children.Add(child);
			}
			if (children.Count == 0) return;
			writer.WriteStartElement(NestedChildShapesTagName);
			foreach (ShapeElement child in children)
			{
				serializationContext.Directory.GetSerializer(child.GetDomainClass().Id).Write(serializationContext, child, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>Whether a nested shape is written with its parent.</summary>
		protected virtual bool ShouldWriteNestedShape(ShapeElement child)
		{
			return true;
		}

		private void ReadNestedChildShapes(SerializationContext serializationContext, ShapeElement parent, XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				SerializationUtilities.Skip(reader);
				return;
			}
			SerializationUtilities.SkipToFirstChild(reader);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = FindSerializer(serializationContext, parent.Store, reader.LocalName, false, true);
				ShapeElement child = serializer == null ? null : serializer.TryCreateInstance(serializationContext, reader, parent.Partition) as ShapeElement;
				if (child == null)
				{
					AddMessage(serializationContext, reader, SerializationMessageKind.Warning, "Unexpected element '" + reader.LocalName + "' in " + NestedChildShapesTagName + ".");
					SerializationUtilities.Skip(reader);
					continue;
				}
				new ParentShapeContainsNestedChildShapes(parent, child);
				serializer.Read(serializationContext, child, reader);
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>Adds a message at the reader's position to the result (an error fails it).</summary>
		private static void AddMessage(SerializationContext serializationContext, XmlReader reader, SerializationMessageKind kind, string text)
		{
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			int line = lineInfo == null ? 0 : lineInfo.LineNumber;
			int column = lineInfo == null ? 0 : lineInfo.LinePosition;
			serializationContext.Result.AddMessage(new SerializationMessage(kind, text, serializationContext.Location, line, column));
		}

		/// <summary>The serializer of a registered class whose XML tag (or moniker tag) is the given name, among shape classes or among model classes.</summary>
		internal static DomainClassXmlSerializer FindSerializer(SerializationContext serializationContext, Store store, string tagName, bool monikerTag, bool shapeClasses)
		{
			foreach (DomainClassInfo domainClass in store.DomainDataDirectory.DomainClasses)
			{
				if (domainClass.ImplementationClass.IsAbstract && !monikerTag) continue;
				if (typeof(PresentationElement).IsAssignableFrom(domainClass.ImplementationClass) != shapeClasses) continue;
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
				if (serializer == null) continue;
				if ((monikerTag ? serializer.MonikerTagName : serializer.XmlTagName) == tagName) return serializer;
			}
			return null;
		}
	}

	/// <summary>Adds the subject of a node shape, written as its moniker.</summary>
	public abstract class NodeShapeSerializer : ShapeElementSerializer
	{
		/// <summary>Reads the subject's moniker into a PresentationViewsSubject link that the moniker resolution completes.</summary>
		protected override bool ReadOwnElement(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ShapeElement shape = (ShapeElement)element;
			DomainClassXmlSerializer subjectSerializer = FindSerializer(serializationContext, shape.Store, reader.LocalName, true, false);
			if (subjectSerializer == null) return false;
			Moniker moniker = subjectSerializer.TryCreateMonikerInstance(serializationContext, reader, shape, PresentationViewsSubject.DomainClassId, shape.Partition);
			if (moniker != null)
			{
				new PresentationViewsSubject(shape.Partition,
					new RoleAssignment(PresentationViewsSubject.SubjectDomainRoleId, moniker),
					new RoleAssignment(PresentationViewsSubject.PresentationDomainRoleId, shape));
			}
			SerializationUtilities.Skip(reader);
			return true;
		}

		/// <summary>Writes the subject's moniker, then the nested shapes.</summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ShapeElement shape = (ShapeElement)element;
			ModelElement subject = shape.ModelElement;
			if (subject != null)
			{
				DomainClassXmlSerializer subjectSerializer = serializationContext.Directory.GetSerializer(subject.GetDomainClass().Id);
				if (subjectSerializer != null) subjectSerializer.WriteMoniker(serializationContext, subject, writer, shape, ShapeReferenceSerializer);
			}
			base.WriteElements(serializationContext, element, writer);
		}
	}

	/// <summary>A compartment shape: its compartments are rebuilt from its mappings, so they are not written.</summary>
	public abstract class CompartmentShapeSerializer : NodeShapeSerializer
	{
		protected override bool ShouldWriteNestedShape(ShapeElement child)
		{
			return !(child is Compartment);
		}
	}

	/// <summary>A diagram: its subject and its shapes.</summary>
	public abstract class DiagramSerializer : NodeShapeSerializer
	{
	}

	/// <summary>A connector: the relationship it shows and the monikers of its two end shapes.</summary>
	public abstract class BinaryLinkShapeSerializer : ShapeElementSerializer
	{
		private const string RelationshipAttributeName = "relationship";
		private const string NodesTagName = "nodes";

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			((BinaryLinkShape)element).PendingRelationshipName = reader.GetAttribute(RelationshipAttributeName);
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			ModelElement subject = ((BinaryLinkShape)element).ModelElement;
			if (subject != null) writer.WriteAttributeString(RelationshipAttributeName, subject.GetDomainClass().Name);
		}

		/// <summary>Reads the end shapes' ids under nodes; the ends are attached once every shape is read.</summary>
		protected override bool ReadOwnElement(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (reader.LocalName != NodesTagName) return false;
			BinaryLinkShape connector = (BinaryLinkShape)element;
			List<Guid> ends = new List<Guid>();
			if (!reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					DomainClassXmlSerializer endSerializer = FindSerializer(serializationContext, connector.Store, reader.LocalName, true, true);
					string id = endSerializer == null ? null : reader.GetAttribute(endSerializer.MonikerAttributeName);
					Guid endId;
					if (id != null && Guid.TryParse(id, out endId)) ends.Add(endId);
					SerializationUtilities.Skip(reader);
				}
			}
			SerializationUtilities.Skip(reader);
			if (ends.Count == 2) connector.PendingEnds = ends.ToArray();
			return true;
		}

		/// <summary>Writes the monikers of the end shapes under nodes.</summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			BinaryLinkShape connector = (BinaryLinkShape)element;
			if (connector.FromShape == null || connector.ToShape == null) return;
			writer.WriteStartElement(NodesTagName);
			foreach (NodeShape end in new NodeShape[] { connector.FromShape, connector.ToShape })
			{
				DomainClassXmlSerializer endSerializer = serializationContext.Directory.GetSerializer(end.GetDomainClass().Id);
				if (endSerializer != null) endSerializer.WriteMoniker(serializationContext, end, writer, connector, ShapeReferenceSerializer);
			}
			writer.WriteEndElement();
		}
	}

	/// <summary>The relationship context in which shape serializers write monikers; it is never read or written itself.</summary>
	internal sealed class ShapeReferenceXmlSerializer : DomainRelationshipXmlSerializer
	{
		public override string XmlTagName
		{
			get { return string.Empty; }
		}
	}
}
