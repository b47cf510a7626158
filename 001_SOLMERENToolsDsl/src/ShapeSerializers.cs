/*
 * Serializers of the shapes and connectors that SOLMERENToolsSerializationBehavior registers beside
 * the class and namespace shape serializers. Each gives its XML tag and moniker tag and creates its
 * shape with the Id read from the tag; the base serializers of the diagram framework read and write
 * the bounds, the subject moniker, the nested shapes and, for connectors, the relationship and the
 * two end shapes. The stateful shapes derive from the serializers of their base shapes, whose derived
 * tag lookups cast to those types.
 */
namespace SOLMEREN.Tools.Dsl
{
	using System;
	using System.Diagnostics;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Reads the Id of a shape or connector from its tag.
	/// </summary>
	internal static class ShapeSerializerIds
	{
		/// <summary>
		/// The Id attribute of the current tag; a missing Id gets a new one (with a warning), an
		/// invalid one is reported and gives false.
		/// </summary>
		internal static bool TryRead(SerializationContext serializationContext, XmlReader reader, out Guid id)
		{
			string idString = reader.GetAttribute("Id");
			id = Guid.Empty;
			if (idString == null)
			{
				id = Guid.NewGuid();
				SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				return true;
			}
			try
			{
				id = new Guid(idString);
				return true;
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			return false;
		}

		/// <summary>
		/// Whether the reader stands on an element with the given tag.
		/// </summary>
		internal static bool IsAt(SerializationContext serializationContext, XmlReader reader, string tagName)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			return !serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element
				&& String.Compare(reader.LocalName, tagName, StringComparison.CurrentCulture) == 0;
		}
	}

	#region InterfaceShapeSerializer
	/// <summary>
	/// Serializer for InterfaceShape.
	/// </summary>
	public class InterfaceShapeSerializer : CompartmentShapeSerializer
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "interfaceShape"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "interfaceShapeMoniker"; }
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeSerializerIds.IsAt(serializationContext, reader, this.XmlTagName) ? this.CreateInstance(serializationContext, reader, partition) : null;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new InterfaceShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}
	#endregion

	#region CommentBoxShapeSerializer
	/// <summary>
	/// Serializer for CommentBoxShape.
	/// </summary>
	public class CommentBoxShapeSerializer : NodeShapeSerializer
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "commentBoxShape"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "commentBoxShapeMoniker"; }
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeSerializerIds.IsAt(serializationContext, reader, this.XmlTagName) ? this.CreateInstance(serializationContext, reader, partition) : null;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new CommentBoxShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}
	#endregion

	#region StatefulClassShapeSerializer
	/// <summary>
	/// Serializer for StatefulClassShape; the class shape serializer finds it by its tags.
	/// </summary>
	public class StatefulClassShapeSerializer : ClassShapeSerializerBase
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "statefulClassShape"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "statefulClassShapeMoniker"; }
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new StatefulClassShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}
	#endregion

	#region StatefulNamespaceShapeSerializer
	/// <summary>
	/// Serializer for StatefulNamespaceShape; the namespace shape serializer finds it by its tags.
	/// </summary>
	public class StatefulNamespaceShapeSerializer : NamespaceShapeSerializer
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "statefulNamespaceShape"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "statefulNamespaceShapeMoniker"; }
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new StatefulNamespaceShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}
	#endregion

	#region Connector serializers
	/// <summary>
	/// Serializer for AssociationConnector.
	/// </summary>
	public class AssociationConnectorSerializer : BinaryLinkShapeSerializer
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "associationConnector"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "associationConnectorMoniker"; }
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeSerializerIds.IsAt(serializationContext, reader, this.XmlTagName) ? this.CreateInstance(serializationContext, reader, partition) : null;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new AssociationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}

	/// <summary>
	/// Serializer for GeneralizationConnector.
	/// </summary>
	public class GeneralizationConnectorSerializer : BinaryLinkShapeSerializer
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "generalizationConnector"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "generalizationConnectorMoniker"; }
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeSerializerIds.IsAt(serializationContext, reader, this.XmlTagName) ? this.CreateInstance(serializationContext, reader, partition) : null;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new GeneralizationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}

	/// <summary>
	/// Serializer for ImplementationConnector.
	/// </summary>
	public class ImplementationConnectorSerializer : BinaryLinkShapeSerializer
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "implementationConnector"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "implementationConnectorMoniker"; }
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeSerializerIds.IsAt(serializationContext, reader, this.XmlTagName) ? this.CreateInstance(serializationContext, reader, partition) : null;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new ImplementationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}

	/// <summary>
	/// Serializer for CommentConnector (it shows the three CommentReferences relationships).
	/// </summary>
	public class CommentConnectorSerializer : BinaryLinkShapeSerializer
	{
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "commentConnector"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "commentConnectorMoniker"; }
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeSerializerIds.IsAt(serializationContext, reader, this.XmlTagName) ? this.CreateInstance(serializationContext, reader, partition) : null;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid id;
			if (!ShapeSerializerIds.TryRead(serializationContext, reader, out id)) return null;
			return new CommentConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}
	}
	#endregion
}
