using System;
using DOLCLAN;

namespace Core.solmeren.activity.collaboration.adhoc
{
    class Peer : DistributedObject
    {
        public string _ip;
        public string _location;       
        public string _id;
	public string _username;

        public String ip
        {
            get { return _ip; }
            set
            {
                String old = _ip;
                _ip = value;
                _distribute_variable("ip", old, value, "accountable");
            }
        }

        public string location
        {
            get { return _location; }
            set
            {
                string old = _location;
                _location = value;
                _distribute_variable("location", old, value, "accountable");
            }
        }

        public string id
        {
            get { return _id; }
            set
            {
                string old = _id;
                _id = value;
                _distribute_variable("id", old, value, "accountable");
            }
        }

       public string username
       {
           get
           {
               return _username;
           }
           set
           {
               var old = _username;
               _username = value;
               
               _distribute_variable("username", old, value, "accountable");
           }
       }
        public Peer(string ip) : base()
        {
            this.ip = ip;
            _initialize_ditributed_object();
        }

        public Peer() : base()
        {
            this.stateChangeEvent += new StateChangeEventDelegate(Peer_stateChangeEvent);
            _initialize_ditributed_object();
        }

        private void Peer_stateChangeEvent(object sender, string variableName)
        {
            if (this.ip == AdHocCollaborationController.getInstance().getMe().ip)
                return;
            switch(variableName){
                case "username":
                    if(username.ToLower().IndexOf("unknown") == -1 && username.ToLower().Trim() != "")
                        Core.solmeren.activity.controller.ActivityController.publishGenericEvent("Found " + username+"\n at " + ip);
                    break;
            }
        }
    }
}
