using System;

namespace Core.solmeren.activity.controller
{
	/// <summary>
	///     Event argument class for user events.
	/// </summary>
	public class UserEventArgs : System.EventArgs
	{
		public enum EventType {Logon, Logoff, Switched};
		private Core.solmeren.state.User user;
		private EventType event_type;
		public Core.solmeren.state.User User 
		{
			get
			{
				return this.user;
			}
		}

		public EventType Type
		{
			get
			{
				return this.event_type;
			}
		}

		public UserEventArgs(EventType event_type, Core.solmeren.state.User user)
		{
			this.event_type = event_type;
			this.user = user;
		}

	}
}
