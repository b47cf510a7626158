/*
 * The state of one activity as AML: its id, name, status, type, creator, description and
 * participants (the meta part), extra meta elements such as bookmarks, and its services with their
 * component states (the state part). It parses the AML that the server and .aml files hold and
 * writes the same shape back through XML. Storage, Manager and ServiceOperations are the server
 * interfaces it came from; LocalFile is the file it was read from, if any.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Core.solmeren.communication;
using Core.solmeren.activity.collaboration.adhoc;

namespace Core.solmeren.state
{
    public class ActivityState : IXMLObject
    {
        public string id;
        public string creator;
        private string name;
        private string status;
        private string type;
        private string description;
        private List<string> participants = new List<string>();
        private List<ServiceState> services = new List<ServiceState>();
        /// <summary>
        /// Extra meta elements, keyed by their id attribute or by element name when they have none;
        /// XML writes them back after resources.
        /// </summary>
        private Dictionary<string, MetaInfo> metaInformation = new Dictionary<string, MetaInfo>();

        public IStorage Storage;
        public IManager Manager;
        public IServiceOperations ServiceOperations;
        public FileInfo LocalFile;

        public bool IsLocal
        {
            get { return LocalFile != null; }
        }

        public Dictionary<string, MetaInfo> MetaInformation
        {
            get { return metaInformation; }
        }

        /// <summary>
        /// A null participants array leaves the list empty.
        /// </summary>
        public ActivityState(string id, string description, string[] participants, string status, string type, string name, string creator)
        {
            this.id = id;
            this.description = description;
            if (participants != null)
                this.participants.AddRange(participants);
            this.status = status;
            this.type = type;
            this.name = name;
            this.creator = creator;
        }

        /// <summary>
        /// An ad-hoc activity brings no participants, so the list starts empty.
        /// </summary>
        public ActivityState(AdHocActivity adhoc)
            : this(adhoc.id, adhoc.description, null, adhoc.status, adhoc.type, adhoc.name, adhoc.creator)
        {
        }

        /// <summary>
        /// Throws AMLException for null, unparsable text or a root other than activity; meta and
        /// state are optional, missing attributes read as empty strings and a missing description
        /// stays null.
        /// </summary>
        public ActivityState(string aml)
        {
            if (aml == null)
                throw new AMLException("Xml file was NULL");
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the AML are not fetched.
            doc.XmlResolver = null;
            try
            {
                // Trimming lets text that starts with whitespace still load, since an XML
                // declaration must come first in the document.
                doc.Load(new StringReader(aml.Trim()));
            }
            catch (Exception e)
            {
                throw new AMLException("The activity is not valid AML: " + e.Message);
            }
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "activity")
                throw new AMLException("The document has no activity element.");
            id = root.GetAttribute("id");
            name = root.GetAttribute("name");
            status = root.GetAttribute("status");
            type = root.GetAttribute("type");
            creator = root.GetAttribute("creator");

            // Only the first meta element is read; comments and text among its children are
            // skipped below.
            XmlNode meta = root.SelectSingleNode("meta");
            if (meta != null)
            {
                foreach (XmlNode node in meta.ChildNodes)
                {
                    if (!(node is XmlElement))
                        continue;
                    switch (node.Name)
                    {
                        case "description":
                            // InnerXml keeps any markup in the description, and XML writes it back
                            // as it is, so it round-trips.
                            description = node.InnerXml;
                            break;
                        case "participants":
                            foreach (XmlNode person in node.SelectNodes("person"))
                                participants.Add(((XmlElement)person).GetAttribute("id"));
                            break;
                        case "resources":
                            // Resources are not kept; XML always writes an empty resources
                            // element.
                            break;
                        default:
                            MetaInfo info = new MetaInfo();
                            info.Name = node.Name;
                            info.Content = node.InnerXml;
                            foreach (XmlAttribute attribute in node.Attributes)
                                info.Attributes[attribute.Name] = attribute.Value;
                            // Bookmarks with id a and b are both kept, while two note elements
                            // without an id leave only the last.
                            string key = info.Attributes.ContainsKey("id") ? info.Attributes["id"] : node.Name;
                            metaInformation[key] = info;
                            break;
                    }
                }
            }
            // Only service elements directly under state are read, each parsed by ServiceState
            // from its own markup.
            foreach (XmlNode service in root.SelectNodes("state/service"))
                services.Add(new ServiceState(service.OuterXml));
        }

        /// <summary>
        /// Wraps service markup as a minimal activity: ("&lt;service/&gt;", "7") gives &lt;activity
        /// id="7"&gt;&lt;state activity="7"&gt;&lt;service/&gt;&lt;/state&gt;&lt;/activity&gt;.
        /// </summary>
        public static string wrapInXML(string xml, string activityId)
        {
            return "<activity id=\"" + activityId + "\"><state activity=\"" + activityId + "\">" + xml + "</state></activity>";
        }

        public string getActivityId() { return id; }
        public string getActivityType() { return type; }
        public string getName() { return name; }
        public string getStatus() { return status; }
        public string getCreator() { return creator; }
        public string getDescription() { return description; }
        /// <summary>
        /// Returns a copy, so changing the array does not change the activity.
        /// </summary>
        public string[] getParticipants() { return participants.ToArray(); }

        public void overrideActivityId(string new_id) { id = new_id; }
        public void setDescription(string description) { this.description = description; }
        public void setStatus(string status) { this.status = status; }
        public void setActivityType(string type) { this.type = type; }
        public void setName(string name) { this.name = name; }

        public ServiceState[] getServiceStates()
        {
            // A new array, but the ServiceState objects in it are the activity's own, so changes
            // to them do reach it.
            return services.ToArray();
        }

        /// <summary>
        /// Returns null when the activity has no service with that id.
        /// </summary>
        public ServiceState getServiceState(string service_id)
        {
            // Linear search; with duplicate ids the first one wins, and setServiceState then
            // replaces only that one.
            foreach (ServiceState s in services)
                if (s.getId() == service_id)
                    return s;
            return null;
        }

        /// <summary>
        /// Replaces a service with the same id, or adds it.
        /// </summary>
        public void setServiceState(ServiceState state)
        {
            ServiceState old = getServiceState(state.getId());
            if (old != null)
                services[services.IndexOf(old)] = state;
            else
                services.Add(state);
        }

        public string XML
        {
            get
            {
                StringBuilder s = new StringBuilder();
                // Name, type and creator are escaped, with null written as empty; the xlink
                // namespace is declared only when there are extra meta elements.
                s.Append("<activity id=\"" + id + "\" name=\"" + Escape(name) + "\" status=\"" + status + "\" type=\"" + Escape(type) + "\" creator=\"" + Escape(creator) + "\"" + (metaInformation.Count > 0 ? " xmlns:xlink=\"http://www.w3.org/1999/xlink\"" : "") + ">");
                s.Append("<meta><description>" + description + "</description><participants>");
                foreach (string p in participants)
                    s.Append("<person id=\"" + Escape(p) + "\"/>");
                s.Append("</participants><resources></resources>");
                foreach (MetaInfo info in metaInformation.Values)
                    s.Append(info.XML);
                // The state element repeats the activity id; parsing reads services from it but
                // not that attribute.
                s.Append("</meta><state activity=\"" + id + "\">");
                foreach (ServiceState service in services)
                    s.Append(service.XML);
                s.Append("</state></activity>");
                return s.ToString();
            }
        }

        private static string Escape(string value)
        {
            // SecurityElement.Escape turns &, <, >, quotes and apostrophes into entities.
            return value == null ? "" : System.Security.SecurityElement.Escape(value);
        }

        public override string ToString()
        {
            // Gives the same AML as XML, so logging or concatenating an ActivityState yields its
            // full markup.
            return XML;
        }
    }
}
