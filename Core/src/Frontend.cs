/*
 * Runs as a single-instance main window: a second launch forwards its first command-line argument
 * to the copy already running, as a stream of command window messages, and then exits. The running
 * copy rebuilds that string in WndProc and dispatches resume or includefile commands. On a first
 * launch the constructor calls PreInitialize, creates the event queues and subscribes to
 * controller events, and may log on and resume the activity named on the command line. It then
 * registers the .aml file type and the abcp protocol. Generic, activity and collaboration events
 * raised before constructor_finished is set are stored in the prestartup lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using Core;

using Core.solmeren.activity.collaboration;

using log4net;

namespace Core.solmeren
{
    public class Frontend : System.Windows.Forms.Form
    {
        private solmeren.activity.controller.ActivityController ac;
        private readonly static ILog log = LogManager.GetLogger(typeof(Frontend));
        private solmeren.context.ContextController cc;
        private solmeren.utilities.FileAssociation fa;
        private solmeren.state.User user;
        /// <summary>
        /// Gate for the On*Event handlers: while it is false, events are added to the prestartup
        /// lists instead of being handled.
        /// </summary>
        protected bool constructor_finished;
        protected System.Collections.ArrayList prestartup_activityevents;
        protected List<solmeren.activity.collaboration.CollaborationEventArgs> prestartup_collaborationevents;
        protected System.Collections.ArrayList prestartup_genericevents;

        char[] sm_buffer;           // array containing the received chars from a remote application
        bool sm_in_progess;           // if we are between the start and stop symbols
        int sm_counter;               // counter for location in buffer
        int sm_length;                // length of the string expected to come

        public solmeren.activity.controller.ActivityController ActivityController
        {
            get
            {
                return this.ac;
            }
        }

        protected solmeren.context.ContextController ContextController
        {
            get
            {
                return this.cc;
            }
        }

        /// <summary>
        /// Settable so that an override of PreInitialize, which runs before the constructor checks
        /// this field, can supply the user for the logon.
        /// </summary>
        protected solmeren.state.User User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }

        public Frontend()
        {
            // check to see if the program is already running: if so, exit
            string progname = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            System.Diagnostics.Process[] running_copies = System.Diagnostics.Process.GetProcessesByName(progname);
            // Example: double-clicking a.aml while a copy runs starts a process with arguments
            // [exe, a.aml]. That process sends "resume+a.aml" to every other copy and exits.
            if (running_copies.Length > 1)
            {
                if (System.Environment.GetCommandLineArgs().Length > 1)
                {
                    foreach (System.Diagnostics.Process other_copy in running_copies)
                    {
                        if (other_copy.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
                        {
                            string path = System.Environment.GetCommandLineArgs()[1];
                            // Falls back to a window titled Frontend, the title
                            // InitializeComponent gives this form, when the process reports no
                            // main window handle.
                            IntPtr hwnd = (other_copy.MainWindowHandle == IntPtr.Zero ? solmeren.utilities.Win32.User32.FindWindow(null, "Frontend") : other_copy.MainWindowHandle);

                            this.SendMessage("resume+" + path, hwnd);
                        }
                    }
                }
                // Exits whether or not a path was forwarded, so only the first copy ever gets past
                // this point.
                System.Environment.Exit(0);
            }

            // Runs before the event lists and controllers exist, so an override must not use them.
            this.PreInitialize();

            this.prestartup_activityevents = new System.Collections.ArrayList();
            this.prestartup_collaborationevents = new List<solmeren.activity.collaboration.CollaborationEventArgs>();
            this.prestartup_genericevents = new System.Collections.ArrayList();
            // Handlers are attached before the resume below so that events raised while resuming
            // are caught and queued. GenericEvent is static, so it is subscribed on the type
            // rather than on ac.
            solmeren.activity.controller.ActivityController.GenericEvent += new solmeren.activity.controller.ActivityController.GenericEventHandler(OnGenericEvent);

            this.cc = new solmeren.context.ContextController();

            this.ac = new solmeren.activity.controller.ActivityController();
            this.ac.ActivityEvent += new solmeren.activity.controller.ActivityController.ActivityEventHandler(OnActivityEvent);
            this.ac.CollaborationController.ParticipantEvent += new CollaborationController.ParticipantEventHandler(OnParticipantEvent);
            this.ac.CollaborationController.CollaborationEvent += new CollaborationController.CollaborationEventHandler(OnCollaborationEvent);

            // start SOLMEREN when a .aml is associated to this program
            if (System.Environment.GetCommandLineArgs().Length > 1)
            {
                try
                {
                    solmeren.activity.controller.ActivityController.publishGenericEvent("Getting activity from " + System.Environment.GetCommandLineArgs()[1]);
                    string pathToActivity = System.Environment.GetCommandLineArgs()[1];

                    if (this.user == null)
                        this.user = new solmeren.state.User(WindowsIdentity.GetCurrent(), null);

                    // Logon comes before ResumeFromPath. Any exception from either is caught
                    // below, reported as a generic event and logged, and startup carries on.
                    this.ac.Logon(this.user, System.Environment.MachineName);
                    this.ac.ResumeFromPath(pathToActivity);
                }
                catch (Exception ex)
                {
                    solmeren.activity.controller.ActivityController.publishGenericEvent("Something unexpected happened while resuming your activity.");
                    log.Error("Could not log on or resume the activity from the command line argument.", ex);
                }
            }

            //register aml file association
            Dictionary<string, string> extensions = new Dictionary<string, string>();
            // Both verbs launch this executable with the file as its argument. That launch takes
            // the resume path above or, if a copy is running, the forwarding path.
            extensions.Add("open", Application.ExecutablePath + " %1");
            extensions.Add("Resume", Application.ExecutablePath + " %1");
            solmeren.utilities.RegistryUtil.RegisterFileAssociation("aml", "text/xml", Application.StartupPath + "\\resources\\SOLMEREN.ico", "SOLMEREN Activity", "SOLMERENActivity_v" + Properties.Settings.Default.Version, extensions);

            // Register solmeren protocol for handling nodes contexts
            try
            {
                // take care of unregistering deprecated protocols
                solmeren.utilities.RegistryUtil.UnRegisterProtocolHandler("aml");
                // Any exception from these removals is ignored, so the abcp registration below
                // still runs.
                solmeren.utilities.RegistryUtil.UnRegisterProtocolHandler("solmeren");
            }
            catch
            {
                // the solmeren protocol does not exist, so just continue
            }
            // The quoted %1 passes the whole link as one argument, which the constructor then
            // hands to ResumeFromPath like a file path.
            solmeren.utilities.RegistryUtil.RegisterProtocolHandler("abcp", Application.ExecutablePath, Application.ExecutablePath + " \"%1\"");
            
            // Runs last, after any resume, and sets the title that the FindWindow fallback above
            // searches for.
            InitializeComponent();
        }


        /** Send a string from the current process to a remote process, one char per message
         */
        protected void SendMessage(string message, IntPtr hwnd)
        {
            //send a start
            int wParam = 1337;
            // A start message carries wParam 1337 and the length in lParam. Each character follows
            // in its own message, with wParam counting up from 1338 and the character code in
            // lParam. A stop message then carries 7331 in both. Example: "resume+x" sends (1337,
            // 8), then wParams 1338 to 1345 carrying r, e, s, u, m, e, +, x, then (7331, 7331).
            solmeren.utilities.Win32.User32.SendMessage(hwnd, solmeren.utilities.Win32.WM.COMMAND, new IntPtr(wParam), new IntPtr(message.Length));

            foreach (char item in message.ToCharArray())
            {
                wParam++;
                // send one char operation to textbox
                solmeren.utilities.Win32.User32.SendMessage(hwnd, solmeren.utilities.Win32.WM.COMMAND, new IntPtr(wParam), new IntPtr((int)item));
            }

            //send a stop pill
            wParam = 7331;
            solmeren.utilities.Win32.User32.SendMessage(hwnd, solmeren.utilities.Win32.WM.COMMAND, new IntPtr(wParam), new IntPtr(wParam));
        }


        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent; the null check covers disposal before
            // that has run.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        private System.ComponentModel.Container components = null;
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(300, 300);
            this.Text = "Frontend";
        }


        /// <summary>
        /// The base only queues. Once constructor_finished is set it does nothing, so later
        /// handling is left to overrides.
        /// </summary>
        protected virtual void OnGenericEvent(Object sender, string message)
        {
            if (!this.constructor_finished)
            {
                this.prestartup_genericevents.Add(message);
            }
        }

        protected virtual void PreInitialize()
        {
        }

        /** Used to process messages from other applications, especially for opening and closing up the GUI
         * By accepting chars as lparam input, there are no more silly messages.
         * Using the wParam+lParam as a command enables sending of structs containing data for the other function
         */
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {

            // Only command messages take part in the protocol, and every message, these included,
            // still reaches base.WndProc at the end.
            if (m.Msg == solmeren.utilities.Win32.WM.COMMAND)
            {    //273 is command message. We are not interested in anything else!
                if (m.WParam.ToInt32() == 1337)
                {
                    int length = m.LParam.ToInt32();
                    // A start marker resets the receive state. A negative length clears it, so no
                    // characters are accepted until the next valid start.
                    if (length >= 0)
                    {
                        sm_length = length;
                        // The buffer starts at no more than 256 chars and grows on demand below,
                        // so a large announced length is not allocated in full up front.
                        sm_buffer = new char[Math.Min(length, 256)];
                        sm_in_progess = true;
                        sm_counter = 0;
                    }
                    else
                    {
                        sm_buffer = null;
                        sm_in_progess = false;
                        sm_counter = 0;
                        sm_length = 0;
                    }
                }
                else if (m.WParam.ToInt32() >= 7331 && sm_in_progess && sm_buffer != null && sm_counter >= sm_length - 1)
                {
                    // Reached on a stop marker while a receive is in progress, once a start has
                    // created a buffer and the counter is at least sm_length - 1.
                    sm_in_progess = false;

                    // Sets the buffer to exactly the announced length so the string built from it
                    // has sm_length chars.
                    if (sm_buffer.Length != sm_length)
                        Array.Resize(ref sm_buffer, sm_length);
                    string received = new string(sm_buffer);
                    // Splits on + and drops empty parts. "includefile+C:\f.txt+act1" gives
                    // [includefile, C:\f.txt, act1], while "resume+" gives only [resume] and is
                    // logged as missing arguments.
                    string[] args = received.Split(new string[] { "+" }, StringSplitOptions.RemoveEmptyEntries);

                    if (args.Length == 0)
                    {
                        log.Warn("Empty command received");
                    }
                    else
                    {
                        switch (args[0])
                        {
                            case "resume":
                                if (args.Length > 1)
                                    ac.ResumeFromPath(args[1]);
                                else
                                    log.Warn(String.Format("Command {0} is missing arguments", args[0]));
                                break;
                            case "includefile":
                                if (args.Length > 2)
                                {
                                    log.Debug(String.Format("File {0} included in activity {1} from remote command", args[1], args[2]));
                                    ActivityController.FireFileIncludedEvent(new FileInfo(args[1]), args[2]);
                                }
                                else
                                    log.Warn(String.Format("Command {0} is missing arguments", args[0]));
                                break;
                            default:
                                log.Warn(String.Format("Command {0} not recognized", args[0]));
                                break;
                        }
                    }
                }
                else
                {
                    // A character is stored only while a receive is in progress, its wParam is
                    // above the start marker and the counter is still under the announced length.
                    // Other messages are ignored.
                    if (this.sm_in_progess && m.WParam.ToInt32() > 1337 && sm_buffer != null && sm_counter < sm_length)
                    {
                        if (sm_counter >= sm_buffer.Length)
                            Array.Resize(ref sm_buffer, (int)Math.Min((long)sm_length, Math.Max(16L, (long)sm_buffer.Length * 2)));
                        char newbie = (char)m.LParam.ToInt32();
                        sm_buffer[sm_counter] = newbie;
                        sm_counter++;
                    }
                }

            }
            base.WndProc(ref m);
        }


        /// <summary>
        /// Queues like OnGenericEvent, storing the ActivityEventArgs in the untyped list.
        /// </summary>
        protected virtual void OnActivityEvent(System.Object sender, solmeren.activity.controller.ActivityEventArgs aea)
        {
            if (!this.constructor_finished)
            {
                this.prestartup_activityevents.Add(aea);
            }
        }

        /// <summary>
        /// Participant events are never queued, unlike the others; the base ignores them.
        /// </summary>
        protected virtual void OnParticipantEvent(System.Object sender, solmeren.activity.collaboration.ParticipantEventArgs pea)
        {
        }

        protected virtual void OnCollaborationEvent(System.Object sender, solmeren.activity.collaboration.CollaborationEventArgs cea)
        {
            if (!this.constructor_finished)
            {
                this.prestartup_collaborationevents.Add(cea);
            }
        }
    }
}
