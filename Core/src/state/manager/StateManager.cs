/*
 * Runs the applications of one resumed activity. resume() makes an application for each service
 * of the activity through the registry's application factory, listens to its window's events and
 * starts it (the application restores its components itself). suspend() reads each application's
 * state back into the activity state, posts each application's screenshot and then the activity
 * state to the activity's storage, and ends the applications. updateApp() puts one component that
 * changed elsewhere into the state and into the running application.
 */
using System;
using System.Collections.Generic;
using Core.solmeren.state.application;
using log4net;

namespace Core.solmeren.state.manager {
    public class StateManager : IApplicationListener {
        private static readonly ILog log = LogManager.GetLogger(typeof(StateManager));

        private ActivityState state;
        private List<LocalApplication> applications = new List<LocalApplication>();
        private bool publisher = true;

        public StateManager(ActivityState state) {
            this.state = state;
        }

        /// <summary>
        /// Whether the changes of this activity's applications are published to the server.
        /// </summary>
        public bool IsPublisher {
            get { return publisher; }
            set { publisher = value; }
        }

        public ActivityState getCurrentActivityState() {
            return state;
        }

        /// <summary>
        /// The activity's id.
        /// </summary>
        public string getId() {
            return state.getActivityId();
        }

        /// <summary>
        /// The applications that run for the activity.
        /// </summary>
        public List<LocalApplication> Applications {
            get { lock (applications) { return new List<LocalApplication>(applications); } }
        }

        public void resume() {
            foreach (ServiceState service in state.getServiceStates()) {
                LocalApplication app;
                try {
                    app = (LocalApplication)ApplicationRegistry.Instance.ApplicationFactory.FromServiceState(service);
                } catch (Exception e) {
                    log.Error(String.Format("No application for service {0} of type {1}", service.getId(), service.getServiceType()), e);
                    continue;
                }
                lock (applications) {
                    applications.Add(app);
                }
                try {
                    app.start();
                    ApplicationRegistry.Instance.ListenForEvents(app, this);
                } catch (Exception e) {
                    log.Error(String.Format("Starting service {0} failed", service.getId()), e);
                }
            }
        }

        public void suspend() {
            foreach (LocalApplication app in Applications) {
                try {
                    app.RefreshStateFromApplication();
                    state.setServiceState(app.getServiceState());
                } catch (Exception e) {
                    log.Error(String.Format("Reading the state of service {0} failed", app.ServiceState.getId()), e);
                }
                try {
                    ResourceUpdater.storeApplicationResources(app, state);
                } catch (Exception e) {
                    log.Warn(String.Format("No screenshot of service {0}", app.ServiceState.getId()), e);
                }
            }
            state.Storage.PostActivity(state);
            foreach (LocalApplication app in Applications) {
                try {
                    app.end();
                } catch (Exception e) {
                    log.Error(String.Format("Ending service {0} failed", app.ServiceState.getId()), e);
                }
            }
            lock (applications) {
                applications.Clear();
            }
        }

        public void updateApp(string service_id, string component_id, string data) {
            foreach (ServiceState service in state.getServiceStates()) {
                if (service.getId() == service_id) {
                    service.getComponentState(component_id).Data = data;
                }
            }
            foreach (LocalApplication app in Applications) {
                if (app.ServiceState != null && app.ServiceState.getId() == service_id) {
                    app.getServiceState().getComponentState(component_id).Data = data;
                    app.RestoreApplicationState(component_id);
                }
            }
        }

        /// <summary>
        /// Hands the events of an application's window on to the application; a closed
        /// application no longer runs for the activity.
        /// </summary>
        public void handleEvent(ApplicationEvent appevent) {
            LocalApplication app = appevent.getApplication() as LocalApplication;
            if (app == null) {
                return;
            }
            foreach (LocalApplication running in Applications) {
                if (running.getWindowHandle() != app.getWindowHandle()) {
                    continue;
                }
                try {
                    running.eventFromStateManager(appevent);
                } catch (Exception e) {
                    log.Warn(String.Format("{0} did not take {1}", running, appevent.getEventType()), e);
                }
                if (appevent.getEventType() == ApplicationEvent.TYPE.CLOSED) {
                    lock (applications) {
                        applications.Remove(running);
                    }
                }
            }
        }
    }
}
