using System;
using Core.solmeren.state.application;
using log4net;

namespace Core.solmeren.state.application.remoting
{
	/// <summary>
	/// Provides communication and remote control of an SOLMERENApplication.
	/// </summary>
	public class RemotingApplication : MarshalByRefObject, IRemoteApplication
	{
		public int LocalWindowHandle { get { return whandle; } }
		public string LocalExecutable { get { return getCommand(); } }
		public System.Collections.Generic.List<string> StateIds { get { return new System.Collections.Generic.List<string>(getAllStateIds()); } }
		public string getUrl() { return System.Runtime.Remoting.RemotingServices.GetObjectUri(this); }

		private SOLMERENApplication abca;
		private Int32 whandle;
		private string serviceID;

		public RemotingApplication(SOLMERENApplication a)
		{
			abca = a;
			whandle = a.GetHandle ().ToInt32();
		}

		public String FriendlyApplicationName
		{
			get {
				return abca.FriendlyApplicationName;
			} 
		}

		public Byte[] FriendlyImageBytes
		{
			get {
				using (System.IO.MemoryStream ms = new System.IO.MemoryStream ())
				using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap (abca.FriendlyImage))
				{
					bmp.Save (ms, System.Drawing.Imaging.ImageFormat.Bmp);
					return ms.ToArray (); 
				}
			} 
		}

		public Boolean ImageReady
		{
			get { return abca.FriendlyImage != null; } 
		}

		public Int32 getWindowHandle()
		{
			return whandle;
		}

		public void setWindowId(Int32 whandle)
		{
			this.whandle = whandle;
		}

        public void endApplication() 
        {
            abca.beforeClose();
            abca.Close();
        }

		public void showApplication()
		{
			abca.Visible = true;
		}

        public void setState(String id, String val)
        {
            try
            {
                abca._setStateComponent(id, val);
            }
            catch(Exception e)
            {
                log.Error(String.Format("Could not set componentstate {0} to {1}", id, val), e);
            }            
        }

        public String[] getAllStateIds()
        {
            try
            {
                return abca.getAllStateIds();
            }
            catch (Exception e)
            {
                log.Error("getAllStateIds failed: " + e.Message);
            }
            return new String[] {};
        }

        public String getState(String id)
        {
            return abca.getStateComponent(id);
        }

        public String getCommand()
        {
            return abca.getCommand();
        }

        public void setServiceID(String id)
        {
            this.serviceID = id;
        }

        public String getServiceID()
        {
            return serviceID;
        }

        public String ping()
        {
            return "pong!";
        }
        private static readonly ILog log = LogManager.GetLogger(typeof(RemotingApplication));
	}
}
