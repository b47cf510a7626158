/*
 * Holds one service of an activity: its id, its type, an optional category tag, and a set of
 * component states keyed by component id. It can be built from an id and a type, from an ad hoc
 * service state, or by parsing a service XML element, and its XML property writes the same shape
 * back out. Once ad hoc sharing is enabled, the id and type setters pass each new value on to the
 * linked ad hoc state. Looking up the "command" component may replace its data with an application
 * command taken from the application settings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Collections;
using Core.solmeren.communication;
using Core.Properties;
using Core.solmeren.activity.collaboration.adhoc;


namespace Core.solmeren.state {
    public class ServiceState : IXMLObject {

        /// <summary>
        /// Null until enableAdHoc or the ad hoc constructor links one. While it is null, id and
        /// type changes stay local.
        /// </summary>
        internal AdHocServiceState adHocServiceState = null;

        private Dictionary<String, ComponentState> componentstates;
        private XmlDocument service;
        private String category;

        public String Category {
            get { return category; }
            set { this.category = value; }
        }

        private string _id;
        public string id {
            get { return this._id; }
            set {
                this._id = value;
                if (adHocServiceState != null)
                    adHocServiceState.id = value;
            }
        }
        private string _type;
        public string type {
            get { return this._type; }
            set {
                this._type = value;
                if (adHocServiceState != null)
                    adHocServiceState.type = value;
            }
        }

        private bool _isProxy;
        public bool IsProxy {
            get { return _isProxy; }
            set { _isProxy = value; }
        }

        private string _proxyCommand;
        public string ProxyCommand {
            get { return _proxyCommand; }
            set { _proxyCommand = value; }
        }

        public ServiceState(String id, String type) {
            componentstates = new Dictionary<String, ComponentState>();
            this.id = id;
            this.type = type;
        }

        /// <summary>
        /// The link is set before id and type are assigned, so those assignments also write back
        /// into the same ad hoc state.
        /// </summary>
        public ServiceState(AdHocServiceState adHoc) {
            this.adHocServiceState = adHoc;
            componentstates = new Dictionary<String, ComponentState>();
            this.id = adHoc.id;
            this.type = adHoc.type;
        }

        public ServiceState(String xml) {
            TextReader stringreader = new StringReader(xml);
            service = new XmlDocument();
            service.Load(stringreader);
            componentstates = new Dictionary<String, ComponentState>();
            // Searches every descendant, so a component anywhere in the document counts. A
            // repeated component id makes the dictionary Add throw.
            XmlNodeList l = service.GetElementsByTagName("component");
            if (l.Count == 0) {
                throw new AMLException("The service has no components.");
            }
            for (int i = 0; i < l.Count; i++) {
                ComponentState c = new ComponentState(l.Item(i).OuterXml);
                componentstates.Add(c.Id, c);
            }
            try {
                // A missing id attribute gives a null attribute, and the exception that follows is
                // rethrown as an AMLException.
                id = service.DocumentElement.Attributes["id"].Value;
            } catch (Exception) {
                throw new AMLException("The Service has no Id.");
            }

            try {
                // The tag is optional. Without it Category stays null, and the XML output leaves
                // out the tag attribute.
                Category = service.DocumentElement.Attributes["tag"].Value;
            } catch (Exception) { }

            try {
                type = service.DocumentElement.Attributes["type"].Value;
            } catch (Exception) {
                // A missing type becomes an empty string.
                type = "";
            }
        }

        /// <summary>
        /// Returns a new array of the components in dictionary enumeration order.
        /// </summary>
        public ComponentState[] getComponentStates() {
            ComponentState[] l = new ComponentState[componentstates.Count];
            IEnumerator i = componentstates.Values.GetEnumerator();
            int count = 0;
            while (i.MoveNext()) {
                l[count++] = (ComponentState)i.Current;
            }
            return l;
        }
        /// <summary>
        /// Compares types with ordinary string equality. When nothing matches it returns an empty
        /// array, not null.
        /// </summary>
        public ComponentState[] getComponentStatesByType(string type) {
            ArrayList a = new ArrayList();
            foreach (ComponentState c in componentstates.Values) {
                if (c.Type == type)
                    a.Add(c);
            }
            ComponentState[] states = new ComponentState[a.Count];
            a.CopyTo(states);
            return states;
        }
        /// <summary>
        /// Never returns null: an unknown id is first added as a new component with empty data, so
        /// a lookup can also grow the set.
        /// </summary>
        public ComponentState getComponentState(String component_id) {
            ComponentState state = null;
            if (!componentstates.ContainsKey(component_id)) {
                addComponentState(new ComponentState(component_id, ""));
            }
            state = (ComponentState)componentstates[component_id];


            // For data such as C:\Tools\editor.exe, the last path part is editor.exe and the text
            // before its first dot is editor, so the setting Application_abcwrapper_editor is
            // read. A value that is not empty and not "default" replaces the stored data
            // permanently. The catch ignores a missing setting.
            if (component_id == "command") {
                string[] path = state.Data.Split('\\');
                string application = path[path.Length - 1].Split('.')[0];
                try {
                    String option = (String)Settings.Default["Application_abcwrapper_" + application];
                    if (option != null && option != "" && option != "default") {
                        state.Data = option;
                    }
                } catch {
                }
            }
            return state;
        }

        /// <summary>
        /// Goes through getComponentState, so a missing component is created first. Only the data
        /// is copied, not the component object.
        /// </summary>
        public void setComponentState(String component_id, ComponentState cstate) {
            getComponentState(component_id).Data = cstate.Data;
        }

        /// <summary>
        /// Throws if a component with the same id is already present.
        /// </summary>
        public void addComponentState(ComponentState cstate) {
            componentstates.Add(cstate.Id, cstate);
        }

        /// <summary>
        /// Removing an unknown id does nothing.
        /// </summary>
        public void removeComponentState(String component_id) {
            componentstates.Remove(component_id);
        }

        public String getServiceType() {
            return ABCPConnection.decode(type);
        }

        public String getId() {
            return ABCPConnection.decode(id);
        }

        /// <summary>
        /// Switches each component to ad hoc mode with the activity id and this service's id, then
        /// creates and links the ad hoc service state.
        /// </summary>
        public void enableAdHoc(String activity_id) {
            foreach (ComponentState cs in componentstates.Values) {
                cs.enableAdHoc(activity_id, this.id);
            }
            adHocServiceState = new AdHocServiceState(this, activity_id);
        }

        /// <summary>
        /// Writes the decoded id and the re-encoded type as attributes, followed by each
        /// component's own XML in dictionary order.
        /// </summary>
        public string XML {
            get {
                StringWriter s = new StringWriter();
                if (Category == null) {
                    s.Write("<service id=\"" + getId() + "\" type=\"" + ABCPConnection.encode(getServiceType()) + "\">");
                } else {
                    s.Write("<service id=\"" + getId() + "\" type=\"" + ABCPConnection.encode(getServiceType()) + "\" tag=\"" + Category + "\">");
                }
                IEnumerator i = componentstates.Values.GetEnumerator();
                while (i.MoveNext()) {
                    s.Write(((ComponentState)i.Current).XML);
                }
                s.Write("</service>");
                return s.ToString();
            }
        }
    }
}
