using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.IO;

using Core.solmeren.com;

namespace Core.solmeren.state
{
    public class ActivityProxy
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ActivityProxy));

        private String id;
        private String type;
        private String name;
        private String status;
        private String creator;
        private String description;
        private String long_description;
        private String[] participants;
        
        private FileInfo fi;

        public FileInfo LocalFile { get { return this.fi; } }
        public bool IsLocal { get { return this.fi != null; } }

        public String[] Participants { get { return this.participants; } }

        /// <summary>
        /// Constructs a new ActivityProxy based on constructor arguments.
        /// It is normally NOT recommended to construct ActivityProxies directly,
        /// as ActivityProxies are sensitive to format changes in the AML and should
        /// not be manipulated indivudually.
        /// </summary>
        public ActivityProxy(String id, String type, String name,
            String status, String creator, String description, String long_description, FileInfo fi)
        {
            this.id = id;
            this.type = type;
            this.name = name;
            this.status = status;
            this.creator = creator;
            this.description = description;
            this.long_description = long_description;

            this.fi = fi;

            this.participants = new String[0];
        }

        /// <summary>
        /// Constructs an ActivityProxy from an existing Activity.
        /// This creates a representation of an ActivityState suitable to broadcast
        /// over the feel server
        /// </summary>
        /// <param name="s">The Activity to construct a proper ActivityProxy from</param>
        public ActivityProxy(ActivityState s)
        {
            this.id = s.getActivityId();
            this.type = s.getActivityType();
            this.name = s.getName();
            this.status = s.getStatus();
            this.creator = s.getCreator();
            this.description = s.getDescription();
            this.long_description = "LONG DESCRIPTION";
            this.participants = s.getParticipants();
            if (s.IsLocal)
            {
                this.fi = s.LocalFile;
            }
        }

        /// <summary>
        /// Constructs a new ActivityProxy from a foreign ActivityProxy AML
        /// </summary>
        /// <param name="xml">Valid ActivityProxy AML</param>
        public ActivityProxy(String xml)
        {
            if (xml == null)
            {
                throw new AMLException("Xml file was NULL");
            }
            TextReader tr = new StringReader(xml);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            try
            {
                doc.Load(tr);
            }
            catch (Exception e)
            {
                log.Error("Parsing failed: " + e);
                throw new AMLException("Parsing failed: " + e.Message);
            }

            try { this.id = doc.DocumentElement.Attributes["id"].Value; }
            catch (Exception) { this.id = ""; }

            try { this.type = doc.DocumentElement.Attributes["type"].Value; }
            catch (Exception) { this.type = ""; }

            try { this.status = doc.DocumentElement.Attributes["status"].Value; }
            catch (Exception) { this.status = ""; }

            try { this.name = doc.DocumentElement.Attributes["name"].Value; }
            catch (Exception) { this.name = ""; }

            try { this.creator = doc.DocumentElement.Attributes["creator"].Value; }
            catch (Exception) { this.creator = ""; }

            // Get the description node
            XmlNode descriptionNode = doc.GetElementsByTagName("description")[0];
            if(descriptionNode == null)
            {
                this.description = "";
            }
            else
            {
                this.description = descriptionNode.InnerXml;
            }          

            // Get the long description node
            descriptionNode =  doc.GetElementsByTagName("long_description")[0];
            if (descriptionNode == null)
            {
                this.long_description = "";
            }
            else
            {
                this.long_description = descriptionNode.InnerXml;
            }

            // Get the participant nodes
            XmlNodeList participantNodeList = doc.GetElementsByTagName("participants");
            XmlNodeList parList = null;
            if (participantNodeList.Count > 0)
            {
                parList = participantNodeList[0].ChildNodes;
                this.participants = new String[parList.Count];                
            }
            else
            {
                this.participants = new String[0];
            }

            // populate the participant array
            for (int j = 0; j < this.participants.Length; j++)
            {
                try
                {
                    this.participants[j] = parList[j].Attributes["id"].Value;
                }
                catch (Exception) { throw new AMLException("There is a user without an \"Id\"-attribute."); }
            }

        }

        public String getActivityId()
        {
            return this.id;
        }

        public void overrideActivityId(String new_id)
        {
            this.id = new_id;
        }
        public String getActivityType()
        {
            return this.type;
        }

        public String getActivityCreator()
        {
            return this.creator;
        }

        public String getActivityName()
        {
            return this.name;
        }

        public String getActivityStatus()
        {
            return this.status;
        }

        public String getActivityDescription(bool long_description)
        {
            if (long_description)
            {
                return this.long_description;
            }
            else
            {
                return this.description;
            }
        }

        public static ActivityProxy[] parseProxyList(String xml)
        {
            if (xml == null)
            {
                throw new AMLException("Xml file was NULL");
            }
            TextReader tr = new StringReader(xml);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            try
            {
                doc.Load(tr);
            }
            catch (Exception e)
            {
                log.Error("Parsing of proxylist failed: " + e);
                throw new AMLException("Parsing of proxylist failed: " + e.Message);
            }

            ArrayList proxy_list = new ArrayList();
            XmlNodeList proxy_nodes = doc.GetElementsByTagName("activity_proxy");
            for (int j = 0; j < proxy_nodes.Count; j++)
            {
                ActivityProxy item = new ActivityProxy(proxy_nodes[j].OuterXml);
                proxy_list.Add(item);
            }
            ActivityProxy[] proxies = new ActivityProxy[proxy_list.Count];
            proxy_list.CopyTo(proxies);

            return proxies;
        }

        public String getSignature()
        {
            return this.name + "(" + this.id + ")";
        }

        public override string ToString()
        {
            return this.name + " (" + this.getActivityId() + ")";
        }
    }
}
