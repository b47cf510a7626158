using System;

namespace Core.solmeren.communication
{
    public class ABCPRequest
    {
        private string command;

        public string user;
        public string activity_id;
        public string resource_id;
        public string service_id;
        public string component_id;
        public REQUEST_TYPE request_type;

        public enum REQUEST_TYPE
        {
            GET_RESOURCE,
            POST_RESOURCE,
            POST_BOOKMARK,
            DEL_RESOURCE,
            GET_ALL_USERS,
            GET_USER,
            GET_ACTIVITY,
            GET_PROXY_ACTIVITY,
            GET_PROXY_LIST,
            GET_LAST_ACTIVITY,
            GET_OBJECTIVES,
            POST_ACTIVITY,
            DEL_ACTIVITY,
            DEL_PARTICIPANT,
            DEL_SERVICE,
	        CREATE_ACTIVITY,
            REGISTER,
            UNREGISTER,
            RESUME,
            SUSPEND,
            LOGIN,
            LOGOUT,
            SUBSCRIBE,
            UNSUBSCRIBE,
            PUBLISH,
            NOTIFY,
            GET_EVENT_RECEIVER,
            POST_EVENT_RECEIVER,
            DELETE_EVENT_RECEIVER
        };

        public ABCPRequest(REQUEST_TYPE type, String payload, params String[] args)
        {
            request_type = type;
            String protocol = "ABCP/";
            String version = "1.0";

            String get = ABCPConnection.ABCP_COMMANDS.GET.ToString("G") + " ";
            String post = ABCPConnection.ABCP_COMMANDS.POST.ToString("G") + " ";
            String delete = ABCPConnection.ABCP_COMMANDS.DELETE.ToString("G") + " ";
            String create = ABCPConnection.ABCP_COMMANDS.CREATE.ToString("G") + " ";
            String register = ABCPConnection.ABCP_COMMANDS.REGISTER.ToString("G") + " ";
            String unregister = ABCPConnection.ABCP_COMMANDS.UNREGISTER.ToString("G") + " ";
            String resume = ABCPConnection.ABCP_COMMANDS.RESUME.ToString("G") + " ";
            String suspend = ABCPConnection.ABCP_COMMANDS.SUSPEND.ToString("G") + " ";
            String login = ABCPConnection.ABCP_COMMANDS.LOGIN.ToString("G") + " ";
            String logout = ABCPConnection.ABCP_COMMANDS.LOGOUT.ToString("G") + " ";
            String subscribe = ABCPConnection.ABCP_COMMANDS.SUBSCRIBE.ToString("G") + " ";
            String unsubscribe = ABCPConnection.ABCP_COMMANDS.UNSUBSCRIBE.ToString("G") + " ";
            String publish = ABCPConnection.ABCP_COMMANDS.PUBLISH.ToString("G") + " ";
            String notify = ABCPConnection.ABCP_COMMANDS.NOTIFY.ToString("G") + " ";

            switch (type)
            {
                case REQUEST_TYPE.GET_RESOURCE:
                    this.command = get + "/resource?activity=" + args[0] + "&id=" + args[1];
                    this.activity_id = args[0];
                    this.resource_id = args[1];
                    break;
                case REQUEST_TYPE.POST_RESOURCE:
                    this.command = post + "/resource?activity=" + args[0] + "&id=" + args[1];
                    this.activity_id = args[0];
                    this.resource_id = args[1];
                    break;
                case REQUEST_TYPE.POST_BOOKMARK:
                    this.command = post + "/bookmark?activity=" + args[0] + "&service=" + args[1] + "&id=" + args[2];
                    this.activity_id = args[0];
                    this.service_id = args[1];
                    break;
                case REQUEST_TYPE.DEL_RESOURCE:
                    this.command = delete + "/resource?activity=" + args[0] + "&id=" + args[1];
                    this.activity_id = args[0];
                    this.resource_id = args[1];
                    break;
                case REQUEST_TYPE.GET_OBJECTIVES:
                    this.command = get + "/objectives";
                    break;
                case REQUEST_TYPE.GET_ALL_USERS:
                    this.command = get + "/all_users";
                    break;
                case REQUEST_TYPE.GET_USER:
                    this.command = get + "/user?id=" + args[0];
                    break;
                case REQUEST_TYPE.GET_ACTIVITY:
                    this.command = get + "/activity?id=" + args[0];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.GET_PROXY_ACTIVITY:
                    this.command = get + "/proxy_activity?id=" + args[0];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.GET_PROXY_LIST:
                    this.command = get + "/proxy_activity?user=" + args[0];
                    this.user = args[0];
                    break;
                case REQUEST_TYPE.GET_LAST_ACTIVITY:
                    this.command = get + "/last_activity?user=" + args[0];
                    break;
                case REQUEST_TYPE.POST_ACTIVITY:
                    this.command = post + "/activity?id=" + args[0];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.DEL_ACTIVITY:
                    this.command = delete + "/activity?id=" + args[0];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.DEL_PARTICIPANT:
                    this.command = delete + "/participant?activity=" + args[0] + "&id=" + args[1];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.DEL_SERVICE:
                    this.command = delete + "/service?activity=" + args[0] + "&id=" + args[1];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.CREATE_ACTIVITY:
                    this.command = create + "/activity?user=" + args[0];
                    this.user = args[0];
                    break;
                case REQUEST_TYPE.REGISTER:
                    this.command = register + "/host?name=" + args[0] + "&device=" + args[1];
                    break;
                case REQUEST_TYPE.UNREGISTER:
                    this.command = unregister + "/host?name=" + args[0];
                    break;
                case REQUEST_TYPE.RESUME:
                    this.command = resume + "/activity?id=" + args[0] + "&user=" + args[1] + "&host=" + args[2];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.SUSPEND:
                    this.command = suspend + "/activity?id=" + args[0] + "&user=" + args[1] + "&host=" + args[2];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.LOGIN:
                    this.command = login + "/user?id=" + args[0] + "&host=" + args[1] + "&place=" + args[2];
                    break;
                case REQUEST_TYPE.LOGOUT:
                    this.command = logout + "/user?id=" + args[0] + "&host=" + args[1] + "&place=" + args[2];
                    break;
                case REQUEST_TYPE.SUBSCRIBE:
                    this.command = subscribe + "/host?name=" + args[0] + "&port=" + args[1] + "&activity=" + args[2];
                    break;
                case REQUEST_TYPE.UNSUBSCRIBE:
                    this.command = unsubscribe + "/host?name=" + args[0] + "&port=" + args[1] + "&activity=" + args[2];
                    break;
                case REQUEST_TYPE.PUBLISH:
                    this.command = publish + "/activity?id=" + args[0] + "&arg=" + args[1];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.NOTIFY:
                    this.command = notify + "/activity?id=" + args[0] + "&arg=" + args[1];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.GET_EVENT_RECEIVER:
                    this.command = get + "/event_receiver?activity=" + args[0] + "&type=" + args[1];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.POST_EVENT_RECEIVER:
                    this.command = post + "/event_receiver?activity=" + args[0] + "&type=" + args[1];
                    this.activity_id = args[0];
                    break;
                case REQUEST_TYPE.DELETE_EVENT_RECEIVER:
                    this.command = delete + "/event_receiver?activity=" + args[0] + "&type=" + args[1];
                    this.activity_id = args[0];
                    break;
            }

            this.command = protocol + version + " " + this.command + payload;
        }

        public String toString()
        {
            return this.command;
        }
    }
}
