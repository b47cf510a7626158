// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK. The host side of a diagram (views, mouse actions, the connect tool)
// reduced to plain objects: a client view receives mouse positions from its host (or a test),
// hit-tests the diagram's shape bounds and hands the press and release to its active mouse action.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>An item of a diagram found by a hit test.</summary>
	public class DiagramItem
	{
		public DiagramItem(ShapeElement shape)
		{
			Shape = shape;
		}

		public ShapeElement Shape { get; private set; }
	}

	/// <summary>The result of a hit test in a client view.</summary>
	public class DiagramHitTestInfo
	{
		public DiagramHitTestInfo(DiagramClientView view)
		{
			View = view;
		}

		public DiagramClientView View { get; private set; }
		public DiagramItem HitDiagramItem { get; set; }
	}

	/// <summary>Event data naming the client view an event happened in.</summary>
	public class DiagramEventArgs : EventArgs
	{
		public DiagramEventArgs(DiagramClientView clientView)
		{
			DiagramClientView = clientView;
		}

		public DiagramClientView DiagramClientView { get; private set; }
	}

	/// <summary>Event data with a mouse position in diagram units.</summary>
	public class DiagramPointEventArgs : DiagramEventArgs
	{
		public DiagramPointEventArgs(DiagramClientView clientView, PointD mousePosition)
			: base(clientView)
		{
			MousePosition = mousePosition;
		}

		public PointD MousePosition { get; private set; }
	}

	/// <summary>State kept while a connection is being drawn.</summary>
	public class PaintFeedbackArgs
	{
		public PaintFeedbackArgs(DiagramClientView clientView, RectangleD feedbackBounds)
		{
			DiagramClientView = clientView;
			FeedbackBounds = feedbackBounds;
		}

		public DiagramClientView DiagramClientView { get; private set; }
		public RectangleD FeedbackBounds { get; private set; }
	}

	/// <summary>A document view of a diagram, with the toolbox the user picks tools from.</summary>
	public class DiagramView
	{
		private Diagram diagram;

		public DiagramView()
		{
			DiagramClientView = new DiagramClientView(this);
		}

		public DiagramClientView DiagramClientView { get; private set; }

		/// <summary>The toolbox of the host, or null.</summary>
		public IToolboxService Toolbox { get; set; }

		/// <summary>The diagram shown; setting it makes this the diagram's active view.</summary>
		public Diagram Diagram
		{
			get { return this.diagram; }
			set
			{
				if (this.diagram == value) return;
				if (this.diagram != null) this.diagram.RemoveView(this);
				this.diagram = value;
				if (value != null) value.AddView(this);
			}
		}

		/// <summary>Whether the toolbox's selected item carries a filter with the given string.</summary>
		public bool SelectedToolboxItemSupportsFilterString(string filterString)
		{
			if (Toolbox == null) return false;
			ToolboxItem item = Toolbox.GetSelectedToolboxItem();
			if (item == null || item.Filter == null) return false;
			foreach (object filter in item.Filter)
			{
				ToolboxItemFilterAttribute attribute = filter as ToolboxItemFilterAttribute;
				if (attribute != null && attribute.FilterString == filterString) return true;
			}
			return false;
		}
	}

	/// <summary>The drawing surface of a view: it routes mouse input to the active mouse action.</summary>
	public class DiagramClientView
	{
		private MouseAction activeMouseAction;

		public DiagramClientView(DiagramView view)
		{
			DiagramView = view;
		}

		public DiagramView DiagramView { get; private set; }
		public Diagram Diagram { get { return DiagramView == null ? null : DiagramView.Diagram; } }

		/// <summary>The mouse action that receives input; replacing it deactivates the previous one.</summary>
		public MouseAction ActiveMouseAction
		{
			get { return this.activeMouseAction; }
			set
			{
				if (this.activeMouseAction == value) return;
				MouseAction previous = this.activeMouseAction;
				this.activeMouseAction = value;
				if (previous != null) previous.Deactivate(this);
			}
		}

		/// <summary>The mouse entered the view at the given point: the diagram may choose a mouse action.</summary>
		public void OnMouseEnter(PointD point)
		{
			if (Diagram != null) Diagram.OnViewMouseEnter(new DiagramPointEventArgs(this, point));
		}

		/// <summary>A button was pressed at the given point.</summary>
		public void OnMouseDown(PointD point)
		{
			if (this.activeMouseAction != null) this.activeMouseAction.MouseDown(new DiagramPointEventArgs(this, point));
		}

		/// <summary>The button was released at the given point.</summary>
		public void OnMouseUp(PointD point)
		{
			if (this.activeMouseAction != null) this.activeMouseAction.MouseUp(new DiagramPointEventArgs(this, point));
		}
	}

	/// <summary>A tool that handles mouse input on a diagram.</summary>
	public abstract class MouseAction : IDisposable
	{
		protected MouseAction(Diagram diagram)
		{
			Diagram = diagram;
		}

		public Diagram Diagram { get; private set; }

		/// <summary>Raised when the action stops receiving input.</summary>
		public event EventHandler<DiagramEventArgs> MouseActionDeactivated;

		/// <summary>The cursor to show; the base keeps the current one.</summary>
		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			return currentCursor;
		}

		internal virtual void MouseDown(DiagramPointEventArgs e)
		{
		}

		internal virtual void MouseUp(DiagramPointEventArgs e)
		{
		}

		internal void Deactivate(DiagramClientView view)
		{
			this.OnDeactivated(view);
			EventHandler<DiagramEventArgs> handler = this.MouseActionDeactivated;
			if (handler != null) handler(this, new DiagramEventArgs(view));
		}

		/// <summary>Clears the action's own state when it stops receiving input.</summary>
		protected virtual void OnDeactivated(DiagramClientView view)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>Forgets the handlers of MouseActionDeactivated.</summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing) this.MouseActionDeactivated = null;
		}
	}

	/// <summary>A kind of connection a connect action can create.</summary>
	public abstract class ConnectionType
	{
		public abstract bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning);
		public abstract bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement);
		public abstract void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs);
	}

	/// <summary>
	/// The connect tool: a press on a shape chooses the source, the release on another shape asks the
	/// connection types in turn and lets the first that accepts create the connection in a transaction;
	/// then the action deactivates itself.
	/// </summary>
	public abstract class ConnectAction : MouseAction
	{
		private readonly bool useTransaction;

		protected ConnectAction(Diagram diagram, bool useTransaction)
			: base(diagram)
		{
			this.useTransaction = useTransaction;
		}

		/// <summary>The shape hit when the button was pressed, or null.</summary>
		public ShapeElement MouseDownHitShape { get; private set; }

		/// <summary>The connection types possible between two shapes.</summary>
		protected abstract ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement);

		internal override void MouseDown(DiagramPointEventArgs e)
		{
			DiagramHitTestInfo hit = new DiagramHitTestInfo(e.DiagramClientView);
			this.MouseDownHitShape = this.Diagram.DoHitTest(e.MousePosition, hit) ? hit.HitDiagramItem.Shape : null;
		}

		internal override void MouseUp(DiagramPointEventArgs e)
		{
			ShapeElement source = this.MouseDownHitShape;
			DiagramHitTestInfo hit = new DiagramHitTestInfo(e.DiagramClientView);
			ShapeElement target = this.Diagram.DoHitTest(e.MousePosition, hit) ? hit.HitDiagramItem.Shape : null;
			if (source != null && target != null)
			{
				foreach (ConnectionType connectionType in this.GetConnectionTypes(source, target))
				{
					string warning = string.Empty;
					if (!connectionType.IsValidSourceAndTarget(source, target) || !connectionType.CanCreateConnection(source, target, ref warning)) continue;
					PaintFeedbackArgs feedback = new PaintFeedbackArgs(e.DiagramClientView, target.AbsoluteBounds);
					if (this.useTransaction)
					{
						using (Transaction transaction = this.Diagram.Store.TransactionManager.BeginTransaction("Create connection"))
						{
							connectionType.CreateConnection(source, target, feedback);
							transaction.Commit();
						}
					}
					else
					{
						connectionType.CreateConnection(source, target, feedback);
					}
					break;
				}
			}
			if (e.DiagramClientView != null && e.DiagramClientView.ActiveMouseAction == this) e.DiagramClientView.ActiveMouseAction = null;
		}

		protected override void OnDeactivated(DiagramClientView view)
		{
			this.MouseDownHitShape = null;
		}
	}
}
