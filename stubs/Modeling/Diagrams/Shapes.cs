// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK: node shapes, swimlanes and binary connectors. A connector keeps its two
// end shapes as plain values; a node shape knows the connectors attached to it and deletes them
// when it is deleted. Nothing is drawn or routed.
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace Microsoft.VisualStudio.Modeling.Diagrams.GraphObject
{
	/// <summary>How a connector is routed.</summary>
	public enum VGRoutingStyle
	{
		VGRSStraight,
		VGRSRectilinear
	}
}

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A shape with bounds that connectors can attach to.</summary>
	[DomainObjectId("f7272a8b-c487-4587-9f30-727140c5c9bd")]
	public abstract class NodeShape : ShapeElement
	{
		public static readonly new Guid DomainClassId = new Guid("f7272a8b-c487-4587-9f30-727140c5c9bd");

		private readonly List<BinaryLinkShape> connectors = new List<BinaryLinkShape>();

		protected NodeShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		internal void Attach(BinaryLinkShape connector)
		{
			if (!this.connectors.Contains(connector)) this.connectors.Add(connector);
		}

		internal void Detach(BinaryLinkShape connector)
		{
			this.connectors.Remove(connector);
		}

		/// <summary>A deleted node takes its connectors with it.</summary>
		protected override void OnDeleting()
		{
			base.OnDeleting();
			foreach (BinaryLinkShape connector in this.connectors.ToArray())
			{
				if (!connector.IsDeleted && !connector.IsDeleting) connector.Delete();
			}
		}
	}

	/// <summary>A lane that may forward drops and connections to its parent.</summary>
	[DomainObjectId("283c8049-4b9a-4f22-9c2a-7ea22cc131ec")]
	public abstract class SwimlaneShape : NodeShape
	{
		public static readonly new Guid DomainClassId = new Guid("283c8049-4b9a-4f22-9c2a-7ea22cc131ec");

		protected SwimlaneShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>Whether drops and connections on the lane go to its parent shape.</summary>
		public virtual bool ForwardDragDropToParent
		{
			get { return false; }
		}
	}

	/// <summary>A connector between two node shapes.</summary>
	[DomainObjectId("35e18c69-130e-497a-9f2e-e4d01e2ed98e")]
	public abstract class BinaryLinkShape : ShapeElement
	{
		public static readonly new Guid DomainClassId = new Guid("35e18c69-130e-497a-9f2e-e4d01e2ed98e");

		private NodeShape fromShape;
		private NodeShape toShape;

		protected BinaryLinkShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The shape the connector starts at.</summary>
		public NodeShape FromShape
		{
			get { return this.fromShape; }
			set { this.SetEnd(ref this.fromShape, value); }
		}

		/// <summary>The shape the connector ends at.</summary>
		public NodeShape ToShape
		{
			get { return this.toShape; }
			set { this.SetEnd(ref this.toShape, value); }
		}

		private void SetEnd(ref NodeShape end, NodeShape value)
		{
			if (end == value) return;
			NodeShape old = end;
			end = value;
			if (old != null && old != this.fromShape && old != this.toShape) old.Detach(this);
			if (value != null) value.Attach(this);
			this.Invalidate();
		}

		/// <summary>Attaches the connector to its two end shapes.</summary>
		public void Connect(NodeShape fromShape, NodeShape toShape)
		{
			this.FromShape = fromShape;
			this.ToShape = toShape;
		}

		/// <summary>The end mark at the source end, or null.</summary>
		public LinkDecorator DecoratorFrom { get; private set; }

		/// <summary>The end mark at the target end, or null.</summary>
		public LinkDecorator DecoratorTo { get; private set; }

		/// <summary>Sets both end marks; the connector is shown again when asked.</summary>
		public void SetDecorators(LinkDecorator decoratorFrom, LinkDecorator decoratorTo, bool invalidate)
		{
			this.DecoratorFrom = decoratorFrom;
			this.DecoratorTo = decoratorTo;
			if (invalidate) this.Invalidate();
		}

		/// <summary>The routing style a new connector gets.</summary>
		protected virtual VGRoutingStyle DefaultRoutingStyle
		{
			get { return VGRoutingStyle.VGRSRectilinear; }
		}

		/// <summary>Name of the relationship a connector read from a file showed, until it is bound to its link again.</summary>
		internal string PendingRelationshipName { get; set; }

		/// <summary>Ids of the end shapes a connector read from a file names, until they are attached.</summary>
		internal Guid[] PendingEnds { get; set; }

		protected override void OnDeleting()
		{
			base.OnDeleting();
			if (this.fromShape != null) this.fromShape.Detach(this);
			if (this.toShape != null) this.toShape.Detach(this);
		}
	}
}
