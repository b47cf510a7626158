using System;
using Core.solmeren.communication;
using Core.solmeren.state.eventlogging;
using Core.solmeren.state.application;
using Core.solmeren.state;
using Core.solmeren.activity.controller;
using Core.solmeren.activity.state;
using System.Collections;
using log4net;

namespace Core.solmeren.state.serverEvents
{
    public class ServerEventTimestampTracker {
        private string uid;
        private Hashtable tracker = new Hashtable();

        // Provides data about a given service_id / component_id Pair

        public ServerEventTimestampTracker(String uid) {
            this.uid = uid;
        }

        public void trackToServer(ABCPRequest req) {
            lock (tracker) {
                serviceStateComponentTracker sscTracker = null;
                sscTracker = (serviceStateComponentTracker)tracker[req.activity_id + "#" + req.service_id + "#" + req.component_id];
                if (sscTracker == null) {
                    tracker[req.activity_id + "#" + req.service_id + "#" + req.component_id] = new serviceStateComponentTracker();
                    sscTracker = (serviceStateComponentTracker)tracker[req.activity_id + "#" + req.service_id + "#" + req.component_id];
                }
                sscTracker.flyingEventsCounter++;
            }
        }

        public ServerEvent receivedFromServer(ServerEvent new_event) {
            serviceStateComponentTracker sscTracker;
            ServerEvent returnEvent = null;
            lock (tracker) {
                sscTracker = (serviceStateComponentTracker)tracker[new_event.activity_id + "#" + new_event.service_id + "#" + new_event.component_id];
                if (sscTracker == null) {
                    tracker[new_event.activity_id + "#" + new_event.service_id + "#" + new_event.component_id] = new serviceStateComponentTracker();
                    sscTracker = (serviceStateComponentTracker)tracker[new_event.activity_id + "#" + new_event.service_id + "#" + new_event.component_id];
                }

                if (new_event.sender_id == uid) {
                    // Originated from this client, decrement the flyingEventsCounter; if it reaches 0, send the highest timestamped item we have received
                    sscTracker.flyingEventsCounter--;
                    if (sscTracker.flyingEventsCounter == 0) {// Send the highest timestamped event from every one
                        if (sscTracker.saved_event != null && sscTracker.saved_event.timestamp > new_event.timestamp) {// If the saved item has a higher timestamp than this item, send it.
                            sscTracker.last_committed = sscTracker.saved_event;
                            returnEvent = sscTracker.saved_event;
                        } else { // Commit this item, nothing to send
                            sscTracker.last_committed = new_event;
                            returnEvent = null;
                        }
                    } else { // Otherwise commit it only if it is newer than the last committed event
                        if (sscTracker.last_committed != null && sscTracker.last_committed.timestamp > new_event.timestamp) {
                            returnEvent = null;
                        // Do not send this event otherwise all previous events already sent would be overwritten (including their location )
                        } else {
                            sscTracker.last_committed = new_event;
                            returnEvent = null;
                        }
                    }
                } else { // Includes all responses from the server and all notifications
                    if (sscTracker.flyingEventsCounter == 0) { // Send only if we don't have a returning event from the server, otherwise queue
                        sscTracker.last_committed = new_event;
                        returnEvent = new_event;
                    } else {
                        // Save if the received event is newer than the saved event, otherwise, discard.
                        if (sscTracker.saved_event == null || (sscTracker.saved_event != null && (sscTracker.saved_event.timestamp < new_event.timestamp))) {
                            sscTracker.saved_event = new_event;
                            returnEvent = null;
                        } else {
                            returnEvent = null;
                        }
                    }
                }
            }
            return returnEvent;
        }

        private class serviceStateComponentTracker {
            public ServerEvent last_committed = null;
            public ServerEvent saved_event = null;
            public int flyingEventsCounter = 0;
        }
    }

    public class ServerEventHandler {

        private static readonly log4net.ILog log = LogManager.GetLogger(typeof(ServerEventHandler));

        public delegate void ServerEventHandlerMethod(object sender, ServerEvent se);
        public static event ServerEventHandlerMethod ServerOriginatedEvent;
        private ServerEventTimestampTracker timestamp_tracker;
        private ABCPListener listener;
        private string uid;
        private ServerEventManager se_manager;

        public ServerEventHandler(ActivityController ac, ABCPListener listener, ServerEventManager sem) {
            uid = ac.UniqueId;
            this.listener = listener;
            this.se_manager = sem;
            listener.ListenerEvent += new ABCPListener.ListenerEventHandler(this.OnListenerEvent);
        }

        public void OnListenerEvent(object sender, ServerEvent e) {

            switch (e.type) {
                case ServerEvent.ABCP_EVENT_TYPES.STATE_CHANGED:
                case ServerEvent.ABCP_EVENT_TYPES.EVENT:
                    if (timestamp_tracker == null) {
                        timestamp_tracker = this.se_manager.getServerEventTimestampTracker();
                    }
                    ServerEvent se = timestamp_tracker.receivedFromServer(e);
                    e = null;
                    if (se != null) {
                        se.ReceiverUID = uid;
                        if (ServerOriginatedEvent != null) {
                            ServerOriginatedEvent(this, se);
                        }
                    }
                    break;
                default:
                    if (ServerOriginatedEvent != null) {
                        ServerOriginatedEvent(this, e);
                    }
                    break;
            }
        }
    }
}
