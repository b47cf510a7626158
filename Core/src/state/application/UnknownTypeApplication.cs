using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using Core.solmeren.state.manager;

namespace Core.solmeren.state.application
{
    /// <summary>
    /// 
    /// There is not much we can do here.
    /// The options are somewhat limited, because we cant directly say that 
    /// this application is, per default, Notepad, and then launch notepad.
    /// What is the command line for starting it? 
    /// Well! when we register, we pass along, the MainModule.FileName as a proxycommand.
    /// </summary>
    public class UnknownTypeApplication : LocalApplication, IWindowListener
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UnknownTypeApplication));        
        
        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hwnd);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetParent(IntPtr hWnd);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetWindow(IntPtr hWnd, int wCmd);
        private const int GW_CHILD = 5;

        private const string friendlyname = "UNKNOWN";
        private const string servicetype = "unknown";

        private Process p;              

        /// <summary>
        /// 
        /// The hand-over constructor is for registration of new applications.
        /// </summary>
        /// <param name="wndhandle"></param>
        public UnknownTypeApplication(int wndhandle)
            : base(wndhandle)
        {
            this.initServiceState(wndhandle.ToString(), UnknownTypeApplication.servicetype);
            this.setComponentState("command", new ComponentState("command", this.getProcess().MainModule.FileName));            
            this.setComponentState("classname", new ComponentState("classname", WindowsItem.ResolveClassname(new IntPtr(wndhandle))));
            log.Info("Setting command to: " + this.getProcess().MainModule.FileName);
            this.RefreshStateFromApplication();
        }

        public UnknownTypeApplication(ServiceState service_state)
            : base(service_state)
        {
        }

        public override void start()
        {
            this.hWnd = 0;
            log.Debug("start() called");

            String classname = this.ServiceState.getComponentState("classname").Data;
            ApplicationRegistry.Instance.ListenForHandle(classname, this);

            String proxycommand = this.getServiceState().getComponentState("command").Data;

            if (!System.IO.File.Exists(proxycommand))
            {
                proxycommand = proxycommand.Substring(proxycommand.LastIndexOf('/') + 1);
            }

            this.p = new Process();
            this.p.StartInfo.FileName = proxycommand;
            this.p.Start();

            Thread.Sleep(1000);
            while (this.hWnd == 0)
            {
                Thread.Sleep(1000);
            }

            log.Debug("Found hWnd: " + this.hWnd + " in hex: " + Convert.ToString(this.hWnd, 16));

            IntPtr superparent_ptr = getSuperParent(new IntPtr(this.hWnd));
            this.hWnd = superparent_ptr.ToInt32();
            log.Debug("Found super parent hWnd: " + this.hWnd + " in hex: " + Convert.ToString(this.hWnd, 16));
            
            this.RestoreApplicationState();
        }

        public override void end()
        {
            log.Debug("end() called");
            try
            {
                this.RefreshStateFromApplication();
                this.window_proxy.closeWindow();
            }
            catch (Exception e)
            {
                log.Error("end() failed: " + e.Message);
            }
        }

        /// <summary>
        /// Utility method for getting the number of children from an hwnd
        /// </summary>
        /// <param name="hWnd">The hWnd</param>
        /// <returns>int</returns>
        private int getNumberOfChildrenFromHwnd(int hWnd)
        {

            IntPtr next_hwnd = GetWindow(new IntPtr(hWnd), UnknownTypeApplication.GW_CHILD);
            if (next_hwnd == IntPtr.Zero)
            {
                return 0;
            }
            else
            {
                return 1 + this.getNumberOfChildrenFromHwnd(GetWindow(new IntPtr(hWnd), UnknownTypeApplication.GW_CHILD).ToInt32());
            }            
        }

        /// <summary>
        /// Utility class for getting the visible status of a window from an hwnd
        /// </summary>
        /// <param name="hWnd">The hWnd</param>
        /// <returns>bool</returns>
        private bool getWindowVisibleStatusFromHwnd(int hWnd)
        {
            return IsWindowVisible(new IntPtr(hWnd));
        }

        private Process getProcessFromHwnd(int hWnd)
        {

            uint processId = 0;
            GetWindowThreadProcessId(new IntPtr(hWnd), out processId);
            if (processId != 0)
            {
                return Process.GetProcessById((int)processId);
            }
             
            foreach (Process p in Process.GetProcesses())
            {
                if (hWnd == p.MainWindowHandle.ToInt32() || processId == p.Id)
                {
                    return p;
                }
            }
            throw new ApplicationException("Process could not be found."); 
        }

        public override Process getProcess()
        {
            if (this.p != null)
            {
                return this.p;
            }
            else
            {
                this.p = getProcessFromHwnd(this.hWnd);
                return this.p;
            }
        }

        public override void eventFromStateManager(ApplicationEvent e)
        {
            //Nothing can be done here.
        }

        public override string ToString()
        {
            return "UnknownTypeApplication";
        }

        private IntPtr getSuperParent(IntPtr handle)
        {
            for (IntPtr parent = handle; parent != IntPtr.Zero; parent = GetParent(handle))
            {
                handle = parent;
            }
            return handle;
        }

        public void handleWindowEvent(IntPtr window, ApplicationEvent.TYPE type)
        {
            switch (type)
            {
                case ApplicationEvent.TYPE.STARTED:
                    {
                        Console.WriteLine("+++++++ Unknown received hwnd {0}", window);
                        this.hWnd = window.ToInt32();
                        break;
                    }
            }
        }

        public override String FriendlyApplicationName
        {
            get
            {
                return "Unknown";
            }
        }
    }
}
