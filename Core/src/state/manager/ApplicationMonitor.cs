/*
 * Polls the visible top-level windows (through EnumWindows) and reports each window that appears
 * (FOUND) or no longer exists (LOST) since the previous poll. The polling runs on a background thread;
 * where the Win32 window enumeration is missing (not Windows) the monitor logs it and stops.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using log4net;

namespace Core.solmeren.state.manager {
    /// <summary>
    /// Reports window changes only through WindowEvent, and raises it on the monitor thread, not on
    /// the thread that called Start.
    /// </summary>
    public class ApplicationMonitor {
        private static readonly ILog log = LogManager.GetLogger(typeof(ApplicationMonitor));

        public enum WindowEventType { FOUND, LOST };
        public delegate void WindowEventHandler(IntPtr window, WindowEventType type);
        public event WindowEventHandler WindowEvent;

        public class MonitorSettings {
            /// <summary>Milliseconds between two polls.</summary>
            public int PollingInterval = 1000;
        }

        /// <summary>
        /// run() reads PollingInterval again before each sleep, so a changed value applies from the
        /// next pause on.
        /// </summary>
        private MonitorSettings settings = new MonitorSettings();
        public MonitorSettings Settings { get { return settings; } }

        private Thread thread;
        /// <summary>
        /// Holds the handles reported as present after the last complete poll. It starts empty, so
        /// the first poll reports every enumerated window as FOUND.
        /// </summary>
        private List<IntPtr> known = new List<IntPtr>();

        public void Start() {
            // A second call does nothing, even after the thread has returned because enumeration
            // was missing, since the field stays set.
            if (thread != null) {
                return;
            }
            thread = new Thread(new ThreadStart(this.run));
            thread.Name = "ApplicationMonitor";
            // As a background thread it does not keep the process alive on exit.
            thread.IsBackground = true;
            thread.Start();
        }

        private void run() {
            while (true) {
                try {
                    poll();
                } catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) {
                    log.Warn("Window enumeration is not available here; the application monitor stops.", e);
                    return;
                } catch (Exception e) {
                    // Other failures are logged and polling goes on. Because known is replaced
                    // only at the end of poll(), a failed poll leaves it as it was, and events
                    // that poll already fired can fire again.
                    log.Error("Polling the windows failed.", e);
                }
                Thread.Sleep(settings.PollingInterval);
            }
        }

        private void poll() {
            EnumWindows windows = new EnumWindows();
            windows.GetWindows();
            // This copy of the enumerated handles becomes the new known list, so it must be a
            // separate list from known.
            List<IntPtr> current = new List<IntPtr>(windows.Items.Keys);
            foreach (IntPtr hwnd in current) {
                if (!known.Contains(hwnd)) {
                    fire(hwnd, WindowEventType.FOUND);
                }
            }
            foreach (IntPtr hwnd in known) {
                if (current.Contains(hwnd)) {
                    continue;
                }
                // For example, with known {A, B} and an enumeration of {A}: if B still exists it
                // stays in the list without an event, otherwise LOST fires for B and known becomes
                // {A}.
                if (Core.solmeren.utilities.Windows.windowExists(hwnd.ToInt32())) {
                    current.Add(hwnd); // hidden, not gone
                } else {
                    fire(hwnd, WindowEventType.LOST);
                }
            }
            known = current;
        }

        private void fire(IntPtr hwnd, WindowEventType type) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            WindowEventHandler handler = WindowEvent;
            if (handler != null) {
                try {
                    handler(hwnd, type);
                } catch (Exception e) {
                    log.Error(String.Format("Handling {0} of window {1} failed.", type, hwnd), e);
                }
            }
        }
    }
}
