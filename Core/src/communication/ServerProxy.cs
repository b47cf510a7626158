using System;
using System.Collections.Generic;
using Core.solmeren.basics;
using Core.solmeren.state;
using Core.solmeren.activity.collaboration.adhoc;
using Core.solmeren.activity.controller;

namespace Core.solmeren.communication
{
    /// <summary>
    /// Summary description for Server.
    /// </summary>
    public class ServerProxy : ISynchronizable<ActivityState>, IStorage, IManager, IServiceOperations
    {
        #region Singleton
        /*Singleton*/
        private static ServerProxy _default;
        #endregion
        #region enum

        public enum ACTION 
        {
            activity_changed,
            activity_created,
            activity_resumed,
            activity_suspended,
            activity_deleted,
            participant_added,
            participant_changed,
            participant_removed,
            state_changed,
            generic_event,
            service_deleted,
            service_added
        };
        public enum PLATFORM
        {
            node, //actuator, sensor or sensor/actuator
            phone, //&PDA, but difference to pda?
            wearable, //glasses or wristband probably
			pda, //add TabletPC
			tablet, //touch screen enabled version without keyboard - reflects percieved difference between PDA and TabletPC
            laptop,
            desktop,
            wall
        }
        public enum OS
        {
            MAC,
            WIN,
            LINUX
        }
        public enum NET
        {
            wired,
            wireless
        }
        public enum SCOPE { activity, meta, state}; 
        public enum STATE { available, leased, busy, distracted, lost }; //leased should be disabled - who cares?
        #endregion
        public static ACTION fromString(string s)
        {
            switch (s)
            {
                case "activity_changed": return ACTION.activity_changed;
                case "activity_created": return ACTION.activity_created;
                case "activity_resumed": return ACTION.activity_resumed;
                case "activity_suspended": return ACTION.activity_suspended;
                case "activity_deleted": return ACTION.activity_deleted;
                case "participant_added": return ACTION.participant_added;
                case "participant_changed": return ACTION.participant_changed;
                case "participant_removed": return ACTION.participant_removed;
                case "state_changed": return ACTION.state_changed;
                case "generic_event": return ACTION.generic_event;
                case "service_deleted": return ACTION.service_deleted;
                case "service_added": return ACTION.service_added;
            }
            throw new ArgumentException(String.Format("Could not recognize {0}.", s));
        }
        #region Singleton
        public static ServerProxy DefaultServer
        {
            get {
                if (_default == null) _default = new ServerProxy();
                return _default;
            }
        }
        #endregion
        private ABCPConnection _connection;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ServerProxy)); 
        #region IStorage Members

        public void Initialize(ABCPConnection connection)
        {
            _connection  = connection;
        }

        public ActivityState[] GetAllActivities(User user)
        {
            List<ActivityState> acts = new List<ActivityState>();

            foreach (ActivityProxy aproxy in GetAllActivityProxies(user, Host.Local))
            {
                acts.Add(GetActivity(aproxy.getActivityId()));
            }

            return acts.ToArray();
        }

        public ActivityState GetActivity(string activity_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_ACTIVITY,
                String.Empty,
                new string[] { activity_id });

            ABCPReply reply = _connection.sendRequest(req);
           
            ActivityState aml = new ActivityState(reply.getResponseMessage());
            aml.Storage = this;	//has to support all those interfaces, because the sytem can't cast all dependencies in if they aren't here.
            aml.Manager = this;
            aml.ServiceOperations = this;
            
            return aml;
        }

        public ActivityProxy GetActivityProxy(string activity_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_PROXY_ACTIVITY,
                String.Empty,
                new string[] { activity_id });
            
            ABCPReply reply = _connection.sendRequest(req);
           
            return new ActivityProxy(reply.response_msg);
        }


        public ActivityProxy[] GetAllActivityProxies(User user, ILocation location)
        {
            List<ActivityState> acts = new List<ActivityState>();
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_PROXY_LIST,
                String.Empty,
                new string[] { user.Id, location.Id });
            
            ABCPReply reply = _connection.sendRequest(req);
            
            return ActivityProxy.parseProxyList(reply.response_msg);
        }

        public User[] GetAllUsers()
        {
            ABCPRequest req = new ABCPRequest( ABCPRequest.REQUEST_TYPE.GET_ALL_USERS, 
                                               String.Empty, 
                                               new string[] {} );
            ABCPReply reply = _connection.sendRequest( req );
            return User.parseAllUsers( reply.response_msg );
        }



        public User GetUser( string user_id ) {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_USER,
                String.Empty,
                new string[] { user_id } );

            ABCPReply reply = _connection.sendRequest( req );

            if( reply != null ) {
                return new User( reply.response_msg );
            }
            return null;
        }
        
        public List< User > GetUsers( string activity_id ) {
            ActivityState act = this.GetActivity( activity_id );
            string[] participants = act.getParticipants();

            List< User > users = new List< User >();
            foreach( string s in participants ) {
                User u = this.GetUser( s );
                if( u != null ) {
                    users.Add( u );
                }
            }
            return users;
        }
        public void UpdateUser(User user)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_USER,
                String.Empty,
                new string[] { user.Id });

            ABCPReply reply = _connection.sendRequest(req);

            if (reply != null && reply.response_msg != null)
            {
                user.AttachUserInfo(reply.response_msg);
            }            
        }

        public ActivityState GetLastActivity(User user)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_LAST_ACTIVITY, 
                String.Empty,
                new string[]{user.Id});
            
            ABCPReply reply = _connection.sendRequest(req);
            
            ActivityState aml = new ActivityState(reply.response_msg);
            
            aml.Storage = this;
            aml.Manager = this;
            aml.ServiceOperations = this;
            return aml;
        }

        public byte[] GetResource(string activity_id, string resource_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_RESOURCE,
                String.Empty,
                new string[] { activity_id, resource_id });
            
            ABCPReply reply = _connection.sendRequest(req);

            return reply.getData();
        }

        public void PostActivity(ActivityState state)
        {
            log.Debug(String.Format("POSTING: {0}", state.XML));
            _connection.sendRequest(
                new ABCPRequest(ABCPRequest.REQUEST_TYPE.POST_ACTIVITY,
                                String.Empty,
                                new String[] { state.getActivityId() }),
                                state.XML);
        }

        public void PostResource(string activity_id, string resource_id, string mime_type, byte[] resource_data)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.POST_RESOURCE,
                String.Empty,
                new string[] { activity_id, resource_id });

            _connection.sendRequest(req, mime_type, resource_data);
        }

        public void PostBookmark(ActivityState state, string service_id, string bookmark_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.POST_BOOKMARK,
                String.Empty,
                new string[] { state.getActivityId(), service_id,  bookmark_id});

            _connection.sendRequest(req, state.XML);
        }

        public void DeleteActivity(string activity_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.DEL_ACTIVITY,
                String.Empty,
                new string[] { activity_id });

            _connection.sendRequest(req);
        }

        public void DeleteParticipant(string activity_id, string user_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.DEL_PARTICIPANT,
                String.Empty,
                new string[] { activity_id, user_id });

            _connection.sendRequest(req);
        }

        public void DeleteService(string activity_id, string service_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.DEL_SERVICE,
                String.Empty,
                new string[] { activity_id, service_id });

            _connection.sendRequest(req);
        }

        public void DeleteResource(string activity_id, string resource_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.DEL_RESOURCE,
                String.Empty,
                new string[] { activity_id, resource_id });

            _connection.sendRequest(req);
        }
        #endregion

        public ActivityState CreateActivity( User user ) {
            ABCPRequest req = new ABCPRequest( 
                ABCPRequest.REQUEST_TYPE.CREATE_ACTIVITY, 
                String.Empty, 
                new string[] { user.Id } );

            ABCPReply reply = _connection.sendRequest( req );
 
            ActivityState state = new ActivityState(reply.response_msg);
            state.Storage = this;
            state.Manager = this;
            state.ServiceOperations = this;
            return state;
        }



        #region IManager Members

        public void Register( string host_name, 
                              PLATFORM platform,
                              OS os,
                              NET net,
                              System.Drawing.Size display) {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.REGISTER,
                String.Empty,
                new string[] { host_name, Enum.GetName(typeof(PLATFORM), platform) + "." +
                                          Enum.GetName(typeof(OS), os) + "." +
                                          Enum.GetName(typeof(NET), net) + "." +
                                          display.Width + "*" + display.Height});

            _connection.sendRequest(req);
        }

        public void UnRegister(string host_name)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.UNREGISTER,
                String.Empty,
                new string[] { host_name });

            _connection.sendRequest(req);
        }

        public ABCPReply Resume(string activity_id, string user_id, string host_name)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.RESUME,
                String.Empty,
                new string[] { activity_id, user_id, host_name });

            ABCPReply reply = _connection.sendRequest(req);

            return reply;
        }

        public ABCPReply Suspend(string activity_id, string user_id, string host_name)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.SUSPEND,
                String.Empty,
                new string[] { activity_id, user_id, host_name });

            ABCPReply reply = _connection.sendRequest(req);

            return reply;
        }

        public void Login(string user_id, string host_name, string place)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.LOGIN,
                String.Empty,
                new string[] { user_id, host_name, place });

            _connection.sendRequest(req);
        }

        public void Logout(string user_id, string host_name, string place)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.LOGOUT,
                String.Empty,
                new string[] { user_id, host_name, place });

            _connection.sendRequest(req);
        }

        public Intention[] GetObjectives()
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.GET_OBJECTIVES,
                String.Empty,
                new string[] {});

            ABCPReply reply = _connection.sendRequest(req);

            if (reply != null && reply.response_msg != null)
            {
                List<Intention> intensions = Intention.FromXml(reply.response_msg);

                if (intensions != null) return intensions.ToArray();
            }
            return new Intention[0];
        }

        public void InviteParticipant(string activity_id, Participant p)
        {
            _connection.sendRequest(
                new ABCPRequest(ABCPRequest.REQUEST_TYPE.POST_ACTIVITY,
                                String.Empty,
                                new String[] { activity_id }),
                                p.toInviteAML());
        }


        #endregion

        #region IHost Members

        public void Subscribe(string host_name, string port, string activity_id, SCOPE scope)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.SUBSCRIBE,
                String.Empty,
                new string[] { host_name, port, activity_id, Enum.GetName(typeof(SCOPE),scope) });

            _connection.sendRequest(req);
        }

        public void UnSubscribe(string host_name, string port, string activity_id)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.UNSUBSCRIBE,
                String.Empty,
                new string[] { host_name, port, activity_id });

            _connection.sendRequest(req);
        }

        public void Publish(string activity_id, ACTION action)
        {
            ABCPRequest req = new ABCPRequest(
                ABCPRequest.REQUEST_TYPE.PUBLISH,
                String.Empty,
                new string[] { activity_id, Enum.GetName(typeof(ACTION),action) });

            _connection.sendRequest(req);
        }
        #endregion

        #region IServiceOperations Members

        public void AddService(string activity_id, ServiceState s)
        {
            _connection.sendRequest(
                new ABCPRequest(
                    ABCPRequest.REQUEST_TYPE.POST_ACTIVITY,
                    String.Empty,
                    new string[] { activity_id }),
                ActivityState.wrapInXML(s.XML, activity_id));
        }

        public void RemoveService(string activity_id, ServiceState s)
        {
            _connection.sendRequest(
                new ABCPRequest(
                    ABCPRequest.REQUEST_TYPE.DEL_SERVICE,
                    String.Empty,
                    new string[] { activity_id , s.getId()}),
                ActivityState.wrapInXML(s.XML, activity_id));
        }
        #endregion



        public string Guid
        {
            get { return typeof(ServerProxy).GUID.ToString(); }
        }

        public ActivityState[] Items
        {
            get { return GetAllActivities(ActivityController.getInstance().ActiveUser); }
        }

        public void Synchronize(ISynchronizable<ActivityState> other_part)
        {
            if(other_part is LocalCache)
                other_part.Synchronize(this);
            else 
                log.Error(String.Format("ServerProxy do not know to synchronize with {0}",other_part.GetType().ToString()));
        }
        /// <summary>
        /// Will create an activity with a force activity id, and a force user_id if the activity was alrady created 
        /// on the server. Very useful to create a fake activity for rendering.
        /// </summary>
        /// <param name="act_state"></param>
        /// <returns></returns>
        internal ActivityState ForcePostActivity(ActivityState act_state)
        {
            try
            {
                GetActivity(act_state.getActivityId());
            }
            catch (Exception)
            {
                ActivityState state = CreateActivity(new User(act_state.getCreator(),act_state.getCreator()));
                act_state.overrideActivityId(state.getActivityId());
            }
            PostActivity(act_state);
            ActivityState toReturn = GetActivity(act_state.getActivityId());
            return toReturn;
        }
    }
}
