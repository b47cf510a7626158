namespace Core.solmeren.state.manager
{
	public class ActivityEvent
	{
		public enum TYPE{RESUMED, SUSPENDED, CREATED, DELETED, UPDATE};

		private TYPE type;
		private ApplicationEvent appevent;
		private string activityID;

		public ActivityEvent(TYPE t)
		{
			this.type = t;
		}

		public ActivityEvent(TYPE t, ApplicationEvent appevent, string activityID)
		{
			this.type = t;
			this.appevent = appevent;
			this.activityID = activityID;
		}

		public TYPE getEventType()
		{
			return this.type;
		}

		public ApplicationEvent getApplicationEvent()
		{
			return this.appevent;
		}

		public string getActivityID()
		{
			return this.activityID;
		}
	}
}
