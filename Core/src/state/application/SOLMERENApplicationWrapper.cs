using System;
using System.Threading;
using System.Diagnostics;

using Core.solmeren.state.application.remoting;
using Core.solmeren.state.manager;
using System.Drawing;

namespace Core.solmeren.state.application
{
    /// <summary>    
    /// Class for managing SOLMEREN - enabled applications applications. Is used when launching applications on the current machine.
    /// </summary>    
    public class SOLMERENApplicationWrapper : LocalApplication
    {

        private Core.solmeren.state.application.remoting.RemotingApplication ra;
        private String command_to_start;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SOLMERENApplicationWrapper));
        
        /// <summary>
        /// Hand constructor constructs an SOLMERENApplication from an Application window handle. 
        /// </summary>
        /// <param name="hwnd">The window handle of the wrapper.</param>
        public SOLMERENApplicationWrapper(int hwnd)
            : base(hwnd)
        {            
        }

        /// <summary>
        /// Constructs a new SOLMERENApplication from a state. 
        /// </summary>
        /// <param name="s">The state</param>
        public SOLMERENApplicationWrapper(ServiceState s) : base(s)
        {
            this.ApplicationStarted = false;

            if (s.IsProxy)
            {
                this.command_to_start = s.ProxyCommand;
            }
            else
            {
                this.command_to_start = s.getComponentState("command").Data;
            }            
        }

        /// <summary>
        /// Hand constructor constructs an SOLMERENApplication from a remoting application. 
        /// </summary>
        /// <param name="ra"></param>
        public SOLMERENApplicationWrapper(RemotingApplication ra)
            : base(ra.getWindowHandle())
        {
            this.setRemotingApplication(ra);
            
            this.initServiceState(ra.getWindowHandle().ToString(), "abcwrapper");
            if (!this.getServiceState().IsProxy)
            {
                this.getServiceState().getComponentState("command").Data = ra.getCommand();
            }            
            this.RefreshStateFromApplication();
            this.ApplicationStarted = true;
        }

        /// <summary>
        /// Sets the remoting application of the ApplicationWrapper, and starts it.
        /// </summary>
        /// <param name="ra">The RemotingApplication</param>
        public void setRemotingApplication(RemotingApplication ra)
        {
            this.ra = ra;
            this.hWnd = ra.getWindowHandle();
            if (this.ServiceState == null)
            {
                this.initServiceState(ra.getWindowHandle().ToString(), "abcwrapper");
            }
            ra.setServiceID(this.getServiceState().getId());
            if (!this.getServiceState().IsProxy)
            {
                this.getServiceState().getComponentState("command").Data = ra.getCommand();
            }
            if (this.command_to_start == null) this.ApplicationStarted = true; // one that start() launched has started once wait_for_ra restored it
        }

        public override void end()
        {
            this.RefreshStateFromApplication();
            try
            {
                this.ra.endApplication();
            }
            catch (Exception)
            {
                // If the RA is no longer running then this exception will be triggered so we wants to catch it.
            }
        }

        public override bool simple_start()
        {
            Process p = new Process();
            p.StartInfo.FileName = this.command_to_start;
            p.StartInfo.WorkingDirectory = this.command_to_start.Substring(0, this.command_to_start.LastIndexOf("\\"));
            try
            {
                p.Start();
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                return false;
            }
            return true;
        }

        public override void start()
        {                     
            this.ApplicationStarted = false;
                Process p = new Process();
                p.StartInfo.FileName = this.OverriddenApplicationURL ?? this.command_to_start;
                p.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(p.StartInfo.FileName);
                try
                {
                    p.Start();                    
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                }

                while (p.MainWindowHandle.Equals(IntPtr.Zero) && Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    p.WaitForInputIdle();
                    p.Refresh();
                }
                this.hWnd = p.MainWindowHandle.ToInt32();
                
                Thread wait_for_ra_thread = new Thread(new ThreadStart(this.wait_for_ra));
                wait_for_ra_thread.Start();

                ApplicationRegistry.Instance.RemotingManager.RegisterWrapper(this);
        }

        /// <summary>
        /// Private method, that waits for the Remoting Application thread to start up. This is necessary, because there is a trigger error.
        /// 
        /// This method is executed in the wait_for_ra_thread, because it is a blocking method when waiting for the RA set-up.        
        /// This method changes state in such a way that ApplicationStarted can be set to true, so that after this happens, it is actually
        /// possible to check for ApplicationStarted.
        /// </summary>
        private void wait_for_ra()
        {
            while (this.ra == null)
            {
                log.Debug("Waiting for RA.");
                Thread.Sleep(100);
            }
            log.Debug("NOT-Waiting for RA");
            if (!this.ApplicationStarted) // once it runs, what it holds is newer than the stored state
                this.RestoreApplicationState();
            this.ApplicationStarted = true;            
        }

        public override void eventFromStateManager(ApplicationEvent e)
        {
            //Does nothing.
        }

        public override Process getProcess()
        {            
            return null;
        }

        public override void RefreshStateFromApplication()
        {
            try
            {
                base.RefreshStateFromApplication();
            }
            catch (Exception e)
            {
                log.Error("Refreshing application state failed.", e);
            }
            
            //Refreshes the cached state of the application.            
            if (this.ra != null)
            {
                try
                {
                        String[] stateids = this.ra.getAllStateIds();                
                        foreach (String componentid in stateids)
                        {
                            if (!this._ignoredState.Contains(componentid))
                            {
                                if (!(this.getServiceState().IsProxy) || !componentid.Equals("command"))
                                {
                                    String data = this.ra.getState(componentid);
                                    this.getServiceState().getComponentState(componentid).Data = data;
                                }
                                
                            }
                        }                    
                }
                catch (Exception e)
                {
                    /* This catch is necessary if the application timedout, thus it is yet not started. */
                    log.Error("Could not get component ids.", e);
                }
            }
            else
            {
                log.Error("RemotingApplication was null.");
            }
        }
        
        public override void RestoreApplicationState(string componentID)
        {
            base.RestoreApplicationState(componentID);
            try
            {
                switch (componentID)
                {
                    case "":
                        {
                            foreach (String key in this.ra.getAllStateIds())
                            {
                                String state = this.ServiceState.getComponentState(key).Data;
                                this.ra.setState(key, state);
                                log.Debug(String.Format("{0} --> {1}", state, key));    
                            }                            
                            break;
                        }
                    default:
                        {
                            this.ra.setState(componentID, this.getServiceState().getComponentState(componentID).Data);
                            break;
                        }
                }
            }
            catch
            {
                log.Error("Could not restore: " + componentID);
            }
        }

        public override System.Drawing.Image FriendlyImage
        {

            get
            {                
                wait_for_ra();
                int i = 0;
                while (!this.ra.ImageReady && (++i) < 20)
                {
                    Thread.Sleep(100);
                }
                if (this.ra.ImageReady)
                {
                    return Image.FromStream(new System.IO.MemoryStream(FriendlyImageBytes));
                }
                else
                {
                    return base.FriendlyImage;
                }                
            }
        }

        private byte[] FriendlyImageBytes
        {
            get
            {
                return this.ra.FriendlyImageBytes;
            }
        }

        public override String FriendlyApplicationName
        {
            get
            {               
                wait_for_ra();                
                return this.ra.FriendlyApplicationName;
            }
        }
        
    }
}
