using System;
using Core.solmeren.state;
using Core.solmeren.activity.controller;
using Core.solmeren.utilities;
using System.IO;
using log4net;

namespace Core.solmeren.communication
{
	public class LocalCache : ISynchronizable<ActivityState>
	{
		string path;      
        public string UserPath
        {
            get
            {
                string userPath = Path.Combine(path, ActivityController.getInstance().ActiveUser.Id);
                if (!Directory.Exists(userPath))
                    Directory.CreateDirectory(userPath);
                return userPath;
            }
        }

		public LocalCache() {
			path = Path.Combine(ActivityController.BaseDirectory, "Cache");
			if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
		}

        private void Clear()
        {
            Directory.Delete(UserPath, true);
            Directory.CreateDirectory(UserPath);
        }

        private string CacheFile(string fileName)
        {
            string userPath = UserPath;
            string combined = Path.Combine(userPath, fileName);
            string fullBase = Path.GetFullPath(userPath);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullBase += Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(combined).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException(String.Format("Cache file name {0} is outside the user cache folder.", fileName));
            return combined;
        }

        public void store(ABCPRequest request, string AML)
        {
            if (request.request_type != ABCPRequest.REQUEST_TYPE.POST_ACTIVITY)
                return;            
            string repositoryId = solmeren.utilities.Convert.ActivityIDtoRepositoryID(request.activity_id);
            StreamWriter w = new StreamWriter(CacheFile(repositoryId + ".activity.aml"));
            w.Write(AML);
            w.Close();
        }

        public void store(ABCPRequest request, string contentType, Byte[] data)
        {
            if (request.request_type != ABCPRequest.REQUEST_TYPE.POST_RESOURCE)
                return;           
            string activityId = solmeren.utilities.Convert.ActivityIDtoRepositoryID(request.activity_id);
            string resouceId = request.resource_id;
            StreamWriter writer = new StreamWriter(CacheFile(activityId + "." + resouceId + ".resource.bin"));
            Stream s = writer.BaseStream;
            BinaryWriter bw = new BinaryWriter(s);
            bw.Write(data.Length);
            bw.Write(data);
            writer.Close();
        }

        public void store(ABCPRequest request, ABCPReply reply)
        {
            switch(request.request_type)
            {
                case ABCPRequest.REQUEST_TYPE.GET_ACTIVITY:
                case ABCPRequest.REQUEST_TYPE.RESUME:
                    # region Store activity
                    string activityID = solmeren.utilities.Convert.ActivityIDtoRepositoryID(request.activity_id);
                    string AML = reply.response_msg;
                    StreamWriter sw = new StreamWriter(CacheFile(activityID + ".activity.aml"));
                    sw.Write(AML);
                    sw.Close();
                    # endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.GET_PROXY_LIST:
                    #region store proxy list
                    string userID = request.user;
                    AML = reply.response_msg;
                    sw = new StreamWriter(CacheFile(userID + ".proxylist.aml"));
                    sw.Write(AML);
                    sw.Close();
                    #endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.GET_PROXY_ACTIVITY:
                    break;
            }            
        }

