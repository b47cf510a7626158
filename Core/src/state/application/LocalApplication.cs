/*
 * The base of the applications that run on this machine as services of an activity. It holds the
 * window handle and the service state, keeps the window's placement as the component "window"
 * (read by RefreshStateFromApplication, put back by RestoreApplicationState), and gives the
 * application's image and screenshot. Subclasses start and end the application and read and
 * restore its own components.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Core.solmeren.state.manager;
using Core.solmeren.utilities;
using log4net;

namespace Core.solmeren.state.application {
    public abstract class LocalApplication : IApplication {
        private static readonly ILog log = LogManager.GetLogger(typeof(LocalApplication));

        /// <summary>The component that holds the window's placement as "x,y,width,height".</summary>
        public const string WindowComponent = "window";

        protected int hWnd;
        private ServiceState service_state;
        private Process process;
        private Image image;
        private volatile bool started;

        /// <summary>Component ids that the application's own state must not overwrite.</summary>
        protected List<string> _ignoredState = new List<string>(new string[] { WindowComponent });

        public event ImageEvent ImageChanged;

        protected LocalApplication(int hwnd) {
            this.hWnd = hwnd;
        }

        protected LocalApplication(ServiceState state) {
            this.service_state = state;
        }

        protected LocalApplication(Process process) : this(process.MainWindowHandle.ToInt32()) {
            this.process = process;
        }

        /// <summary>True once the application runs and its state has been restored.</summary>
        public bool ApplicationStarted {
            get { return started; }
            set { started = value; }
        }

        /// <summary>The command that starts the application in place of the service's own, if set.</summary>
        public string OverriddenApplicationURL { get; set; }

        /// <summary>A proxy of the application's current window.</summary>
        protected WindowProxy window_proxy {
            get { return new WindowProxy(hWnd); }
        }

        public int Id { get { return hWnd; } }

        public int getWindowHandle() {
            return hWnd;
        }

        public ServiceState ServiceState { get { return service_state; } }

        public ServiceState getServiceState() {
            return service_state;
        }

        public void initServiceState(string id, string type) {
            this.service_state = new ServiceState(id, type);
        }

        public void setComponentState(string component_id, ComponentState cstate) {
            service_state.setComponentState(component_id, cstate);
        }

        public string Category {
            get { return service_state.Category; }
            set { service_state.Category = value; }
        }

        public abstract string FriendlyApplicationName { get; }

        /// <summary>
        /// The image that was set, or else a screenshot of the window.
        /// </summary>
        public virtual Image FriendlyImage {
            get {
                if (image != null) {
                    return image;
                }
                return window_proxy.Screenshot;
            }
            set {
                image = value;
                ImageEvent handler = ImageChanged;
                if (handler != null) {
                    handler(this, value);
                }
            }
        }

        public Bitmap Screenshot {
            get { return new Bitmap(FriendlyImage); }
        }

        public abstract void start();

        public abstract void end();

        public abstract Process getProcess();

        /// <summary>
        /// Receives the events of the application's window from the state manager that runs it.
        /// </summary>
        public abstract void eventFromStateManager(ApplicationEvent e);

        /// <summary>
        /// Starts the application; returns whether it has started.
        /// </summary>
        public virtual bool simple_start() {
            start();
            return ApplicationStarted;
        }

        /// <summary>
        /// Reads the window's placement into the component "window".
        /// </summary>
        public virtual void RefreshStateFromApplication() {
            try {
                if (hWnd != 0 && Windows.windowExists(hWnd)) {
                    Rectangle r = window_proxy.Rectangle;
                    service_state.getComponentState(WindowComponent).Data = r.X + "," + r.Y + "," + r.Width + "," + r.Height;
                }
            } catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) {
                log.Debug("No window placement here: " + e.Message);
            }
        }

        /// <summary>
        /// Restores all components.
        /// </summary>
        public void RestoreApplicationState() {
            RestoreApplicationState("");
        }

        /// <summary>
        /// Restores the given component, or all if it is "": here the window's placement, when one
        /// was stored and the window exists.
        /// </summary>
        public virtual void RestoreApplicationState(string componentID) {
            if (componentID != "" && componentID != WindowComponent) {
                return;
            }
            foreach (ComponentState c in service_state.getComponentStates()) {
                if (c.Id == WindowComponent && c.Data != "" && hWnd != 0) {
                    try {
                        string[] p = c.Data.Split(',');
                        if (Windows.windowExists(hWnd)) {
                            window_proxy.Rectangle = new Rectangle(int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]), int.Parse(p[3]));
                        }
                    } catch (Exception e) {
                        log.Warn("Could not restore the window placement " + c.Data, e);
                    }
                }
            }
        }
    }
}
