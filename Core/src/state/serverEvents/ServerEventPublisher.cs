/*
 * Publishes the state changes of the applications of the publishing state managers to the server.
 * While monitoring (from the first registered state manager until the last is gone) it reads the
 * state of every started application once a PollingInterval, and for each service whose components
 * changed since the previous reading it posts the service to the activity and publishes
 * state_changed. publish() does the same at once for a change an application reported itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Core.solmeren.communication;
using Core.solmeren.state.application;
using Core.solmeren.state.manager;
using log4net;

namespace Core.solmeren.state.serverEvents {
    public class ServerEventPublisher {
        private static readonly ILog log = LogManager.GetLogger(typeof(ServerEventPublisher));

        private const int PollingInterval = 1000;

        private ServerEventManager manager;
        private string uid;
        private Thread thread;
        private volatile bool monitoring = false;
        private volatile bool killed = false;
        // last published component data, by activity#service#component
        private Dictionary<string, string> published = new Dictionary<string, string>();

        public ServerEventPublisher(ServerEventManager manager, string uid) {
            this.manager = manager;
            this.uid = uid;
        }

        public void startMonitor() {
            lock (this) {
                if (killed || monitoring) {
                    return;
                }
                monitoring = true;
                thread = new Thread(new ThreadStart(this.monitor));
                thread.Name = "ServerEventPublisher";
                thread.IsBackground = true;
                thread.Start();
            }
        }

        public void stopMonitor() {
            monitoring = false;
        }

        public void Kill() {
            killed = true;
            monitoring = false;
        }

        private void monitor() {
            // the first reading only records the state the applications were resumed with
            bool first = true;
            // a monitor that was stopped and started again within one interval leaves the old thread to end
            while (monitoring && thread == Thread.CurrentThread) {
                ArrayList publishers;
                try {
                    publishers = manager.getAllPublishingStateManagers();
                } catch (InvalidOperationException) { // a state manager was registered meanwhile: read again next time
                    publishers = new ArrayList();
                }
                foreach (StateManager sm in publishers) {
                    foreach (LocalApplication app in sm.Applications) {
                        if (!app.ApplicationStarted || app.ServiceState == null) {
                            continue;
                        }
                        try {
                            app.RefreshStateFromApplication();
                            if (changed(sm.getId(), app.ServiceState) && !first) {
                                publish(sm.getCurrentActivityState(), app.ServiceState);
                            }
                        } catch (Exception e) {
                            log.Error(String.Format("Publishing the state of service {0} failed", app.ServiceState.getId()), e);
                        }
                    }
                }
                first = false;
                Thread.Sleep(PollingInterval);
            }
        }

        /// <summary>
        /// Records the service's component data; true if any differs from the previous record.
        /// </summary>
        private bool changed(string activity_id, ServiceState service) {
            bool result = false;
            lock (published) {
                foreach (ComponentState c in service.getComponentStates()) {
                    string key = activity_id + "#" + service.getId() + "#" + c.Id;
                    string last;
                    if (!published.TryGetValue(key, out last) || last != c.Data) {
                        published[key] = c.Data;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Posts the service to its activity on the server and publishes state_changed.
        /// </summary>
        public void publish(ActivityState state, ServiceState service) {
            changed(state.getActivityId(), service);
            log.Debug(String.Format("{0} publishes service {1} of activity {2}", uid, service.getId(), state.getActivityId()));
            state.ServiceOperations.AddService(state.getActivityId(), service);
            state.Manager.Publish(state.getActivityId(), ServerProxy.ACTION.state_changed);
        }
    }
}