		/// <summary>
		/// This method retrieves something from the local cache.
		/// </summary>
		public ABCPReply retrieve(ABCPRequest request)
		{                    
            ABCPReply reply = null;
            string AML;
            StreamReader sr;
			string requestid = solmeren.utilities.Convert.ActivityIDtoRepositoryID(request.activity_id);
            switch (request.request_type)
            {
                case ABCPRequest.REQUEST_TYPE.GET_ACTIVITY:
                    #region HandleGetActivity
                    try
                    {
                        sr = new StreamReader(CacheFile(requestid + ".activity.aml"));
                        AML = sr.ReadToEnd();
                        sr.Close();
                        reply = new ABCPReply();
                        reply.statuscode = 200;
                        reply.response_msg = AML;
                    }
                    catch (Exception)
                    {
                        reply = new ABCPReply();
                        reply.statuscode = 404;
                    }
                    #endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.RESUME:
                    #region resume
                    try
                    {
                        sr = new StreamReader(CacheFile(requestid + ".activity.aml"));
                        AML = sr.ReadToEnd();
                        sr.Close();
                        reply = new ABCPReply();
                        reply.statuscode = 200;
                        reply.response_msg = AML;
                    }
                    catch (Exception)
                    {
                        reply = new ABCPReply();
                        reply.statuscode = 404;
                    }
                    #endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.SUSPEND:
                    #region Suspend
                    reply = new ABCPReply();
                    reply.statuscode = 200;
                    #endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.GET_PROXY_LIST:
                    #region Get proxy list
                    try
                    {
                        DirectoryInfo d = new DirectoryInfo(UserPath);
                        FileInfo[] fis = d.GetFiles();
                        string pl = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?><activity_proxies>";
                        for (int i = 0; i < fis.Length; i++)
                            if (fis[i].FullName.EndsWith("activity.aml"))
                            {
                                try
                                {
                                    sr = new StreamReader(fis[i].FullName);
                                    AML = sr.ReadToEnd();
                                    sr.Close();
                                    ActivityState state = new ActivityState(AML);
                                    if (!state.getActivityId().StartsWith("local"))
                                    {
                                        pl += "<activity_proxy id=\"" + state.getActivityId() + "\" name=\"" + System.Security.SecurityElement.Escape(state.getName()) +
                                            "\" status=\"" + state.getStatus() + "\" type=\"" + state.getActivityType() +
                                            "\" creator=\"" + state.getCreator() + "\">";
                                        pl += "<description>" + state.getDescription() + "</description>";
                                        pl += "</activity_proxy>";
                                    }
                                }
                                catch (Exception)
                                {                                    
                                }
                            }
                        pl += "</activity_proxies>";
                        reply = new ABCPReply();
                        reply.statuscode = 200;
                        reply.response_msg = pl;
                    }
                    catch (Exception) { }
                    #endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.GET_RESOURCE:
                    #region Get Resource
                    try
                    {
                        string resourceid = request.resource_id;
                        Byte[] data;
                        using (sr = new StreamReader(CacheFile(requestid + "." + resourceid + ".resource.bin")))
                        {
                            Stream input = sr.BaseStream;
                            BinaryReader rd = new BinaryReader(input);
                            int length = rd.ReadInt32();
                            data = rd.ReadBytes(length);
                            rd.Close();
                        }
                        reply = new ABCPReply();
                        reply.statuscode = 200;
                        reply.data = data;
                    }
                    catch (Exception)
                    {
                        reply = new ABCPReply();
                        reply.statuscode = 404;                        
                    }
                    #endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.CREATE_ACTIVITY:
                    #region Create Activity
                    long newActivityId = (DateTime.Now.Ticks) % Int32.MaxValue;
					string id = "" + newActivityId;
					string aml = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?><activity id=\"" + id + "\" name=\"\" status=\"0\" type=\"0\" creator=\"" + request.user + "\"><meta><description>null</description>" +
							"<participants><person id=\"" + request.user + "\"><name>null</name>" +
							"<context><active_activity id=\"" + id + "\">sdf</active_activity>" +
							"</context></person></participants>" +
                            "<resources></resources>" +
							"</meta><state activity=\"" + id + "\"></state></activity>";
					reply = new ABCPReply();
					reply.statuscode = 200;
					reply.response_msg = aml;
                    #endregion
                    break;
                case ABCPRequest.REQUEST_TYPE.DEL_ACTIVITY:
                    #region Delete activity
                    try
                    {
                        string activityFile = CacheFile(requestid + ".activity.aml");
                        if (System.IO.File.Exists(activityFile))
                            System.IO.File.Delete(activityFile);
                    }
                    catch (Exception e) {
                        log.Error(e);
                    }
					reply = new ABCPReply();
					reply.statuscode = 200;
                    #endregion
                    break;    
                case ABCPRequest.REQUEST_TYPE.GET_ALL_USERS:
                    #region Get all users
                    reply = new ABCPReply();
					reply.statuscode = 200;
                    reply.response_msg = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?><users><person id=\"" + request.user + "\"><name>null</name></person></users>";
                    #endregion
                    break;
                default:
                    break;
            }
            return reply;
		}

        #region ISynchronizable<ActivityState> Members

        public string Guid
        {
            get { return typeof(Core.solmeren.communication.LocalCache).GUID.ToString(); }
        }
                
        public Core.solmeren.state.ActivityState[] Items
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void Synchronize(ISynchronizable<ActivityState> other_part)
        {
            if (other_part is ServerProxy)
            {                
                ServerProxy server = (ServerProxy)other_part;
                DirectoryInfo d = new DirectoryInfo(UserPath);
                bool allPosted = true;
                foreach (FileInfo fi in d.GetFiles())
                    if (fi.FullName.EndsWith("activity.aml"))
                    {
                        try
                        {
                            StreamReader sr = new StreamReader(fi.FullName);
                            string AML = sr.ReadToEnd();
                            sr.Close();
                            ActivityState state = new ActivityState(AML);
                            server.PostActivity(state);
                        }
                        catch (Exception)
                        {
                            log.Error(String.Format("Cache could not read {0}.", fi.Name));
                            allPosted = false;
                        }
                    }
                if (allPosted)
                    Clear();                
                server.GetAllActivities(ActivityController.getInstance().ActiveUser);
            }
            else
                throw new ArgumentException(String.Format("LocalCache do not know how to synchronize with {0}", other_part.GetType().ToString()));
        }

        #endregion
        private static readonly ILog log = LogManager.GetLogger(typeof(LocalCache));
    }
}
