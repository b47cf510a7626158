/*
 * Runs collaboration tests against an in-process AbcpServer. Two controllers on different loopback
 * addresses exchange multicast telepointer events. A voice link is started on the location the
 * server holds. A participant notification reaches a Frontend subclass, and ad hoc state is shared
 * by a peer in a second application domain. Tests that multicast first register a receiver
 * location with the server through HoldReceiver. Every controller a test creates is recorded, so
 * Dispose closes them all, restores the saved Localhost setting, stops the server and deletes the
 * temp folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Core.solmeren;
using Core.solmeren.activity.collaboration;
using Core.solmeren.activity.collaboration.adhoc;
using Core.solmeren.activity.controller;
using Core.solmeren.communication;
using Core.solmeren.state;
using Core.solmeren.state.serverEvents;
using Xunit;
using Settings = Core.Properties.Settings;

namespace Core.Tests
{
    /// <summary>
    /// Collaboration (CollaborationController and the ad hoc classes as the controller joins them)
    /// against the activity server stand-in on 127.0.0.1. Multicast goes to the group that the
    /// server holds for the activity and must be routed through the loopback interface.
    /// </summary>
    public class CollaborationTests : IDisposable
    {
        private readonly ActivityServer.AbcpServer server = new ActivityServer.AbcpServer();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "solmeren-collaboration-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved at construction because NewController overwrites this static setting for each
        /// controller it builds.
        /// </summary>
        private readonly string localhost = Settings.Default.Localhost;

        public CollaborationTests()
        {
            server.Start(0);
            Settings.Default.ServerHostname = "127.0.0.1";
            Settings.Default.ServerPort = server.Port;
            ActivityController.BaseDirectory = folder;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Settings.Default.Localhost = localhost;
            // This also closes the Frontend's controller, which that test adds to the list.
            foreach (ActivityController ac in controllers)
                FrontendTests.Close(ac);
            server.Stop();
            Directory.Delete(folder, true);
        }

        private readonly List<ActivityController> controllers = new List<ActivityController>();

        /// <summary>
        /// Both the local address and a free listener port are written to the static settings just
        /// before construction. Two controllers can then share the machine on different addresses
        /// and ports.
        /// </summary>
        private ActivityController NewController(string address)
        {
            Settings.Default.Localhost = address;
            Settings.Default.ListenerPort = FrontendTests.FreePort();
            ActivityController ac = new ActivityController();
            controllers.Add(ac);
            return ac;
        }

        /// <summary>The server holds the activity's receiver location of that type.</summary>
        private static string HoldReceiver(ActivityController ac, string activity_id, CollaborationController.EventType et)
        {
            // Binding a UDP socket to port 0 yields a port the OS reports free. It is closed at
            // once so the receiver can use it, and every call gets its own group location.
            UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            string location = "239.255.41.7:" + ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            probe.Close();
            // The "G" format sends the enum member's name as the receiver type, and the location
            // goes as the request body.
            ac.ServerConnection.sendRequest(new ABCPRequest(ABCPRequest.REQUEST_TYPE.POST_EVENT_RECEIVER, String.Empty, activity_id, et.ToString("G")), location);
            return location;
        }

        /// <summary>
        /// The condition is checked before each step, so a condition already true returns at once
        /// without stepping. Otherwise it runs step, pumps Windows messages and sleeps 20 ms. It
        /// returns false once more than the given time has passed, so Wait(() =&gt; false, 300,
        /// null) is a 300 ms delay that still pumps messages.
        /// </summary>
        private static bool Wait(Func<bool> condition, int milliseconds, Action step)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                if (step != null)
                    step();
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private string WriteActivity(string services)
        {
            // Always writes to the same meeting.aml, overwriting it, with the given service XML
            // inside the state element.
            string aml = Path.Combine(folder, "meeting.aml");
            File.WriteAllText(aml, "<activity id=\"meeting\" name=\"Meeting\" status=\"0\" type=\"0\" creator=\"anne\">" +
                "<meta><description>Weekly</description><participants><person id=\"anne\"/></participants></meta>" +
                "<state activity=\"meeting\">" + services + "</state></activity>");
            return aml;
        }

        [Fact]
        public void TelepointerMovesReachAnotherControllerUntilStopped()
        {
            ActivityController receiver = NewController("127.0.0.2");
            ActivityController sender = NewController("127.0.0.1");
            sender.Logon(new User("anne", "Anne"), "host-a");
            string group = HoldReceiver(sender, "meeting", CollaborationController.EventType.TELEPOINTER);

            // Nothing may leave the machine: the group must be routed through lo.
            Process route = Process.Start(new ProcessStartInfo("ip", "route get " + group.Split(':')[0]) { RedirectStandardOutput = true, UseShellExecute = false });
            // Asks the routing table which device the group's address leaves by; the output must
            // name lo.
            string routed = route.StandardOutput.ReadToEnd();
            route.WaitForExit();
            Assert.Contains("dev lo", routed);

            List<TelePointerEventArgs> received = new List<TelePointerEventArgs>();
            // Events arrive on another thread, so the list is read and written only under its
            // lock.
            receiver.CollaborationController.TelePointerEvent += delegate(object s, TelePointerEventArgs tp) { lock (received) received.Add(tp); };
            receiver.CollaborationController.listenForEvents("meeting", CollaborationController.EventType.TELEPOINTER);

            // The cursor starts away from the test points. Each step then flips X between 100 and
            // 101 at Y 200, so every wait round moves the pointer.
            Cursor.Position = new Point(10, 10);
            sender.CollaborationController.broadcastEvents("meeting", CollaborationController.EventType.TELEPOINTER);
            int step = 0;
            Action move = delegate { Cursor.Position = new Point(100 + (step++ % 2), 200); };
            Assert.True(Wait(() => { lock (received) return received.Count > 0; }, 10000, move));

            // Received coordinates include the sender's virtual offset. With an offset of (5, 7),
            // Y must be 207 and X 105 or 106.
            Point offset = sender.getVirtualOffset("meeting");
            TelePointerEventArgs first;
            lock (received) first = received[0];
            Assert.Equal("anne", first.Sender);
            Assert.Equal(200 + offset.Y, first.Coordinates.Y);
            Assert.InRange(first.Coordinates.X - offset.X, 100, 101);

            receiver.CollaborationController.stopListening("meeting", CollaborationController.EventType.TELEPOINTER);
            sender.CollaborationController.stopBroadcasting("meeting", CollaborationController.EventType.TELEPOINTER);
            // After both sides stop, 300 ms passes for events still in flight before the count is
            // taken. The pointer then keeps moving for 500 ms, and the count must not grow.
            Wait(() => false, 300, null);
            int count;
            lock (received) count = received.Count;
            Wait(() => false, 500, move);
            lock (received) Assert.Equal(count, received.Count);
        }

        [Fact]
        public void VoiceLinkStartsOnTheServersLocationAndStops()
        {
            ActivityController ac = NewController("127.0.0.1");
            string location = HoldReceiver(ac, "meeting", CollaborationController.EventType.VOICELINK);
            List<CollaborationEventArgs> events = new List<CollaborationEventArgs>();
            ac.CollaborationController.CollaborationEvent += delegate(object s, CollaborationEventArgs cea) { events.Add(cea); };

            // The participant string is "voicelink@" followed by the location registered with the
            // server. Both events are asserted without waiting, so they are raised by the calls
            // themselves.
            string participant = ac.CollaborationController.broadcastEvents("meeting", CollaborationController.EventType.VOICELINK);
            Assert.Equal("voicelink@" + location, participant);
            Assert.Contains(events, e => e.Type == CollaborationController.EventType.VOICELINK && e.Action == CollaborationController.EventAction.STARTED_LISTENING);

            ac.CollaborationController.stopBroadcasting("meeting", CollaborationController.EventType.VOICELINK);
            Assert.Contains(events, e => e.Type == CollaborationController.EventType.VOICELINK && e.Action == CollaborationController.EventAction.STOPPED_LISTENING);
        }

        private class ParticipantFrontend : Frontend
        {
            /// <summary>
            /// Filled on the thread that raises the event and read by the test thread, so both
            /// sides lock it.
            /// </summary>
            public readonly List<ParticipantEventArgs> Received = new List<ParticipantEventArgs>();

            protected override void OnParticipantEvent(object sender, ParticipantEventArgs pea)
            {
                lock (Received)
                    Received.Add(pea);
            }
        }

        [Fact]
        public void ParticipantAddedOnTheServerReachesTheFrontend()
        {
            // The listener port is set before the Frontend is constructed, because the setting is
            // read from the static settings.
            Settings.Default.ListenerPort = FrontendTests.FreePort();
            string aml = WriteActivity("");
            using (ParticipantFrontend frontend = new ParticipantFrontend())
            {
                // Recording it lets Dispose close this controller along with the others.
                controllers.Add(frontend.ActivityController);
                frontend.ActivityController.ResumeFromPath(aml);
                string id = frontend.ActivityController.getCurrentStateManagers()[0].getId();

                // The participant is invited on the server directly, so the event must come back
                // through the controller's server notifications.
                ServerProxy.DefaultServer.InviteParticipant(id, new Participant(new User("bob", "Bob")));

                Func<bool> added = () => { lock (frontend.Received) return frontend.Received.Exists(p => p.Type == ServerEvent.ABCP_EVENT_TYPES.PARTICIPANT_ADDED); };
                Assert.True(Wait(added, 5000, null));
                ParticipantEventArgs pea;
                lock (frontend.Received) pea = frontend.Received.Find(p => p.Type == ServerEvent.ABCP_EVENT_TYPES.PARTICIPANT_ADDED);
                Assert.Equal(id, pea.ActivityId);
            }
        }

        /// <summary>
        /// Another peer, in an application domain of its own, with its own DOLCLAN node.
        /// </summary>
        public class OtherPeer : MarshalByRefObject
        {
            /// <summary>
            /// Kept so that Change edits the same ServiceState that was shared ad hoc.
            /// </summary>
            private ServiceState service;

            public void Share(string activity_id, string service_id, string component_id, string data)
            {
                // Statics belong to each application domain, so this instance is separate from the
                // one in the test's domain. It is created before the activity is built.
                AdHocCollaborationController.getInstance();
                ActivityState state = new ActivityState(activity_id, "Weekly", new string[] { "bob" }, "0", "0", "Meeting", "bob");
                service = new ServiceState(service_id, "note");
                service.addComponentState(new ComponentState(component_id, data));
                state.setServiceState(service);
                new AdHocActivity(state);
                // Ad hoc sharing is enabled only after the service belongs to an activity state
                // that has been wrapped in an AdHocActivity.
                service.enableAdHoc(activity_id);
            }

            public void Change(string component_id, string data)
            {
                service.getComponentState(component_id).Data = data;
            }
        }

        [Fact]
        public void AdHocStateOfAnotherPeerIsServedAndItsChangesReachTheResumedActivity()
        {
            ActivityController ac = NewController("127.0.0.1");
            ac.Logon(new User("anne", "Anne"), "host-a");
            ac.ResumeFromPath(WriteActivity("<service id=\"s1\" type=\"note\"><component id=\"c1\" type=\"text\">draft</component></service>"));
            ActivityState resumed = ac.getCurrentStateManagers()[0].getCurrentActivityState();
            string id = resumed.getActivityId();

            AppDomainSetup setup = new AppDomainSetup();
            // The new domain loads from the test assembly's folder, so it can find that assembly
            // and Core.
            setup.ApplicationBase = Path.GetDirectoryName(new Uri(typeof(OtherPeer).Assembly.CodeBase).LocalPath);
            AppDomain domain = AppDomain.CreateDomain("peer", null, setup);
            // OtherPeer derives from MarshalByRefObject, so this returns a proxy and every call on
            // it runs in the other domain.
            OtherPeer peer = (OtherPeer)domain.CreateInstanceAndUnwrap(typeof(OtherPeer).Assembly.FullName, typeof(OtherPeer).FullName);
            peer.Share(id, "s1", "c1", "draft");

            AdHocCollaborationController adhoc = AdHocCollaborationController.getInstance();
            // Returns the master state once service s1 has exactly one component. It returns null
            // while the activity is not yet known or getAdHocActivity throws.
            Func<ActivityState> shared = () =>
            {
                try
                {
                    ActivityState state = adhoc.getAdHocActivity(id).getMaster();
                    return state.getServiceState("s1") != null && state.getServiceState("s1").getComponentStates().Length == 1 ? state : null;
                }
                catch (Exception) { return null; }
            };
            Assert.True(Wait(() => shared() != null, 5000, null));
            // The storage behind the shared master state must answer activity, proxy and user
            // queries for the shared activity.
            IStorage storage = shared().Storage;
            Assert.Equal("Meeting", storage.GetActivity(id).getName());
            Assert.Equal("draft", storage.GetActivity(id).getServiceState("s1").getComponentState("c1").Data);
            Assert.Contains(storage.GetAllActivityProxies(null, null), p => p.getActivityId() == id);
            Assert.True(storage.GetAllUsers().Length >= 2);

            // The change made in the other domain must reach the resumed activity's own state
            // object within five seconds.
            peer.Change("c1", "final");
            Assert.True(Wait(() => resumed.getServiceState("s1").getComponentState("c1").Data == "final", 5000, null));
        }
    }
}
