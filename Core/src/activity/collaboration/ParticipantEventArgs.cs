using System;
using Core.solmeren.state.serverEvents;

namespace Core.solmeren.activity.collaboration
{
	/// <summary>
	///     Event argument class for participant events: a participant added to, changed in or
	///     removed from an activity, or an activity resumed or suspended by a participant.
	/// </summary>
	public class ParticipantEventArgs : System.EventArgs
	{
		private string activity_id;
		private string user_id;
		private string service_id;
		private ServerEvent.ABCP_EVENT_TYPES type;
		private ServerEvent server_event;

		public string ActivityId { get { return this.activity_id; } }
		public string UserId { get { return this.user_id; } }
		public string ServiceId { get { return this.service_id; } }
		public ServerEvent.ABCP_EVENT_TYPES Type { get { return this.type; } }
		public ServerEvent ServerEvent { get { return this.server_event; } }

		public ParticipantEventArgs(ServerEvent se)
			: this(se.activity_id, se.sender_id, se.service_id, se.type)
		{
			this.server_event = se;
		}

		public ParticipantEventArgs(string activity_id, string user_id, string service_id, ServerEvent.ABCP_EVENT_TYPES type)
		{
			this.activity_id = activity_id;
			this.user_id = user_id;
			this.service_id = service_id;
			this.type = type;
		}
	}
}
