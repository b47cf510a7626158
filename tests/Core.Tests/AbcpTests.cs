/*
 * Tests that drive the client's ActivityController and the shared ServerProxy.DefaultServer
 * against an AbcpServer that each test instance starts on loopback. The constructor writes the
 * server's port, a listener port and loopback hosts into Settings.Default, points
 * ActivityController.BaseDirectory at a temp folder, and only then builds the controller and logs
 * anne on at host-a. Dispose takes the controller offline, kills its event manager, stops the
 * server and deletes the folder. Some tests act as a second client through their own
 * ABCPConnection and ServerProxy. Others use raw TcpClient traffic to reach the server with no
 * client cache in between.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ActivityServer;
using Core.solmeren.activity.collaboration;
using Core.solmeren.activity.controller;
using Core.solmeren.communication;
using Core.solmeren.state;
using Core.solmeren.state.serverEvents;
using DK.Pervasive.SOLMEREN.Common;
using Xunit;
using Settings = Core.Properties.Settings;

namespace Core.Tests
{
    /// <summary>
    /// The client's ABCP jobs through ActivityController and ServerProxy, as the program joins them,
    /// against the activity server stand-in started on 127.0.0.1; the user anne is logged on at host-a.
    /// </summary>
    public class AbcpTests : IDisposable
    {
        /// <summary>
        /// Not readonly because the offline test replaces it with a new server on the same port;
        /// Dispose stops whichever instance is current.
        /// </summary>
        private AbcpServer server = new AbcpServer();
        /// <summary>
        /// A fresh name per test instance; the folder is created only by WriteAml, which is why
        /// Dispose checks that it exists before deleting it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "solmeren-abcp-" + Guid.NewGuid().ToString("N"));
        private readonly ActivityController ac;
        private readonly User anne = new User("anne", "Anne");

        public AbcpTests()
        {
            // Port 0 is passed here, and server.Port is read afterwards, both for the settings and
            // for the direct requests made by Ask.
            server.Start(0);
            Settings.Default.ServerHostname = "127.0.0.1";
            Settings.Default.ServerPort = server.Port;
            // The subscription test checks that the controller's event listener really binds to
            // this configured port.
            Settings.Default.ListenerPort = FrontendTests.FreePort();
            Settings.Default.Localhost = "127.0.0.1";
            // A static setting, so it must be written before the controller is built; WriteAml
            // puts its .aml files in this same folder.
            ActivityController.BaseDirectory = folder;
            ac = new ActivityController();
            ac.Logon(anne, "host-a");
        }

        public void Dispose()
        {
            // Dispose runs in reverse order of setup: the client side is shut down before the
            // server it talks to is stopped.
            ac.ServerConnection.goOffline();
            ac.ServerEventManager.Kill();
            server.Stop();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private static ServerProxy Proxy
        {
            // A static proxy; the offline test shows it is the one served by ac.ServerConnection,
            // since killing that connection makes its reads come from the cache.
            get { return ServerProxy.DefaultServer; }
        }

        /// <summary>
        /// The id and name are pasted into the XML unescaped, so callers pass plain words. The
        /// result is a one-participant activity created by anne, with status and type 0 and an
        /// empty state.
        /// </summary>
        private string WriteAml(string id, string name)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, id + ".aml");
            File.WriteAllText(path, "<activity id=\"" + id + "\" name=\"" + name + "\" status=\"0\" type=\"0\" creator=\"anne\">" +
                "<meta><description>From a file</description><participants><person id=\"anne\"/></participants></meta>" +
                "<state activity=\"" + id + "\"></state></activity>");
            return path;
        }

        /// <summary>Sends one request on a connection of its own, with no cache behind it.</summary>
        private static ABCPReply Ask(int port, ABCPRequest request)
        {
            // The request text is ended by a blank line, the "\n\n" that the dropper thread below
            // also waits for. The reply is parsed before the client is disposed, and an error
            // status surfaces as the ABCPException that some tests expect.
            using (TcpClient c = new TcpClient("127.0.0.1", port))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(request.toString() + "\n\n");
                c.GetStream().Write(bytes, 0, bytes.Length);
                return new ABCPReply(c.GetStream());
            }
        }

        private static string ActiveActivityOf(string user)
        {
            // Single throws unless anne appears exactly once. After a suspend, the value is "N/A",
            // as checked further down.
            return Proxy.GetAllUsers().Single(u => u.Id == user).CurrentActivity;
        }

        [Fact]
        public void ResumeFromAnAmlFileBringsItToTheServerAndRaisesActivityResumed()
        {
            ActivityEventArgs resumed = null;
            ac.ActivityEvent += delegate(object sender, ActivityEventArgs aea)
            {
                // ServerEvent == null keeps only the event the controller raises itself, not ones
                // arriving from the server.
                if (aea.Type == ServerEvent.ABCP_EVENT_TYPES.ACTIVITY_RESUMED && aea.ServerEvent == null)
                    resumed = aea;
            };

            // Given a path to an .aml file, the controller sends the activity to the server and
            // makes it anne's current activity there.
            ac.ResumeFromPath(WriteAml("trip", "Trip"));

            Assert.NotNull(resumed);
            Assert.Equal("Trip", Proxy.GetActivity(resumed.ActivityId).getName());
            Assert.Equal(resumed.ActivityId, ActiveActivityOf("anne"));
        }

        [Fact]
        public void ResumeFromAnAbcpLinkResumesTheServersActivity()
        {
            string id = Proxy.CreateActivity(anne).getActivityId();

            // The "abcp:" prefix followed by an id resumes an activity the server already holds.
            ac.ResumeFromPath("abcp:" + id);

            Assert.Contains(ac.getCurrentStateManagers(), sm => sm.getId() == id);
            Assert.Equal(id, ActiveActivityOf("anne"));
        }

        [Fact]
        public void ActivitiesAreCreatedPostedListedAndDeleted()
        {
            ActivityState state = Proxy.CreateActivity(anne);
            string id = state.getActivityId();
            state.setName("Budget");
            state.setDescription("Q3");
            Proxy.PostActivity(state);

            Assert.Equal("Budget", Proxy.GetActivity(id).getName());
            Assert.Equal("Q3", Proxy.GetActivityProxy(id).getActivityDescription(false));
            Assert.Contains(Proxy.GetAllActivityProxies(anne, Host.Local), p => p.getActivityId() == id);
            Assert.Contains(Proxy.GetAllActivities(anne), s => s.getName() == "Budget");
            // A newer activity is created so that GetLastActivity has to return the resumed one
            // rather than the most recently created one.
            Proxy.CreateActivity(anne);
            Proxy.Resume(id, "anne", "host-a");
            Assert.Equal(id, Proxy.GetLastActivity(anne).getActivityId());

            Proxy.DeleteActivity(id);
            Assert.DoesNotContain(Proxy.GetAllActivityProxies(anne, Host.Local), p => p.getActivityId() == id);
        }

        [Fact]
        public void ParticipantsAreInvitedAndRemovedAndUsersRead()
        {
            string id = Proxy.CreateActivity(anne).getActivityId();

            Proxy.InviteParticipant(id, new Participant(new User("bob", "Bob")));
            Assert.Contains("bob", Proxy.GetActivity(id).getParticipants());
            Assert.Equal("Bob", Proxy.GetUsers(id).Single(u => u.Id == "bob").Name);
            Assert.Equal("Bob", Proxy.GetUser("bob").Name);
            Assert.Contains(Proxy.GetAllUsers(), u => u.Id == "bob");

            Proxy.DeleteParticipant(id, "bob");
            Assert.DoesNotContain("bob", Proxy.GetActivity(id).getParticipants());
        }

        [Fact]
        public void ResourcesAndBookmarksArePosted()
        {
            ActivityState state = Proxy.CreateActivity(anne);
            string id = state.getActivityId();
            // The data includes 0, 255 and the bytes of '\n' and '\r', so a binary round trip
            // through the newline-framed protocol is checked.
            byte[] shot = { 0, 1, 10, 13, 200, 255 };

            Proxy.PostResource(id, "shot", "image/png", shot);
            Assert.Equal(shot, Proxy.GetResource(id, "shot"));
            // Asked directly, this shows the server itself holds the data and not just the proxy.
            Assert.Equal(shot, Ask(server.Port, new ABCPRequest(ABCPRequest.REQUEST_TYPE.GET_RESOURCE, "", id, "shot")).getData());

            Proxy.DeleteResource(id, "shot");
            // After the delete, the server answers NOT_FOUND, which reading the reply turns into
            // an ABCPException carrying that status.
            ABCPException gone = Assert.Throws<ABCPException>(() => Ask(server.Port, new ABCPRequest(ABCPRequest.REQUEST_TYPE.GET_RESOURCE, "", id, "shot")));
            Assert.Equal(ABCPReply.STATUS_CODE.NOT_FOUND, gone.Status);

            // Nothing is asserted here; the call only has to complete without throwing.
            Proxy.PostBookmark(state, "s1", "b1");
        }

        [Fact]
        public void SessionCallsRecordHostsLoginsAndTheActiveActivity()
        {
            Proxy.Register("host-b", ServerProxy.PLATFORM.laptop, ServerProxy.OS.LINUX, ServerProxy.NET.wireless, new Size(800, 600));
            Proxy.Login("anne", "host-b", "office");
            Proxy.Logout("anne", "host-b", "office");
            User me = new User("anne", "Anne");
            me.Context = new DefaultContext();
            // The asserts read me.Context after this call, so UpdateUser fills the passed user's
            // context with the server's "logins" and "logouts" lists, each entry carrying a
            // "host".
            Proxy.UpdateUser(me);
            Assert.Contains(((DefaultContext)me.Context).GetList("logins"), l => l.Get("host") == "host-b");
            Assert.Contains(((DefaultContext)me.Context).GetList("logouts"), l => l.Get("host") == "host-b");
            Assert.Contains(((DefaultContext)Proxy.GetUser("anne").Context).GetList("logins"), l => l.Get("host") == "host-b");

            Proxy.UnRegister("host-b");
            // Unregistering a host that is already gone makes the server answer with an error.
            Assert.Throws<ABCPException>(() => Ask(server.Port, new ABCPRequest(ABCPRequest.REQUEST_TYPE.UNREGISTER, "", "host-b")));

            ActivityState state = Proxy.CreateActivity(anne);
            state.setName("Plan");
            Proxy.PostActivity(state);
            string id = state.getActivityId();
            // The resume reply's message carries the activity, so the name "Plan" appears in it.
            Assert.Contains("Plan", Proxy.Resume(id, "anne", "host-b").getResponseMessage());
            Assert.Equal(id, ActiveActivityOf("anne"));
            Proxy.Suspend(id, "anne", "host-b");
            Assert.Equal("N/A", ActiveActivityOf("anne"));
            Assert.Contains(Proxy.GetObjectives(), o => o.Id == id && o.Name == "Plan");
        }

        [Fact]
        public void ASubscriberGetsPublishedEventsOnTheListenerPortUntilItUnsubscribes()
        {
            string id = Proxy.CreateActivity(anne).getActivityId();
            BlockingCollection<ActivityEventArgs> events = new BlockingCollection<ActivityEventArgs>();
            ac.ActivityEvent += delegate(object sender, ActivityEventArgs aea)
            {
                if (aea.ServerEvent != null && aea.ActivityId == id)
                    events.Add(aea);
            };
            string port = ac.ServerEventManager.Listener.Port.ToString();
            Assert.Equal(Settings.Default.ListenerPort.ToString(), port);

            // Once subscribed, the server sends its published changes for this activity to host-a
            // on the listener port.
            Proxy.Subscribe("host-a", port, id, ServerProxy.SCOPE.activity);
            Proxy.Publish(id, ServerProxy.ACTION.activity_changed);
            ActivityEventArgs received;
            Assert.True(events.TryTake(out received, 5000));
            Assert.Equal(ServerEvent.ABCP_EVENT_TYPES.ACTIVITY_CHANGED, received.Type);

            // Senders that connect at once are each handled on their own connection.
            TcpClient[] senders = Enumerable.Range(0, 10).Select(i => new TcpClient("127.0.0.1", int.Parse(port))).ToArray();
            // A raw NOTIFY, as the server would send it: the activity id and the action are in the
            // query, followed by headers with Content-Length 0 and then the blank lines that end
            // the message.
            byte[] notify = Encoding.UTF8.GetBytes("ABCP/1.0 NOTIFY /activity?id=" + id + "&arg=activity_changed\nContent-Length:0\nContent-Type:text/xml\n\n\n");
            foreach (TcpClient c in senders)
                c.GetStream().Write(notify, 0, notify.Length);
            // One event is expected per sender, each within five seconds.
            for (int i = 0; i < senders.Length; i++)
                Assert.True(events.TryTake(out received, 5000), "an event was lost");
            foreach (TcpClient c in senders)
                c.Close();

            Proxy.UnSubscribe("host-a", port, id);
            Proxy.Publish(id, ServerProxy.ACTION.activity_changed);
            // After the unsubscribe, no event may arrive within a second.
            Assert.False(events.TryTake(out received, 1000));
        }

        [Fact]
        public void ChangesByAnotherClientBecomeActivityAndParticipantEvents()
        {
            ActivityEventArgs resumed = null;
            BlockingCollection<ServerEvent.ABCP_EVENT_TYPES> activityEvents = new BlockingCollection<ServerEvent.ABCP_EVENT_TYPES>();
            BlockingCollection<ParticipantEventArgs> participantEvents = new BlockingCollection<ParticipantEventArgs>();
            ac.ActivityEvent += delegate(object sender, ActivityEventArgs aea)
            {
                if (aea.ServerEvent == null)
                    resumed = aea;
                else
                    activityEvents.Add(aea.Type);
            };
            ac.CollaborationController.ParticipantEvent += delegate(object sender, ParticipantEventArgs pea) { participantEvents.Add(pea); };
            // The resume event is raised during this call, so resumed is already set on the next
            // line.
            ac.ResumeFromPath(WriteAml("review", "Review"));
            string id = resumed.ActivityId;

            // A second client with its own connection; its changes reach ac only as server events
            // on the listener.
            ABCPConnection otherConnection = new ABCPConnection("127.0.0.1", server.Port);
            ServerProxy other = new ServerProxy();
            other.Initialize(otherConnection);
            try
            {
                ServiceState editor = new ServiceState("s1", "txteditor");
                editor.addComponentState(new ComponentState("text", "draft"));
                ServerEvent.ABCP_EVENT_TYPES received;

                other.InviteParticipant(id, new Participant(new User("bob", "Bob")));
                Assert.True(activityEvents.TryTake(out received, 5000));
                Assert.Equal(ServerEvent.ABCP_EVENT_TYPES.PARTICIPANT_ADDED, received);
                ParticipantEventArgs joined;
                Assert.True(participantEvents.TryTake(out joined, 5000));
                Assert.Equal(id, joined.ActivityId);

                other.AddService(id, editor);
                Assert.True(activityEvents.TryTake(out received, 5000));
                Assert.Equal(ServerEvent.ABCP_EVENT_TYPES.SERVICE_ADDED, received);

                editor.addComponentState(new ComponentState("title", "notes"));
                // Posting a service the activity already holds, now with one more component,
                // yields STATE_CHANGED instead of SERVICE_ADDED.
                other.AddService(id, editor);
                Assert.True(activityEvents.TryTake(out received, 5000));
                Assert.Equal(ServerEvent.ABCP_EVENT_TYPES.STATE_CHANGED, received);

                other.RemoveService(id, editor);
                Assert.True(activityEvents.TryTake(out received, 5000));
                Assert.Equal(ServerEvent.ABCP_EVENT_TYPES.SERVICE_DELETED, received);
            }
            finally
            {
                // The second connection is closed even when an assert above fails.
                otherConnection.goOffline();
            }
        }

        [Fact]
        public void OfflineReadsComeFromTheCacheWhichSynchronizesWhenTheServerIsBack()
        {
            ActivityState state = Proxy.CreateActivity(anne);
            state.setName("Offline");
            Proxy.PostActivity(state);
            string id = state.getActivityId();
            Assert.Equal("Offline", Proxy.GetActivity(id).getName());

            // With the connection killed, the read is still answered, from the client's cache.
            ac.ServerConnection.Kill();
            Assert.Equal("Offline", Proxy.GetActivity(id).getName());
            Assert.False(ac.ServerConnection.isConnected());

            int port = server.Port;
            server.Stop();
            Assert.Equal("Offline", Proxy.GetActivity(id).getName());
            Assert.False(ac.ServerConnection.isConnected());

            server = new AbcpServer();
            server.Start(port);
            ABCPRequest get = new ABCPRequest(ABCPRequest.REQUEST_TYPE.GET_ACTIVITY, "", id);
            string aml = null;
            // Polls the new server directly for at most 50 × 200 ms = 10 s. A refused or failed
            // request (an ABCPException) just means the activity isn't there yet.
            for (int i = 0; i < 50 && aml == null; i++)
            {
                Thread.Sleep(200);
                try
                {
                    aml = Ask(port, get).getResponseMessage();
                }
                catch (ABCPException)
                {
                }
            }
            Assert.NotNull(aml);
            // The activity the new server returns must be the one that was cached before it was
            // stopped.
            Assert.Equal("Offline", new ActivityState(aml).getName());
        }

        [Fact]
        public void AnActivityTheServerDoesNotHoldIsNotFoundAndTheConnectionStaysUsable()
        {
            // An unknown id fails as AMLException, and the following lines show that the
            // connection is still up and usable.
            Assert.Throws<AMLException>(() => Proxy.GetActivity("nowhere"));

            Assert.True(ac.ServerConnection.isConnected());
            string id = Proxy.CreateActivity(anne).getActivityId();
            Assert.Equal(id, Proxy.GetActivity(id).getActivityId());

            // A header value with a colon, a line without one and a repeated header are read past.
            Assert.Equal("ok", new ABCPReply("ABCP/1.0 200 OK\nDate: 18:45:33\nX\nContent-Type: text/xml\nContent-Type: text/xml\nContent-Length: 2\n\nok").getResponseMessage());
        }

        [Fact]
        public void AConnectionDroppedInsideAReplyFallsBackToTheCacheAndIsGivenUp()
        {
            // A one-shot server on a free loopback port that accepts a single connection and cuts
            // its reply off in the middle of a header.
            TcpListener dropper = new TcpListener(IPAddress.Loopback, 0);
            dropper.Start();
            Thread t = new Thread(() =>
            {
                using (TcpClient c = dropper.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    int last = 0, b;
                    // Reads until two '\n' come in a row, the end of the request.
                    while ((b = s.ReadByte()) != -1 && !(b == '\n' && last == '\n'))
                        last = b;
                    byte[] partial = Encoding.ASCII.GetBytes("ABCP/1.0 200 OK\nContent-Len");
                    s.Write(partial, 0, partial.Length);
                    dropper.Stop(); // no reconnection can be accepted before the assert
                }
            });
            t.Start();
            ABCPConnection connection = new ABCPConnection("127.0.0.1", ((IPEndPoint)dropper.LocalEndpoint).Port);
            ServerProxy proxy = new ServerProxy();
            proxy.Initialize(connection);
            try
            {
                ActivityState state = proxy.CreateActivity(anne);

                // Even with the reply cut off, CreateActivity returns a state built on the client
                // side for anne, and the connection is then marked as not connected.
                Assert.Equal("anne", state.getCreator());
                Assert.False(connection.isConnected());
            }
            finally
            {
                connection.goOffline();
                // Also stops the listener when the thread never reached its own Stop.
                dropper.Stop();
            }
        }
    }
}
