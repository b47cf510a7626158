using System;
using DOLCLAN;
using Core.solmeren.state;
using Core.solmeren.activity.controller;
using Core.solmeren.state.manager;

namespace Core.solmeren.activity.collaboration.adhoc
{
    public class AdHocComponentState : DistributedObject
    {
        private ComponentState master;
        public string _id = "";
        public string _data  = "";
        public string _type  = "";
        public string _activity_id  = "";
        public string _service_id  = "";

        public String id
        {
            get
            {
                return _id;
            }
            set
            {
                var old = _id;
                _id = value;
                _distribute_variable("id", old, value, "accountable");
            }
        }

        public String data
        {
            get
            {
                return _data;
            }
            set
            {
                var old = _data;
                _data = value;
                _distribute_variable("data", old, value, "accountable");
            }
        }

        public String type
        {
            get
            {
                return _type;
            }
            set
            {
                var old = _type;
                _type = value;

                _distribute_variable("type", old, value, "accountable");
            }
        }

        public string activity_id
        {
            get
            {
                return _activity_id;
            }
            set
            {
                var old = _activity_id;
                _activity_id = value;

                _distribute_variable("activity_id", old, value, "accountable");
            }
        }

        public string service_id
        {
            get
            {
                return _service_id;
            }
            set
            {
                var old = _service_id;
                _service_id = value;

                _distribute_variable("service_id", old, value, "accountable");
            }
        }

     

        public AdHocComponentState(ComponentState master, string activity_id, string service_id)
            : base()
        {
            this.master = master;

            
            if(master.id != null)
                this.id = master.id;
            if(master.type != null)
                this.type = master.type;
            if(master.data != null)
                this.data = master.data;

            this.activity_id = activity_id;
            this.service_id = service_id;

            this.stateChangeEvent += new StateChangeEventDelegate(AdHocComponentState_stateChangeEvent);
            _initialize_ditributed_object();
        }

        

        public AdHocComponentState() : base()
        {
            this.stateChangeEvent += new StateChangeEventDelegate(AdHocComponentState_stateChangeEvent);
            _initialize_ditributed_object();
        }

        public ComponentState getMaster()
        {
            return master;
        }

        internal void createMaster()
        {
            this.master = new ComponentState(this);
        }

        /// <summary>
        /// Propagate state from this remote peer to the local system. 
        /// The component state manager should take care of updating the application itself.
        /// </summary>
        private void AdHocComponentState_stateChangeEvent(object sender, string variableName)
        {
            if (master == null)
                return;

            switch (variableName)
            {
                case "id":
                    if (this.id == master.id)
                        return;
                    this.master.id = this.id;                    
                    break;

                case "data":
                    if (this.data == this.master.data)
                        return;
                    // update the app...
                    foreach (StateManager sm in ActivityController.getInstance().getCurrentStateManagers())
                    {
                        if (sm.getId() == this.activity_id)
                        {
                            sm.updateApp(this.service_id, this.id, this.data);
                        }
                    }                    
                    break;

                case "type":
                    if (this.type == this.master.type)
                        return;
                    this.master.type = this.type;
                    break;
            }
        }
    }
}
