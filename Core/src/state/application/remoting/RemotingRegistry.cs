/*
 * The registry that SOLMEREN-enabled applications reach through .NET Remoting at
 * tcp://localhost:888/RemotingRegistry.rem. Serve() hosts it in the client (bound to loopback).
 * An application registers its RemotingApplication, which the application factory joins to the
 * application's wrapper; it reports state changes (put into the activity state and published to
 * the server), sends events to the other applications of its activity, and reads resources of the
 * activity from the activity's storage.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Core.solmeren.activity.controller;
using Core.solmeren.state.manager;
using Core.solmeren.state.serverEvents;
using Core.solmeren.utilities.Win32;
using log4net;

namespace Core.solmeren.state.application.remoting {
    /// <summary>
    /// One instance serves all applications; as a MarshalByRefObject, each call from an application
    /// runs here in the client's process.
    /// </summary>
    public class RemotingRegistry : MarshalByRefObject {
        private static readonly ILog log = LogManager.GetLogger(typeof(RemotingRegistry));

        public const int Port = 888;
        public const string ObjectUri = "RemotingRegistry.rem";
        // the WM_COMMAND parameters of SOLMERENApplication's character messages
        private const int MessageStart = 8888;
        private const int MessageCharacter = 8889;
        private const int MessageEnd = 9999;

        /// <summary>
        /// Null until Serve sets up the channel; a failed attempt leaves it null, so a later Serve
        /// can try again.
        /// </summary>
        private static TcpChannel channel;

        /// <summary>
        /// Hosts the registry on the loopback port that the applications' configuration names.
        /// </summary>
        public static void Serve() {
            // Locking on the type keeps two concurrent Serve calls from both opening the port; a
            // call after success returns at once.
            lock (typeof(RemotingRegistry)) {
                if (channel != null) {
                    return;
                }
                IDictionary properties = new Hashtable();
                properties["name"] = "RemotingRegistry";
                properties["port"] = Port;
                properties["bindTo"] = "127.0.0.1";
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
                // Full lets incoming calls carry types that the default Low level rejects, such as
                // object references passed as arguments.
                server.TypeFilterLevel = TypeFilterLevel.Full;
                try {
                    channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), server);
                } catch (System.Net.Sockets.SocketException e) {
                    // When the port is taken, only this error is logged and applications cannot
                    // register.
                    log.Error("The registry of SOLMEREN applications cannot listen on port " + Port, e);
                    return;
                }
                ChannelServices.RegisterChannel(channel, false);
                // Publishes a single instance under ObjectUri; every client call reaches this same
                // object.
                RemotingServices.Marshal(new RemotingRegistry(), ObjectUri, typeof(RemotingRegistry));
            }
        }

        public override object InitializeLifetimeService() {
            // A null lease keeps the published instance alive as long as the application domain,
            // instead of dropping it after the default lease time.
            return null;
        }

        public string ping() {
            return "pong!";
        }

        public void RegisterApplication(RemotingApplication ra) {
            log.Info(String.Format("Application {0} registered with window {1}", ra.getCommand(), ra.getWindowHandle()));
            ApplicationRegistry.Instance.RemotingManager.RegisterRemotingApplication(ra);
        }

        public void publishServerEvent(string service_id, string component_id, string value) {
            // Every running activity is searched, and each service with that id in any of them
            // gets the value and is published separately.
            foreach (StateManager sm in ActivityController.getInstance().getCurrentStateManagers()) {
                ActivityState state = sm.getCurrentActivityState();
                foreach (ServiceState service in state.getServiceStates()) {
                    if (service.getId() == service_id) {
                        service.getComponentState(component_id).Data = value;
                        ServerEventManager.getInstanceNOT().getServerEventPublisher().publish(state, service);
                    }
                }
            }
        }

        public void publishIntraActivityEvent(string sender_id, string type, string value, string end_destination) {
            // Built once as sender|type|destination|value and sent unchanged to each receiver.
            string message = new IntraActivityEvent(sender_id, type, value, end_destination).ToString();
            foreach (StateManager sm in ActivityController.getInstance().getCurrentStateManagers()) {
                // An activity without the sender's service gets nothing.
                if (!contains(sm, sender_id)) {
                    continue;
                }
                foreach (LocalApplication app in sm.Applications) {
                    string id = app.ServiceState.getId();
                    // The sender never receives its own event; a null or empty destination reaches
                    // every other application, any other destination only the one with that
                    // service id. With s1 sending to s2 among s1, s2 and s3, only s2 receives it.
                    if (id == sender_id || (end_destination != null && end_destination != "" && end_destination != id)) {
                        continue;
                    }
                    try {
                        // A failure for one application is logged, and the others are still tried.
                        send(app.getWindowHandle(), message);
                    } catch (Exception e) {
                        log.Warn(String.Format("The event {0} did not reach service {1}", type, id), e);
                    }
                }
            }
        }

        public byte[] getResource(string resource_name) {
            // Activities are asked in order and the first non-null resource wins; a storage error
            // is logged and the next activity tried, and null means none had it.
            foreach (StateManager sm in ActivityController.getInstance().getCurrentStateManagers()) {
                ActivityState state = sm.getCurrentActivityState();
                try {
                    byte[] data = state.Storage.GetResource(state.getActivityId(), resource_name);
                    if (data != null) {
                        return data;
                    }
                } catch (Exception e) {
                    log.Warn(String.Format("No resource {0} in activity {1}", resource_name, state.getActivityId()), e);
                }
            }
            return null;
        }

        private static bool contains(StateManager sm, string service_id) {
            // True when the activity that sm currently runs has a service with that id.
            foreach (ServiceState service in sm.getCurrentActivityState().getServiceStates()) {
                if (service.getId() == service_id) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the message as SOLMERENApplication's WndProc reads it: a start message with the
        /// length, one message a character, and an end message.
        /// </summary>
        private static void send(int hwnd, string message) {
            IntPtr window = new IntPtr(hwnd);
            // SendMessage waits until the window has handled each message, so the characters
            // arrive in order: "a|b||c" gives a start message with 6, six character messages and
            // an end message.
            User32.SendMessage(window, WM.COMMAND, new IntPtr(MessageStart), new IntPtr(message.Length));
            foreach (char c in message) {
                User32.SendMessage(window, WM.COMMAND, new IntPtr(MessageCharacter), new IntPtr(c));
            }
            User32.SendMessage(window, WM.COMMAND, new IntPtr(MessageEnd), IntPtr.Zero);
        }
    }
}
