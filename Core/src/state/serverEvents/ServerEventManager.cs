using System;
using System.Collections;
using Core.solmeren.activity.controller;
using Core.solmeren.state.manager;
using Core.solmeren.state.serverEvents;
using Core.solmeren.communication;

namespace Core.solmeren.state.serverEvents
{   
    public class ServerEventManager
    {
    
        private static ServerEventManager instance = null;
        private ServerEventTimestampTracker timeTracker = null;
        private ServerEventHandler seh = null;
        private ServerEventPublisher sep = null;
        private ABCPListener listener = null;
        private ActivityController ac;
        private ArrayList registered_statemanagers;
        private String uid;

        public ABCPListener Listener{
            get { return this.listener;}
        }

        public ServerEventManager(ActivityController ac){
            instance = this;
            this.uid = ac.UniqueId;
            this.timeTracker = new ServerEventTimestampTracker(uid);
            this.sep = new ServerEventPublisher(this, uid);
            this.listener = new ABCPListener(ac.ListenerPort);
            this.seh = new ServerEventHandler(ac, this.listener, this);
            this.registered_statemanagers = new ArrayList();
        }
        public static ServerEventManager getInstanceNOT(){
            if (instance == null){
                throw new Exception("Please instantiate me first...");
            }
            return instance;
        }

        public void Kill(){
            this.sep.Kill();
            this.listener.Kill();
            instance = null;
        }

        public ArrayList getAllStateManagers(){
            return this.registered_statemanagers;
        }
        public ArrayList getAllPublishingStateManagers() {
            ArrayList publisher_array = new ArrayList();
            foreach (StateManager sm in registered_statemanagers){
                if (sm.IsPublisher){
                    publisher_array.Add(sm);
                }
            }
            return publisher_array;
        }

        public StateManager getStateManagerByServiceId(String service_id) {
            foreach (StateManager sm in registered_statemanagers){
                foreach (ServiceState ss in sm.getCurrentActivityState().getServiceStates()){
                    if (ss.getId() == service_id ) { return sm; }
                }
            }
            return null;
        }

        public ServerEventHandler getServerEventHandler(){
            return seh;
        }

        public ServerEventPublisher getServerEventPublisher(){
            return sep;
        }

        public ServerEventTimestampTracker getServerEventTimestampTracker(){
            return timeTracker;
        }

        public void registerStateManager(StateManager sm){
            if (this.registered_statemanagers.Count == 0){
                this.sep.startMonitor();
            }
            if (!this.registered_statemanagers.Contains(sm)){
                this.registered_statemanagers.Add(sm);
            }
        }

        public void unregisterStateManager(StateManager sm){
            if (this.registered_statemanagers.Contains(sm)){
                this.registered_statemanagers.Remove(sm);
            }
            if (this.registered_statemanagers.Count == 0){
                this.sep.stopMonitor();
            }
        }
    }
}
