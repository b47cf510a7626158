using System;

namespace Core.solmeren.activity.controller
{
	/// <summary>
	///     Event argument class for the state of the connection to the activity server.
	/// </summary>
	public class ConnectionEventArgs : System.EventArgs
	{
		public enum EventType {ONLINE, OFFLINE};
		private EventType event_type;

		public EventType Type
		{
			get
			{
				return this.event_type;
			}
		}

		public ConnectionEventArgs(EventType event_type)
		{
			this.event_type = event_type;
		}
	}
}
