/*
 * Tests that a command string delivered to a Frontend's window procedure, as a run of WM_COMMAND
 * messages, makes its activity controller resume an activity from a file. xUnit makes a new
 * instance for each test. The constructor therefore starts an activity server on a port the system
 * picks, and points the process-wide Settings and the controller's base directory at it before any
 * Frontend is made. Dispose stops the server and removes the temporary folder. Close ends the
 * controller's connection and its event listener once a test is done.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Core.solmeren;
using Core.solmeren.activity.controller;
using Core.solmeren.state.serverEvents;
using Xunit;
using Settings = Core.Properties.Settings;

namespace Core.Tests
{
    /// <summary>
    /// The start: a Frontend made as Program.Main makes it, with the activity server stand-in on
    /// 127.0.0.1, and a command from a second launch delivered to its WndProc.
    /// </summary>
    public class FrontendTests : IDisposable
    {
        private readonly ActivityServer.AbcpServer server = new ActivityServer.AbcpServer();
        /// <summary>
        /// A fresh folder name for each instance keeps runs apart. Only the test creates the
        /// folder, which is why Dispose checks that it exists.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "solmeren-frontend-" + Guid.NewGuid().ToString("N"));

        private class CommandFrontend : Frontend
        {
            /// <summary>Delivers a string the way Frontend.SendMessage sends it to another copy.</summary>
            public void Receive(string message)
            {
                // Worked example: "resume+a" (8 characters) gives Deliver(1337, 8), then wParams
                // 1338 through 1345 with each character's code as lParam, then Deliver(7331,
                // 7331).
                Deliver(1337, message.Length);
                int wParam = 1337;
                foreach (char c in message)
                    Deliver(++wParam, c);
                Deliver(7331, 7331);
            }

            public void Deliver(int wParam, int lParam)
            {
                // The window handle is zero because the message never passes through a real
                // window; WndProc is called directly.
                Message m = Message.Create(IntPtr.Zero, Core.solmeren.utilities.Win32.WM.COMMAND, new IntPtr(wParam), new IntPtr(lParam));
                WndProc(ref m);
            }
        }

        public FrontendTests()
        {
            // Port 0 lets the system choose a free port, which is read back from Port on the next
            // line but one.
            server.Start(0);
            // Settings.Default is shared by the whole process, so these values must be in place
            // before the test constructs its Frontend.
            Settings.Default.ServerHostname = "127.0.0.1";
            Settings.Default.ServerPort = server.Port;
            Settings.Default.ListenerPort = FreePort();
            Settings.Default.Localhost = "127.0.0.1";
            // A static, so every controller made after this line uses the per-test folder.
            ActivityController.BaseDirectory = folder;
        }

        public void Dispose()
        {
            server.Stop();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>Ends a controller's connection retries and its listener for server events.</summary>
        internal static void Close(ActivityController ac)
        {
            try
            {
                ac.ServerConnection.goOffline();
            }
            catch (NullReferenceException)
            {   // it never sent a request, so it has no connector
            }
            ac.ServerEventManager.Kill();
        }

        internal static int FreePort()
        {
            // Binding to port 0 on loopback makes the system assign an unused port, which is read
            // from the local endpoint.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            // The listener is stopped at once so the port is free when the Frontend opens its own
            // listener on it.
            l.Stop();
            return port;
        }

        [Fact]
        public void ResumeCommandFromASecondLaunchReachesTheController()
        {
            Directory.CreateDirectory(folder);
            string aml = Path.Combine(folder, "meeting.aml");
            File.WriteAllText(aml, "<activity id=\"meeting\" name=\"Meeting\" status=\"0\" type=\"0\" creator=\"anne\">" +
                "<meta><description>Weekly</description><participants><person id=\"anne\"/></participants></meta>" +
                "<state activity=\"meeting\"></state></activity>");

            using (CommandFrontend frontend = new CommandFrontend())
            {
                // The handler may run on a thread other than the test's, so the test waits on this
                // event and counts with Interlocked.
                ManualResetEvent resumed = new ManualResetEvent(false);
                int resumes = 0;
                frontend.ActivityController.ActivityEvent += delegate(object sender, ActivityEventArgs aea)
                {
                    // Only a resume event that carries no server event is counted.
                    if (aea.Type == ServerEvent.ABCP_EVENT_TYPES.ACTIVITY_RESUMED && aea.ServerEvent == null)
                    {
                        Interlocked.Increment(ref resumes);
                        resumed.Set();
                    }
                };

                frontend.Receive("resume+" + aml);

                // Waits at most five seconds for the resume; a false result fails the test.
                Assert.True(resumed.WaitOne(5000));
                Assert.Single(frontend.ActivityController.getCurrentStateManagers());
                Assert.Equal("Meeting", frontend.ActivityController.getCurrentStateManagers()[0].getCurrentActivityState().getName());
                // A later command message with a high wParam, such as a control's notification, runs nothing again.
                frontend.Deliver(8000, 0);
                Assert.Equal(1, resumes);
                // Called before the using block disposes the Frontend, so the retries and listener
                // do not outlive the test.
                Close(frontend.ActivityController);
            }
        }
    }
}
