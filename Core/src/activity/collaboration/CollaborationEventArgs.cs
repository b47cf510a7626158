using System;

namespace Core.solmeren.activity.collaboration{
	
	public class CollaborationEventArgs{

		private CollaborationController.EventType et;
		private CollaborationController.EventAction ea;

		public CollaborationController.EventAction Action{
			get{return this.ea;}
		}

		public CollaborationController.EventType Type{
			get{return this.et;}
		}
		
		public CollaborationEventArgs(CollaborationController.EventType et, CollaborationController.EventAction ea){
			this.ea = ea;
			this.et = et;
		}

	}
}
