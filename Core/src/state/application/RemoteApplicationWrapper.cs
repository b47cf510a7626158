using System;
using Core.solmeren.state.application.remoting;
using Core.solmeren.state;
using Core.solmeren.state.manager;
using System.Runtime.Remoting.Lifetime;
using System.Net;
using System.Diagnostics;
using System.Threading;

namespace Core.solmeren.state.application
{
    public class RemoteApplicationWrapper :  LocalApplication
    {
        private String command_to_start;
        public delegate void RemoteApplicationEventHandler(IRemoteApplication remote_app);

		private IRemoteApplication _remote_application;
        

        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(RemoteApplicationWrapper));
        private System.Net.WebClient wc;
        private System.Diagnostics.Process p;
        private ServiceState s;
        private String id;

        public String remote_id
        {
            get { return id; }
            set { id = value; }
        }

        public RemoteApplicationWrapper(int hwnd) : 
			base(hwnd)
        {

        }

        public RemoteApplicationWrapper(ServiceState s) : 
            base(s)
        {
            this.ApplicationStarted = false;                
            command_to_start = s.getComponentState("command").Data;
            this.s = s;
            return;
        }
		public RemoteApplicationWrapper(IRemoteApplication remote_application) : base(remote_application.LocalWindowHandle)
        {
			_remote_application = remote_application;            
            
           
            this.initServiceState(this.Id.ToString(), "remoteapplication");

            // set the command of this wrapper to the same as the remote_application service
            this.getServiceState().getComponentState("command").Data = remote_application.LocalExecutable; 
            // now copy the state from the new application to this wrapper
            this.RefreshStateFromApplication();

            ApplicationStarted = true;
            wc = new System.Net.WebClient();
            wc.BaseAddress = remote_application.getUrl();
            
        }

        public override void RefreshStateFromApplication()
        {
            foreach (string componentid in _remote_application.StateIds)
            {
                if(!_ignoredState.Contains(componentid))
                {
                    string val = _remote_application.getState(componentid);
                   
                    this.ServiceState.getComponentState(componentid).Data = val;
                }
            }
        }

        public override void RestoreApplicationState(String componentID)
        {
            if (componentID == "")
            {
                foreach (string id in _remote_application.StateIds)
                {
                    string val = this.ServiceState.getComponentState(id).Data;                   
                    _remote_application.setState(id, val);
                }
            }
            else
            {
                _remote_application.setState(componentID, this.ServiceState.getComponentState(componentID).Data);
            }
        }

        

        public override void eventFromStateManager(ApplicationEvent e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override System.Diagnostics.Process getProcess()
        {
            return this.p;
        }

        public override void end()
        {
            this.wc.UploadString("Command/Suspend", "POST", "");
        }
        

        public override void start()
        {
            this.ApplicationStarted = false;
            Random r = new Random(DateTime.Now.Millisecond);
            this.remote_id = r.Next().ToString();

            String app = command_to_start.Substring(0, command_to_start.IndexOf(".exe") + 4);
            string args = command_to_start.Substring(Math.Min(app.IndexOf(".exe") + 5, command_to_start.Length));
            args += " activityID=" + this.remote_id;


            Process p = new Process();
            log.Debug("Starting application : \n \t" + app + " \n \t " + args);
			p.StartInfo.FileName = app;
			p.StartInfo.Arguments = args;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.ErrorDialog = true;

			p.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(app);
            
			try
			{
				p.Start();
				log.Error("Trying to execute : " + app);
				log.Error("With arguments    : " + args);
			}
			catch (Exception e)
			{
				log.Error(e.Message);
				log.Error("Trying to execute : " + app);
				log.Error("With arguments    : " + args);
			}

            while (p.MainWindowHandle.Equals(IntPtr.Zero) && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                p.Refresh();
            }

            if (p.HasExited)
            {
                log.Debug("Application Exited to fast exit code was :");
                log.Debug(p.ExitCode.ToString());
            }
            this.p = p;
            this.hWnd = (int)p.MainWindowHandle;
          
            
            Thread t = new Thread(new ThreadStart(wait_for_ra));
            t.Start();          

            ApplicationRegistry.Instance.RegisteredRemoteClients.Add(remote_id, this);
        }

        private void wait_for_ra()
        {
            while (_remote_application == null)
            {
                log.Debug("Waiting for remote application to start");
                System.Threading.Thread.Sleep(100);
            }
            log.Debug("Remote application started");
            this.RestoreApplicationState();

            wc = new System.Net.WebClient();
            wc.BaseAddress = _remote_application.getUrl();
            wc.UploadString("Command/Resume", "POST", "");
            ApplicationStarted = true;
        }


        #region IApplicationContext Members

        public override string FriendlyApplicationName
        {
            get { 
				return "remoteapplication";
            }
        }

        #endregion

		internal void setRemotingApplication(RemotingApplication remotingApplication)
		{
			_remote_application = (IRemoteApplication)remotingApplication;
		}

		internal void setRemotingApplication(IRemoteApplication ra)
		{
			_remote_application = ra;
		}

		internal IRemoteApplication getRemotingApplication()
		{
			return _remote_application;
		}

    }


}
