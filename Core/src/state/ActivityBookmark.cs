using System.Collections.Generic;
using Core.solmeren.utilities;

namespace Core.solmeren.state
{
    class ActivityBookmark : ActivityState
    {
        public ActivityState _state;
        public string _service_id;
        public string _bookmark_id;

        public ActivityBookmark(ActivityState state, string bookmark_id)
            : base(state.getActivityId(), state.getDescription(), state.getParticipants(), state.getStatus(), state.getActivityType(), state.getName(), state.getCreator()) 
        {
            _state = state;
            _bookmark_id = bookmark_id;
            
            List<ServiceState> services = new List<ServiceState>();
                        
            foreach (ServiceState s in state.getServiceStates())
            {
                ServiceState copy = new ServiceState(s.XML);
               
                services.Add(copy);
                this.setServiceState(copy);
            }

            
            MetaInfo metaBM = new MetaInfo();
            metaBM.Name = "bookmark";
            metaBM.Attributes.Add("id", _bookmark_id);
            metaBM.Attributes.Add("xlink:href", state.getActivityId() + "#" + _bookmark_id);
            state.MetaInformation.Add(_bookmark_id, metaBM);
            MetaInfo meta = new MetaInfo();
        }

        public ActivityBookmark(ActivityState state, string service_id, string bookmark_id)
            : this(state, bookmark_id)
        {
            _service_id = service_id;
            
            List<ServiceState> services = new List<ServiceState>();
            services.Add(new ServiceState(state.getServiceState(service_id).XML));

        }
    }
}
