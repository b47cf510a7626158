using DOLCLAN;
using log4net;

using Core.solmeren.state;
using Core.solmeren.basics;
using Core.solmeren.activity.presentation;
using Core.solmeren.activity.controller;


namespace Core.solmeren.activity.collaboration.adhoc
{
    public class AdHocServiceState : DistributedObject
    {

        private ServiceState master;
        public string _id;
        public string id
        {
            get { return _id; }
            set
            {
                string prev = _id;
                _id = value;
                base._distribute_variable("id", prev, value, "accountable");
            }
        }

        public string _type;
        public string type
        {
            get { return _type; }
            set
            {
                string prev = _type;
                _type = value;
                base._distribute_variable("type", prev, value, "accountable");
            }
        }

        public string _activity_id;
        public string activity_id
        {
            get { return _activity_id; }
            set
            {
                string prev = _activity_id;
                _activity_id = value;
                base._distribute_variable("activity_id", prev, value, "accountable");
            }
        }


        public AdHocServiceState(ServiceState master, string activity_id)
        {
            this.master = master;
            this.id = master.getId();
            this.type = master.getServiceType();
            this.activity_id = activity_id;
            this.stateChangeEvent += new DistributedObject.StateChangeEventDelegate(AdHocServiceState_stateChangeEvent);
            base._initialize_ditributed_object();
        }

        private void AdHocServiceState_stateChangeEvent(object sender, string variableName)
        {
        }

        public AdHocServiceState()
        {
            this.stateChangeEvent += new DistributedObject.StateChangeEventDelegate(AdHocServiceState_stateChangeEvent);
            base._initialize_ditributed_object();
        }

        public ServiceState getMaster()
        {
            return master;
        }
        internal void createMaster()
        {
            master = new ServiceState(this);
        }
    }
}
