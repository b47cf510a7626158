/*
 * An event that the activity server sends to a subscribed client, as ABCPListener reads it: the
 * command line (for example "ABCP/1.0 NOTIFY /activity?id=42&arg=state_changed&service=s1&
 * component=c1&sender=uid&timestamp=633") and the body. The query's arg names the event type (the
 * ServerProxy.ACTION names; generic_event is EVENT); id (or activity) the activity; service,
 * component and sender the service, component and client that caused it; timestamp orders events
 * of one component. Missing parts stay null, and a missing timestamp is the time of arrival.
 */
using System;
using System.Collections.Generic;

namespace Core.solmeren.state.serverEvents
{
    public class ServerEvent
    {
        public enum ABCP_EVENT_TYPES
        {
            STATE_CHANGED,
            EVENT,
            PARTICIPANT_ADDED,
            PARTICIPANT_REMOVED,
            PARTICIPANT_CHANGED,
            ACTIVITY_RESUMED,
            ACTIVITY_SUSPENDED,
            ACTIVITY_CHANGED,
            ACTIVITY_CREATED,
            ACTIVITY_DELETED,
            SERVICE_ADDED,
            SERVICE_DELETED
        };

        public ABCP_EVENT_TYPES type;
        public string command;
        public string activity_id;
        public string service_id;
        public string component_id;
        public string sender_id;
        public long timestamp;
        public string body;
        public string ReceiverUID;

        public ServerEvent(string commandLine, string body)
        {
            this.body = body;
            string[] parts = commandLine.Trim().Split(' ');
            if (parts.Length < 3 || !parts[0].StartsWith("ABCP/"))
                throw new FormatException("Not an ABCP event: " + commandLine);
            command = parts[1];
            Dictionary<string, string> query = new Dictionary<string, string>();
            int q = parts[2].IndexOf('?');
            if (q >= 0)
            {
                foreach (string pair in parts[2].Substring(q + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                        query[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                }
            }
            string arg;
            if (!query.TryGetValue("arg", out arg))
                throw new FormatException("The event names no type: " + commandLine);
            type = arg == "generic_event" ? ABCP_EVENT_TYPES.EVENT : (ABCP_EVENT_TYPES)Enum.Parse(typeof(ABCP_EVENT_TYPES), arg, true);
            if (!query.TryGetValue("id", out activity_id))
                query.TryGetValue("activity", out activity_id);
            query.TryGetValue("service", out service_id);
            query.TryGetValue("component", out component_id);
            query.TryGetValue("sender", out sender_id);
            string time;
            if (!(query.TryGetValue("timestamp", out time) && long.TryParse(time, out timestamp)))
                timestamp = DateTime.Now.Ticks;
        }

        public override string ToString()
        {
            return type + " " + activity_id + "/" + service_id + "/" + component_id;
        }
    }
}
