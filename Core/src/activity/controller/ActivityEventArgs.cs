using System;
using Core.solmeren.state.serverEvents;

namespace Core.solmeren.activity.controller
{
	/// <summary>
	///     Event argument class for activity events: an activity resumed, suspended or changed,
	///     by this client or by the server (ServerEvent set), or a change of one of its meta
	///     components (Component set, with the old and new value).
	/// </summary>
	public class ActivityEventArgs : System.EventArgs
	{
		public enum MetaComponent {Name, Description, Status, Type, Participants};
		private ServerEvent.ABCP_EVENT_TYPES type;
		private ServerEvent server_event;
		private string activity_id;
		private MetaComponent component;
		private string old_value;
		private string new_value;

		public ServerEvent.ABCP_EVENT_TYPES Type { get { return this.type; } }
		public ServerEvent ServerEvent { get { return this.server_event; } }
		public string ActivityId { get { return this.activity_id; } }
		public MetaComponent Component { get { return this.component; } }
		public string OldValue { get { return this.old_value; } }
		public string NewValue { get { return this.new_value; } }

		public ActivityEventArgs(ServerEvent.ABCP_EVENT_TYPES type, string activity_id)
		{
			this.type = type;
			this.activity_id = activity_id;
		}

		public ActivityEventArgs(ServerEvent se)
			: this(se.type, se.activity_id)
		{
			this.server_event = se;
		}

		public ActivityEventArgs(MetaComponent component, string old_value, string new_value)
			: this(ServerEvent.ABCP_EVENT_TYPES.ACTIVITY_CHANGED, null)
		{
			this.component = component;
			this.old_value = old_value;
			this.new_value = new_value;
		}
	}
}
