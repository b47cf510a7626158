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
	/// Reads the Id of a shape's tag, as ClassShapeSerializerBase.CreateInstance does, and creates
	/// the shape with it: a missing Id gets a new one and a message, a malformed one a message and
	/// no shape.
	/// </summary>
	internal static class ShapeIdReader
	{
		internal static ModelElement CreateWithId(SerializationContext serializationContext, XmlReader reader, Func<Guid, ModelElement> create)
		{
			string guidValue = reader.GetAttribute("Id");
			Guid guid;
			try
			{
				if (guidValue == null)
				{
					guid = Guid.NewGuid();
					SOLMERENToolsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					guid = new Guid(guidValue);
				}
				return create(guid);
			}
			catch (ArgumentNullException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidValue);
			}
			catch (FormatException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidValue);
			}
			catch (OverflowException)
			{
				SOLMERENToolsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), guidValue);
			}
			return null;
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

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new InterfaceShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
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

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new CommentBoxShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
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
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new StatefulClassShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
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
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new StatefulNamespaceShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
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

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new AssociationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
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

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new GeneralizationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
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

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new ImplementationConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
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

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return ShapeIdReader.CreateWithId(serializationContext, reader, guid => new CommentConnector(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid)));
		}
	}
	#endregion
}
