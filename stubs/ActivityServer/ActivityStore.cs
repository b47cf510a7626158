// Stand-in for the ABCP activity server: what it holds and how it answers each request that
// ServerProxy and CollaborationController send. Everything lives in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace ActivityServer
{
    /// <summary>
    /// Activities (their AML, services and participants inside it), users with their hosts and
    /// logins, registered hosts, resources, bookmarks and event-receiver locations. Answers with
    /// the data it holds, 404 where it has none, 400 for a request it cannot read; changes to an
    /// activity go to its subscribers as server events.
    /// </summary>
    public class ActivityStore
    {
        private class UserRecord
        {
            public string Id;
            public string Name;
            public string Host;
            public string ActiveActivity;
            public string ActiveTime;
            public string LastActivity;
            public List<XElement> HostItems = new List<XElement>();
        }

        private class Resource
        {
            public string Mime;
            public byte[] Data;
        }

        private class BadRequest : Exception
        {
            public BadRequest(string msg) : base(msg) { }
        }

        private readonly EventSender events;
        private readonly Dictionary<string, XElement> activities = new Dictionary<string, XElement>();
        private readonly Dictionary<string, long> touched = new Dictionary<string, long>();
        private readonly Dictionary<string, UserRecord> users = new Dictionary<string, UserRecord>();
        private readonly Dictionary<string, string> hosts = new Dictionary<string, string>();
        private readonly Dictionary<string, Resource> resources = new Dictionary<string, Resource>();
        private readonly Dictionary<string, string> bookmarks = new Dictionary<string, string>();
        private readonly Dictionary<string, string> receivers = new Dictionary<string, string>();
        private long clock;
        private int nextId = 1;

        public ActivityStore(EventSender events)
        {
            this.events = events;
        }

        public AbcpReply Handle(AbcpRequest r, IPAddress remote)
        {
            lock (this)
            {
                try
                {
                    switch (r.Verb + " " + r.Path)
                    {
                        case "GET /activity": return GetActivity(Need(r, "id"));
                        case "POST /activity": return PostActivity(Need(r, "id"), NeedText(r));
                        case "DELETE /activity": return DeleteActivity(Need(r, "id"));
                        case "CREATE /activity": return CreateActivity(Need(r, "user"));
                        case "RESUME /activity": return Resume(Need(r, "id"), Need(r, "user"), Need(r, "host"), true);
                        case "SUSPEND /activity": return Resume(Need(r, "id"), Need(r, "user"), Need(r, "host"), false);
                        case "PUBLISH /activity":
                        case "NOTIFY /activity": return Publish(Need(r, "id"), Need(r, "arg"));
                        case "GET /proxy_activity": return r.Q("id") != null ? GetProxy(r.Q("id")) : GetProxyList(Need(r, "user"));
                        case "GET /last_activity": return GetLastActivity(Need(r, "user"));
                        case "DELETE /participant": return DeleteParticipant(Need(r, "activity"), Need(r, "id"));
                        case "DELETE /service": return DeleteService(Need(r, "activity"), Need(r, "id"));
                        case "GET /resource": return GetResource(Need(r, "activity"), Need(r, "id"));
                        case "POST /resource": return PostResource(Need(r, "activity"), Need(r, "id"), r);
                        case "DELETE /resource": return DeleteResource(Need(r, "activity"), Need(r, "id"));
                        case "POST /bookmark": return PostBookmark(Need(r, "activity"), Need(r, "service"), Need(r, "id"), NeedText(r));
                        case "GET /objectives": return GetObjectives();
                        case "GET /all_users": return GetAllUsers();
                        case "GET /user": return GetUser(Need(r, "id"));
                        case "LOGIN /user": return Login(Need(r, "id"), Need(r, "host"), r.Q("place"), true);
                        case "LOGOUT /user": return Login(Need(r, "id"), Need(r, "host"), r.Q("place"), false);
                        case "REGISTER /host": return Register(Need(r, "name"), Need(r, "device"));
                        case "UNREGISTER /host": return UnRegister(Need(r, "name"));
                        case "SUBSCRIBE /host": return Subscribe(Need(r, "activity"), Need(r, "name"), Port(Need(r, "port")), remote);
                        case "UNSUBSCRIBE /host": return Unsubscribe(Need(r, "activity"), Need(r, "name"), Port(Need(r, "port")));
                        case "GET /event_receiver": return GetReceiver(Need(r, "activity"), Need(r, "type"));
                        case "POST /event_receiver": return PostReceiver(Need(r, "activity"), Need(r, "type"), NeedText(r));
                        case "DELETE /event_receiver": return DeleteReceiver(Need(r, "activity"), Need(r, "type"));
                    }
                    return AbcpReply.Error(400, "Unknown request " + r.Verb + " " + r.Path);
                }
                catch (BadRequest e)
                {
                    return AbcpReply.Error(400, e.Message);
                }
                catch (System.Xml.XmlException e)
                {
                    return AbcpReply.Error(400, "Body is not AML: " + e.Message);
                }
            }
        }

        #region requests

        private AbcpReply GetActivity(string id)
        {
            XElement a;
            if (!activities.TryGetValue(id, out a))
                return NoActivity(id);
            return AbcpReply.Ok(Aml(a));
        }

        private AbcpReply CreateActivity(string user)
        {
            while (activities.ContainsKey(nextId.ToString()))
                nextId++;
            string id = (nextId++).ToString();
            XElement a = new XElement("activity",
                new XAttribute("id", id), new XAttribute("name", ""), new XAttribute("status", "0"),
                new XAttribute("type", "0"), new XAttribute("creator", user),
                new XElement("meta",
                    new XElement("description"),
                    new XElement("participants", Person(user)),
                    new XElement("resources")),
                new XElement("state", new XAttribute("activity", id)));
            Store(id, a);
            events.Send(id, "activity_created", Aml(a));
            return AbcpReply.Ok(Aml(a));
        }

        /// <summary>
        /// A whole activity (an activity element with an id and meta, as ActivityState.XML) creates or
        /// replaces the activity. Anything else is a part of it (ActivityState.wrapInXML, the invite
        /// AML of Participant): its service elements are added or replace the service with their id,
        /// its person elements join the participants.
        /// </summary>
        private AbcpReply PostActivity(string id, string aml)
        {
            XElement body = XElement.Parse(aml, LoadOptions.PreserveWhitespace);
            XElement a;
            bool known = activities.TryGetValue(id, out a);
            if (body.Name.LocalName == "activity" && body.Attribute("id") != null && body.Element("meta") != null)
            {
                body.SetAttributeValue("id", id);
                Store(id, body);
                events.Send(id, known ? "activity_changed" : "activity_created", Aml(body));
                return AbcpReply.Ok("");
            }
            if (!known)
                return NoActivity(id);

            List<XElement> services = body.DescendantsAndSelf("service").ToList();
            List<XElement> persons = body.DescendantsAndSelf("person").ToList();
            if (services.Count == 0 && persons.Count == 0)
                return AbcpReply.Error(400, "Nothing to post in " + body.Name.LocalName);

            foreach (XElement s in services)
            {
                XElement old = Services(a).FirstOrDefault(x => Id(x) == Id(s));
                XElement copy = new XElement(s);
                if (old != null)
                    old.ReplaceWith(copy);
                else
                    State(a).Add(copy);
                touched[id] = ++clock;
                events.Send(id, old != null ? "state_changed" : "service_added", Aml(a), Id(s));
            }
            foreach (XElement p in persons)
            {
                XElement list = Meta(a, "participants");
                XElement old = list.Elements("person").FirstOrDefault(x => Id(x) == Id(p));
                if (old != null)
                    old.ReplaceWith(new XElement(p));
                else
                    list.Add(new XElement(p));
                NoteUser(Id(p), (string)p.Element("name"));
                touched[id] = ++clock;
                events.Send(id, old != null ? "participant_changed" : "participant_added", Aml(a));
            }
            return AbcpReply.Ok("");
        }

        private AbcpReply DeleteActivity(string id)
        {
            XElement a;
            if (!activities.TryGetValue(id, out a))
                return NoActivity(id);
            activities.Remove(id);
            touched.Remove(id);
            RemoveKeys(resources, id);
            RemoveKeys(bookmarks, id);
            RemoveKeys(receivers, id);
            events.Send(id, "activity_deleted", Aml(a));
            return AbcpReply.Ok("");
        }

        private AbcpReply Resume(string id, string user, string host, bool resume)
        {
            XElement a;
            if (!activities.TryGetValue(id, out a))
                return NoActivity(id);
            UserRecord u = NoteUser(user, null);
            u.LastActivity = id;
            if (resume)
            {
                u.ActiveActivity = id;
                u.ActiveTime = Now();
                u.Host = host;
            }
            else if (u.ActiveActivity == id)
            {
                u.ActiveActivity = null;
            }
            touched[id] = ++clock;
            events.Send(id, resume ? "activity_resumed" : "activity_suspended", Aml(a));
            return AbcpReply.Ok(Aml(a));
        }

        private AbcpReply Publish(string id, string action)
        {
            XElement a;
            if (!activities.TryGetValue(id, out a))
                return NoActivity(id);
            events.Send(id, action, Aml(a));
            return AbcpReply.Ok("");
        }

        private AbcpReply GetProxy(string id)
        {
            XElement a;
            if (!activities.TryGetValue(id, out a))
                return NoActivity(id);
            return AbcpReply.Ok(Proxy(a).ToString(SaveOptions.DisableFormatting));
        }

        private AbcpReply GetProxyList(string user)
        {
            XElement list = new XElement("activity_proxies",
                OfUser(user).Select(Proxy));
            return AbcpReply.Ok(list.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>The activity the user last resumed or suspended, else the last one changed that the user is in.</summary>
        private AbcpReply GetLastActivity(string user)
        {
            UserRecord u;
            if (users.TryGetValue(user, out u) && u.LastActivity != null && activities.ContainsKey(u.LastActivity))
                return AbcpReply.Ok(Aml(activities[u.LastActivity]));
            XElement last = OfUser(user).OrderByDescending(x => touched[Id(x)]).FirstOrDefault();
            if (last == null)
                return AbcpReply.Error(404, "No activity of user " + user);
            return AbcpReply.Ok(Aml(last));
        }

        private AbcpReply DeleteParticipant(string id, string user)
        {
            XElement a;
            if (!activities.TryGetValue(id, out a))
                return NoActivity(id);
            XElement p = Meta(a, "participants").Elements("person").FirstOrDefault(x => Id(x) == user);
            if (p == null)
                return AbcpReply.Error(404, "No participant " + user + " in activity " + id);
            p.Remove();
            touched[id] = ++clock;
            events.Send(id, "participant_removed", Aml(a));
            return AbcpReply.Ok("");
        }

        private AbcpReply DeleteService(string id, string service)
        {
            XElement a;
            if (!activities.TryGetValue(id, out a))
                return NoActivity(id);
            XElement s = Services(a).FirstOrDefault(x => Id(x) == service);
            if (s == null)
                return AbcpReply.Error(404, "No service " + service + " in activity " + id);
            s.Remove();
            touched[id] = ++clock;
            events.Send(id, "service_deleted", Aml(a), service);
            return AbcpReply.Ok("");
        }

        private AbcpReply GetResource(string id, string resource)
        {
            Resource res;
            if (!resources.TryGetValue(Key(id, resource), out res))
                return AbcpReply.Error(404, "No resource " + resource + " in activity " + id);
            return AbcpReply.Ok(res.Data);
        }

        private AbcpReply PostResource(string id, string resource, AbcpRequest r)
        {
            if (!activities.ContainsKey(id))
                return NoActivity(id);
            Resource res = new Resource();
            res.Mime = r.ContentType ?? "text/plain";
            res.Data = r.Data ?? AbcpReply.Latin1.GetBytes(r.Text ?? "");
            resources[Key(id, resource)] = res;
            return AbcpReply.Ok("");
        }

        private AbcpReply DeleteResource(string id, string resource)
        {
            if (!resources.Remove(Key(id, resource)))
                return AbcpReply.Error(404, "No resource " + resource + " in activity " + id);
            return AbcpReply.Ok("");
        }

        private AbcpReply PostBookmark(string id, string service, string bookmark, string aml)
        {
            if (!activities.ContainsKey(id))
                return NoActivity(id);
            bookmarks[Key(id, service, bookmark)] = aml;
            return AbcpReply.Ok("");
        }

        /// <summary>The objectives on offer: one per activity held, with its name and description.</summary>
        private AbcpReply GetObjectives()
        {
            XElement list = new XElement("objectives",
                activities.Values.Select(a => new XElement("objective",
                    new XAttribute("id", Id(a)),
                    new XAttribute("name", (string)a.Attribute("name") ?? ""),
                    Meta(a, "description").Value)));
            return AbcpReply.Ok(list.ToString(SaveOptions.DisableFormatting));
        }

        private AbcpReply GetAllUsers()
        {
            XElement list = new XElement("users", users.Values.Select(u =>
                new XElement("person", new XAttribute("id", u.Id),
                    new XElement("name", u.Name),
                    new XElement("context",
                        u.Host == null ? null : new XElement("location", u.Host),
                        u.ActiveActivity == null ? null : new XElement("active_activity", new XAttribute("id", u.ActiveActivity))))));
            return AbcpReply.Ok(list.ToString(SaveOptions.DisableFormatting));
        }

        private AbcpReply GetUser(string id)
        {
            UserRecord u;
            if (!users.TryGetValue(id, out u))
                return AbcpReply.Error(404, "No user " + id);
            XElement context = new XElement("context", u.HostItems.Select(x => new XElement(x)));
            if (u.ActiveActivity != null)
                context.Add(new XElement("contextitem", new XAttribute("class", "class solmeren.context.ActiveActivity"),
                    new XElement("relation", new XElement("active",
                        new XAttribute("activity_id", u.ActiveActivity), new XAttribute("time", u.ActiveTime)))));
            XElement person = new XElement("person", new XAttribute("id", u.Id), new XElement("name", u.Name), context);
            return AbcpReply.Ok(person.ToString(SaveOptions.DisableFormatting));
        }

        private AbcpReply Login(string id, string host, string place, bool login)
        {
            UserRecord u;
            if (!login && !users.ContainsKey(id))
                return AbcpReply.Error(404, "No user " + id);
            u = NoteUser(id, null);
            u.Host = login ? host : null;
            string device;
            hosts.TryGetValue(host, out device);
            u.HostItems.Add(new XElement("contextitem", new XAttribute("class", "class solmeren.context.Host"),
                new XElement("relation", new XElement(login ? "login" : "logout",
                    new XAttribute("host", host), new XAttribute("place", place ?? ""), new XAttribute("time", Now()))),
                new XElement("host", new XAttribute("name", host), new XAttribute("device", device ?? ""))));
            return AbcpReply.Ok("");
        }

        private AbcpReply Register(string host, string device)
        {
            hosts[host] = device;
            return AbcpReply.Ok("");
        }

        private AbcpReply UnRegister(string host)
        {
            if (!hosts.Remove(host))
                return AbcpReply.Error(404, "No host " + host);
            return AbcpReply.Ok("");
        }

        private AbcpReply Subscribe(string id, string host, int port, IPAddress remote)
        {
            events.Subscribe(id, host, remote, port);
            return AbcpReply.Ok("");
        }

        private AbcpReply Unsubscribe(string id, string host, int port)
        {
            if (!events.Unsubscribe(id, host, port))
                return AbcpReply.Error(404, "No subscription of " + host + ":" + port + " to activity " + id);
            return AbcpReply.Ok("");
        }

        private AbcpReply GetReceiver(string id, string type)
        {
            string location;
            if (!receivers.TryGetValue(Key(id, type), out location))
                return AbcpReply.Error(404, "No " + type + " receiver in activity " + id);
            return AbcpReply.Ok(location);
        }

        private AbcpReply PostReceiver(string id, string type, string location)
        {
            receivers[Key(id, type)] = location.Trim();
            return AbcpReply.Ok("");
        }

        private AbcpReply DeleteReceiver(string id, string type)
        {
            if (!receivers.Remove(Key(id, type)))
                return AbcpReply.Error(404, "No " + type + " receiver in activity " + id);
            return AbcpReply.Ok("");
        }

        #endregion

        #region helpers

        private void Store(string id, XElement a)
        {
            activities[id] = a;
            touched[id] = ++clock;
            NoteUser((string)a.Attribute("creator"), null);
            foreach (XElement p in Meta(a, "participants").Elements("person"))
                NoteUser(Id(p), (string)p.Element("name"));
        }

        private UserRecord NoteUser(string id, string name)
        {
            if (string.IsNullOrEmpty(id))
                return new UserRecord();
            UserRecord u;
            if (!users.TryGetValue(id, out u))
            {
                u = new UserRecord();
                u.Id = id;
                u.Name = id;
                users[id] = u;
            }
            if (!string.IsNullOrEmpty(name) && name != "null")
                u.Name = name;
            return u;
        }

        private IEnumerable<XElement> OfUser(string user)
        {
            return activities.Values.Where(a => (string)a.Attribute("creator") == user ||
                Meta(a, "participants").Elements("person").Any(p => Id(p) == user));
        }

        private static XElement Proxy(XElement a)
        {
            XElement meta = a.Element("meta") ?? new XElement("meta");
            return new XElement("activity_proxy",
                new XAttribute("id", Id(a)),
                new XAttribute("name", (string)a.Attribute("name") ?? ""),
                new XAttribute("status", (string)a.Attribute("status") ?? ""),
                new XAttribute("type", (string)a.Attribute("type") ?? ""),
                new XAttribute("creator", (string)a.Attribute("creator") ?? ""),
                new XElement(meta.Element("description") ?? new XElement("description")),
                meta.Element("long_description") == null ? null : new XElement(meta.Element("long_description")),
                new XElement("participants", Meta(a, "participants").Elements("person")
                    .Select(p => new XElement("person", new XAttribute("id", Id(p))))));
        }

        private static XElement Meta(XElement a, string part)
        {
            XElement meta = a.Element("meta");
            if (meta == null)
                a.AddFirst(meta = new XElement("meta"));
            XElement e = meta.Element(part);
            if (e == null)
                meta.Add(e = new XElement(part));
            return e;
        }

        private static XElement State(XElement a)
        {
            XElement state = a.Element("state");
            if (state == null)
                a.Add(state = new XElement("state", new XAttribute("activity", Id(a))));
            return state;
        }

        private static IEnumerable<XElement> Services(XElement a)
        {
            return State(a).Elements("service");
        }

        private static XElement Person(string user)
        {
            return new XElement("person", new XAttribute("id", user), new XElement("name", user));
        }

        private static string Id(XElement e)
        {
            return (string)e.Attribute("id") ?? "";
        }

        private static string Aml(XElement a)
        {
            return a.ToString(SaveOptions.DisableFormatting);
        }

        private static string Key(params string[] parts)
        {
            return string.Join("|", parts);
        }

        private static void RemoveKeys<T>(Dictionary<string, T> d, string activity)
        {
            foreach (string k in d.Keys.Where(k => k.StartsWith(activity + "|")).ToList())
                d.Remove(k);
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        private static AbcpReply NoActivity(string id)
        {
            return AbcpReply.Error(404, "No activity " + id);
        }

        private static string Need(AbcpRequest r, string name)
        {
            string v = r.Q(name);
            if (string.IsNullOrEmpty(v))
                throw new BadRequest("Missing " + name + " in " + r.Line);
            return v;
        }

        private static string NeedText(AbcpRequest r)
        {
            if (r.Text == null)
                throw new BadRequest("Missing body in " + r.Line);
            return r.Text;
        }

        private static int Port(string port)
        {
            int p;
            if (!int.TryParse(port, out p) || p <= 0 || p > 65535)
                throw new BadRequest("Bad port " + port);
            return p;
        }

        #endregion
    }
}
