/*
 * Runs end-to-end tests of how the client starts, reads, updates and suspends activity
 * applications against an in-process AbcpServer on a port the OS picks. A small program held as
 * source is compiled once per test run into an executable beside the test assembly. Without
 * arguments it runs as a SOLMERENApplication form; with arguments it serves its state over HTTP.
 * Each test instance starts the server, points the static settings at it, and logs on a fresh
 * ActivityController whose base directory is a unique temp folder. Each test writes an .aml file
 * there, resumes it through Resume and drives the application through the StateManager. Dispose
 * closes the controller, stops the server and deletes the folder.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Core.solmeren.activity.controller;
using Core.solmeren.communication;
using Core.solmeren.state;
using Core.solmeren.state.application;
using Core.solmeren.state.manager;
using Core.solmeren.state.serverEvents;
using Xunit;
using Settings = Core.Properties.Settings;

namespace Core.Tests
{
    /// <summary>
    /// The applications of an activity, started and read by the client as ActivityController joins
    /// them (StateManager, ApplicationRegistry, ApplicationFactory, the wrappers), against the
    /// activity server stand-in on 127.0.0.1. The applications are the tests' own: one program,
    /// compiled here, that is a SOLMERENApplication form without arguments and a remote application
    /// over HTTP with them.
    /// </summary>
    public class ApplicationTests : IDisposable
    {
        /// <summary>
        /// In form mode the StatefulComponent fields are the components the client reads and
        /// writes: setting "shout" publishes an "echo" server event with "!" appended, setting
        /// "fetch" loads that resource through getResource into "fetched", and "pid" is answered
        /// with the process id instead of the field. In remote mode the text after '=' in the last
        /// argument is registered, and a first argument, when there are at least two, names a log
        /// file. Main takes a free port by briefly binding port 0 and answers GETs. It drops the
        /// first six characters and the trailing newlines of a posted "text" body and returns after
        /// replying to Command/Suspend.
        /// </summary>
        private const string AppSource = @"
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Core.solmeren.state.application;

public class NoteApplication : SOLMERENApplication
{
    [StatefulComponent(""text"")] public TextBox text = new TextBox();
    [StatefulComponent(""pid"")] public string pid = """";
    [StatefulComponent(""shout"")] public string shout = """";
    [StatefulComponent(""fetch"")] public string fetch = """";
    [StatefulComponent(""fetched"")] private string fetched = """";

    // The application hands its own window to initialize, and reports a change before it is registered.
    public NoteApplication() { Controls.Add(text); initialize(Handle.ToInt32()); publishServerEvent(""opened"", ""yes""); }

    public override string getStateComponent(string id)
    {
        return id == ""pid"" ? System.Diagnostics.Process.GetCurrentProcess().Id.ToString() : base.getStateComponent(id);
    }

    protected override void setStateComponent(string id, string value)
    {
        base.setStateComponent(id, value);
        if (id == ""shout"" && value != """") publishServerEvent(""echo"", value + ""!"");
        if (id == ""fetch"" && value != """") fetched = Encoding.UTF8.GetString(getResource(value));
    }

    public override string FriendlyApplicationName { get { return ""Note""; } }

    public override Image FriendlyImage
    {
        get { Bitmap b = new Bitmap(32, 24); using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.SteelBlue); return b; }
    }
}

public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        if (args.Length == 0) { Application.Run(new NoteApplication()); Environment.Exit(0); }
        string log = args.Length > 1 ? args[0] : null, raid = args[args.Length - 1].Substring(args[args.Length - 1].IndexOf('=') + 1), text = ""unset"";
        TcpListener free = new TcpListener(IPAddress.Loopback, 0); free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port; free.Stop();
        HttpListener http = new HttpListener();
        http.Prefixes.Add(""http://127.0.0.1:"" + port + ""/"");
        http.Start();
        new WebClient().UploadString(""http://127.0.0.1:8182/ActivityBar/Register"", ""URL=http://127.0.0.1:"" + port + ""/\nRAID="" + raid + ""\n"");
        while (true)
        {
            HttpListenerContext c = http.GetContext();
            string path = c.Request.Url.AbsolutePath.Trim('/'), reply = """";
            if (c.Request.HttpMethod == ""GET"")
                reply = path == ""StateIdList"" ? ""text|port"" : path == ""text"" ? text : port.ToString();
            else if (path.StartsWith(""Command/"") && log != null)
                File.AppendAllText(log, path.Substring(8) + ""\n"");
            else if (path == ""text"")
                text = new StreamReader(c.Request.InputStream).ReadToEnd().Substring(6).TrimEnd('\n');
            byte[] body = Encoding.UTF8.GetBytes(reply);
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
            if (path == ""Command/Suspend"") return 0;
        }
    }
}";

        /// <summary>
        /// Static and lazy, so the source is compiled on the first App.Value and the executable is
        /// shared by every test instance in the run.
        /// </summary>
        private static readonly Lazy<string> App = new Lazy<string>(CompileApp);

        private readonly ActivityServer.AbcpServer server = new ActivityServer.AbcpServer();
        /// <summary>
        /// A fresh folder per instance keeps one test's .aml files and logs away from another's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "solmeren-apps-" + Guid.NewGuid().ToString("N"));
        private readonly ActivityController controller;

        public ApplicationTests()
        {
            // Port 0 lets the OS choose; server.Port then reports the port actually bound.
            server.Start(0);
            // Settings.Default is process-wide, so every instance re-points it at its own server
            // before the controller is built.
            Settings.Default.ServerHostname = "127.0.0.1";
            Settings.Default.ServerPort = server.Port;
            Settings.Default.ListenerPort = FrontendTests.FreePort();
            Settings.Default.Localhost = "127.0.0.1";
            // BaseDirectory is static as well and is set before the folder and the controller are
            // created.
            ActivityController.BaseDirectory = folder;
            Directory.CreateDirectory(folder);
            controller = new ActivityController();
            controller.Logon(new User("anne", "Anne"), "desk");
        }

        public void Dispose()
        {
            // The controller is closed before the server stops and before its base directory is
            // deleted recursively.
            FrontendTests.Close(controller);
            server.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes ApplicationTestsApp.exe into the test base directory and references Core.dll from
        /// there, so the compiled program can derive from SOLMERENApplication.
        /// </summary>
        private static string CompileApp()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(dir, "ApplicationTestsApp.exe");
            File.Delete(Path.Combine(dir, "remoting_client.config"));
            CompilerParameters p = new CompilerParameters(new[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", Path.Combine(dir, "Core.dll") }, exe);
            p.GenerateExecutable = true;
            CompilerResults r = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(p, AppSource);
            // On failure the message lists every compiler error, one per line.
            Assert.False(r.Errors.HasErrors, string.Join("\n", r.Errors.Cast<CompilerError>().Select(e => e.ToString())));
            return exe;
        }

        /// <summary>Resumes an activity with one service from an .aml file through the controller, and waits until its application has started.</summary>
        private StateManager Resume(string service, params string[] components)
        {
            // Components come as id/value pairs; for example "text", "hello" adds a text component
            // holding hello. An odd count makes components[i + 1] run past the array. The service
            // argument is only the opening tag, and this method closes it. Values go into the XML
            // unescaped, so they must not contain markup.
            string aml = Path.Combine(folder, "activity.aml");
            StringBuilder s = new StringBuilder("<activity id=\"work\" name=\"Work\" status=\"0\" type=\"0\" creator=\"anne\">" +
                "<meta><description>d</description><participants><person id=\"anne\"/></participants></meta><state activity=\"work\">" + service);
            for (int i = 0; i < components.Length; i += 2)
                s.Append("<component id=\"" + components[i] + "\" type=\"\">" + components[i + 1] + "</component>");
            File.WriteAllText(aml, s.Append("</service></state></activity>").ToString());

            controller.ResumeFromPath(aml);
            // Single requires exactly one current state manager, so a second Resume in one test
            // works only after Suspend has removed the first activity.
            StateManager sm = controller.getCurrentStateManagers().Single();
            LocalApplication app = sm.Applications.Single();
            // Waits up to about 30 seconds for the application to report that it has started.
            Assert.True(WaitFor(() => app.ApplicationStarted), "the application did not start");
            return sm;
        }

        /// <summary>
        /// Polls every 100 ms for at most 300 rounds, about 30 seconds. The condition is then
        /// evaluated once more so the result reflects the last state, and a timeout returns false
        /// instead of throwing.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        /// <summary>
        /// Expects the state to hold exactly one service and returns the Data of the named
        /// component in it.
        /// </summary>
        private static string Component(ActivityState state, string component)
        {
            return state.getServiceStates().Single().getComponentState(component).Data;
        }

        [Fact]
        public void ResumeStartsTheApplicationFromTheSettingsAndSuspendPostsItsState()
        {
            // The command component names a different path, so the started program comes from this
            // setting; the posted pid shows it runs in a separate process.
            Settings.Default.Application_proxy = App.Value;
            StateManager sm = Resume("<service id=\"note1\" type=\"proxy\">", "command", "C:\\Viewer\\viewer.exe", "text", "hello");
            string id = sm.getId();

            controller.Suspend(id);

            ActivityState posted = ServerProxy.DefaultServer.GetActivity(id);
            Assert.Equal("hello", Component(posted, "text"));
            // The pid component is answered by the application's getStateComponent, so it
            // identifies the application's process and lets the test watch that process exit.
            int pid = int.Parse(Component(posted, "pid"));
            Assert.NotEqual(Process.GetCurrentProcess().Id, pid);
            Assert.True(WaitFor(() => !Process.GetProcesses().Any(p => p.Id == pid)), "suspend did not end the application");
        }

        [Fact]
        public void ApplicationReportsStateChangesAndReadsResourcesThroughTheRegistry()
        {
            // An empty text component still starts the application, with an empty initial value.
            StateManager sm = Resume("<service id=\"note2\" type=\"abcwrapper\">", "command", App.Value, "text", "");
            string id = sm.getId();
            LocalApplication app = sm.Applications.Single();
            try
            {
                // The server is read without waiting, so the "echo" event published while "shout"
                // is set must already be on the server when updateApp returns.
                sm.updateApp("note2", "shout", "hi");
                Assert.Equal("hi!", Component(ServerProxy.DefaultServer.GetActivity(id), "echo"));

                // The resource is posted before "fetch" is set because setting it makes the
                // application read the resource at once.
                ServerProxy.DefaultServer.PostResource(id, "agenda.txt", "text/plain", Encoding.UTF8.GetBytes("1. budget"));
                sm.updateApp("note2", "fetch", "agenda.txt");
                // "fetched" is a private field that only the application sets, so its value
                // reaches the client only through this refresh.
                app.RefreshStateFromApplication();
                Assert.Equal("1. budget", app.getServiceState().getComponentState("fetched").Data);

                // Reading the running application's name leaves what it holds now, newer than what the client last read.
                sm.updateApp("note2", "text", "typed");
                // Puts a stale value into the client's copy; the later refresh must replace it
                // with "typed" from the application.
                app.getServiceState().getComponentState("text").Data = "older";
                Assert.Equal("Note", app.FriendlyApplicationName);
                app.RefreshStateFromApplication();
                Assert.Equal("typed", app.getServiceState().getComponentState("text").Data);
            }
            finally
            {
                // Suspending in finally ends the application process even when an assert fails.
                controller.Suspend(id);
            }
        }

        [Fact]
        public void AnotherClientsChangeOfAComponentReachesTheRunningApplication()
        {
            StateManager sm = Resume("<service id=\"note4\" type=\"abcwrapper\">", "command", App.Value, "text", "hello");
            string id = sm.getId();
            LocalApplication app = sm.Applications.Single();
            ManualResetEvent changed = new ManualResetEvent(false);
            // The handler reacts only to a state change whose body carries the other client's
            // text. Events from the test's own updates are ignored.
            controller.ActivityEvent += (sender, e) => { if (e.Type == ServerEvent.ABCP_EVENT_TYPES.STATE_CHANGED && e.ServerEvent.body.Contains("from bob")) changed.Set(); };
            try
            {
                // The change is posted over a second raw TCP connection, as another client would
                // send it. The request line is followed by a Content-Length header, a blank line
                // and the body. The length counts characters, which equals the byte count here
                // only because the body is ASCII.
                string aml = ActivityState.wrapInXML("<service id=\"note4\" type=\"abcwrapper\"><component id=\"text\" type=\"\">from bob</component></service>", id);
                using (TcpClient bob = new TcpClient("127.0.0.1", server.Port))
                {
                    byte[] post = Encoding.UTF8.GetBytes(new ABCPRequest(ABCPRequest.REQUEST_TYPE.POST_ACTIVITY, "", id).toString() + "\nContent-Length:" + aml.Length + "\n\n" + aml);
                    bob.GetStream().Write(post, 0, post.Length);
                    // Reading the reply waits for the server's answer before the connection is
                    // closed.
                    new ABCPReply(bob.GetStream());
                }
                Assert.True(changed.WaitOne(30000), "no state_changed event with bob's change");

                // The event alone does not prove the application received the change, so the value
                // is read back from the application itself.
                app.RefreshStateFromApplication();
                Assert.Equal("from bob", app.getServiceState().getComponentState("text").Data);
            }
            finally
            {
                controller.Suspend(id);
            }
        }

        [Fact]
        public void StateChangesOfNoOrAnotherServiceOrOfDataHeldAlreadyLeaveTheApplicationAndAreStillRaised()
        {
            StateManager sm = Resume("<service id=\"note5\" type=\"abcwrapper\">", "command", App.Value, "text", "hello");
            string id = sm.getId();
            // The fetch below is set with the state manager not publishing.
            sm.IsPublisher = false;
            ServerProxy.DefaultServer.PostResource(id, "agenda.txt", "text/plain", Encoding.UTF8.GetBytes("1. budget"));
            sm.updateApp("note5", "fetch", "agenda.txt");
            // The resource is replaced after the application has fetched it. If any later
            // notification redelivered "fetch" to the application, "fetched" would become "2.
            // plan" instead of "1. budget".
            ServerProxy.DefaultServer.PostResource(id, "agenda.txt", "text/plain", Encoding.UTF8.GetBytes("2. plan"));
            int raised = 0;
            controller.ActivityEvent += (sender, e) => raised++;
            string elsewhere = "<service id=\"elsewhere\" type=\"abcwrapper\"><component id=\"text\" type=\"\">from bob</component></service>";
            string both = elsewhere + "<service id=\"note5\" type=\"abcwrapper\"><component id=\"fetch\" type=\"\">agenda.txt</component></service>";
            try
            {
                // Four notifications are injected straight into the handler, without the network.
                // The first has no service argument and both services. The second names the other
                // service and sends both. The third names this service but carries only the other
                // one. The fourth names this service and carries a "fetch" value the application
                // already holds.
                foreach (string[] e in new[] { new[] { "", both }, new[] { "&service=elsewhere", both }, new[] { "&service=note5", elsewhere }, new[] { "&service=note5", both } })
                    controller.ServerEventManager.getServerEventHandler().OnListenerEvent(this, new ServerEvent("ABCP/1.0 NOTIFY /activity?id=" + id + "&arg=state_changed" + e[0], ActivityState.wrapInXML(e[1], id)));
                // The handler counts every event type, so each notification must raise exactly one
                // event.
                Assert.Equal(4, raised);

                LocalApplication app = sm.Applications.Single();
                app.RefreshStateFromApplication();
                // Text stays "hello" even though the first two notifications carry a different
                // text for the other service.
                Assert.Equal("hello", app.getServiceState().getComponentState("text").Data);
                Assert.Equal("1. budget", app.getServiceState().getComponentState("fetched").Data);
            }
            finally
            {
                controller.Suspend(id);
            }
        }

        [Fact]
        public void RemoteApplicationIsResumedOverHttpAndSuspendedWithItsState()
        {
            // The log is written only when the program gets at least two arguments. A log that
            // holds both commands therefore also shows that the client passed an argument beyond
            // the log path.
            string log = Path.Combine(folder, "commands.txt");
            StateManager sm = Resume("<service id=\"remote1\" type=\"remoteapplication\">", "command", App.Value + " " + log, "text", "draft");
            string id = sm.getId();

            controller.Suspend(id);

            ActivityState posted = ServerProxy.DefaultServer.GetActivity(id);
            Assert.Equal("draft", Component(posted, "text"));
            // "port" is answered by the remote program with its HTTP port, so a non-empty value
            // shows the state was read from that program.
            Assert.NotEqual("", Component(posted, "port"));
            // Each command is logged once, in the order the client sent it.
            Assert.Equal("Resume\nSuspend\n", File.ReadAllText(log));

            // A command that is only the program's path starts it too.
            controller.Suspend(Resume("<service id=\"remote2\" type=\"remoteapplication\">", "command", App.Value).getId());
        }

        [Fact]
        public void SuspendPostsTheApplicationScreenshotAsAResource()
        {
            StateManager sm = Resume("<service id=\"note3\" type=\"abcwrapper\">", "command", App.Value);
            string id = sm.getId();

            controller.Suspend(id);

            // The PNG must have the 32×24 size of the bitmap FriendlyImage draws, so the posted
            // screenshot is that image.
            byte[] png = ServerProxy.DefaultServer.GetResource(id, "application.note3.screenshot");
            using (Image shot = Image.FromStream(new MemoryStream(png)))
                Assert.Equal(new Size(32, 24), shot.Size);
        }
    }
}
