namespace Core.solmeren.state
{
	using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Core.solmeren.utilities;
    using Core.solmeren.state.application;
    using DK.Pervasive.SOLMEREN.Common;
    using DK.Pervasive.SOLMEREN.Common.Applications;
    using System.Security.Principal;
    using System.Xml;
    using System.IO;
    using log4net;

	public class User : IUser, IXMLObject
	{
		private WindowsIdentity wid = null;
		
		private string id = null;
		private String full_id = null; // Includes <domain>/<user_id>.
		private string name = null;
        private string location = null;
        private String current_activity = null;
        private Image image = null;
        private readonly static ILog log = LogManager.GetLogger(typeof(User));

        private bool isAdHoc = false;
        private IContext _context;

        public IContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public bool IsAdHoc {
            get { return this.isAdHoc; }
        }

		public string Id
		{
			get { return id; }
		}

		public string Name
		{
			get
			{
				if (name != null)
					return name;
				return "Anonymous";
			}
		}

        public string Location
        {
            get
            {
                if (location != null)
                    return location;
                return "N/A";
            }
            set
            {
                this.location = value;
            }
        }

        public Image Image {
            get { return this.image; }
            set { this.image = value; }
        }

        public String CurrentActivity
        {
            get
            {
                if (current_activity != null)
                    return current_activity;
                return "N/A";
            }
            set
            {
                this.current_activity = value;
            }
        }

        // For Ad-Hoc users.
        public User(string id, string name,string location, bool isAdHoc, Image image) {
          this.id = id;
          this.name = name;
          this.location = location;
          this.isAdHoc = isAdHoc;
          this.image = image;
        }

        public User(string id, string name, string location,bool isAdHoc) {
          this.id = id;
          this.name = name;
          this.location = location;
          this.isAdHoc = isAdHoc;
        }

        public User(string id, string name, string location, Image image) {
          this.id = id;
          this.name = name;
          this.location = location;
          this.image = image;
        }

		public User(string id, string name, string location)
		{
			this.id = id;
			this.name = name;
            this.location = location;
        }

		public User(string id, string name)
		{
			this.id = id;
			this.name = name;
            this.location = System.Environment.MachineName;
        }

		public User( WindowsIdentity identity, string real_name )
		{
			this.wid = identity;
			this.full_id = this.wid.Name;
			this.id = full_id.Substring(full_id.IndexOf("\\") + 1);
			this.name = real_name == null ? full_id : real_name;
			this.location = System.Environment.MachineName;
            this._context = new DK.Pervasive.SOLMEREN.Common.DefaultContext();
		}

        public User( WindowsIdentity identity, string real_name, Image image)
		{
			this.wid = identity;
			this.full_id = this.wid.Name;
			this.id = full_id.Substring(full_id.IndexOf("\\") + 1);
			this.name = real_name == null ? full_id : real_name;
			this.location = System.Environment.MachineName;
            this._context = new DK.Pervasive.SOLMEREN.Common.DefaultContext();
            this.image = image;
		}

        public User(String xml)
            : this(String.Empty, String.Empty, String.Empty)
        {
            this._context = new DK.Pervasive.SOLMEREN.Common.DefaultContext();
            this.AttachUserInfo(xml);
        }

        public string getFullLogin() {
          return this.full_id;
        }

        public string getNetworkDirectory() {
          return "";
        }

    public void AttachUserInfo(String xml) {
      if (xml == null)
        return;

      System.IO.TextReader textReader = new System.IO.StringReader(xml);
      XmlDocument document = new XmlDocument();
      document.XmlResolver = null;
      
      try {
				document.Load(textReader);
			} catch (Exception e) {
				log.Error( e.Message );
				return;
			} finally {
				textReader.Close();
			}

			try {
				if (this.id == null || this.id == String.Empty)
					id = document.SelectSingleNode("/person/@id").Value;

				if (this.name == null || this.name == String.Empty)
					name = document.SelectSingleNode("/person/name").InnerText;
                
        DefaultContext ctx = (DefaultContext)this.Context;
        ctx.SetList("logins",new List<ContextItem<String>>());
        ctx.SetList("logouts", new List<ContextItem<String>>());
                
        int logins_count = 0;
        int logouts_count = 0;

        foreach(XmlNode node in document.SelectNodes("/person/context/contextitem[@class='class solmeren.context.Host']")) {
          if(node.SelectNodes("relation/login").Count > 0) {
            ContextItem<String> login = new ContextItem<string>();
            login.Set("host",node.SelectNodes("relation/login/@host")[0].Value);
            login.Set("time",node.SelectNodes("relation/login/@time")[0].Value);
            login.Set("host_info",node.SelectNodes("host")[0].OuterXml);
            ctx.GetList("logins").Add(login);
            logins_count++;
          }

          if(node.SelectNodes("relation/logout").Count > 0) {
            ContextItem<String> logout = new ContextItem<string>();
            logout.Set("host",node.SelectNodes("relation/logout/@host")[0].Value);
            logout.Set("time",node.SelectNodes("relation/logout/@time")[0].Value);
            logout.Set("host_info",node.SelectNodes("host")[0].OuterXml);
            ctx.GetList("logouts").Add(logout);
            logouts_count++;
          }
        }

        XmlNodeList nodes = document.SelectNodes("/person/context/contextitem[@class='class solmeren.context.ActiveActivity']/relation/active");
        if(nodes.Count > 0) {
          ctx.SetProperty("active_activity_id",nodes[0].Attributes["activity_id"].Value);
          ctx.SetProperty("active_activity_time",nodes[0].Attributes["time"].Value);
        }
			} catch (Exception e) {
			    log.Error(String.Format("Error parsing context info: {0}",e));
			}
		}

		// Parses the XML returned by the GetUsers query to the SOLMEREN.
		public static User[] parseAllUsers(String xml)
		{
			XmlDocument user_doc = new XmlDocument();
			user_doc.XmlResolver = null;
			System.IO.TextReader reader = new System.IO.StringReader(xml);
			try
			{
				user_doc.Load(reader);
			} catch (Exception e)
			{
				log.Error( e.Message );
			} finally
			{
				reader.Close();
			}

			XmlNodeList users = user_doc.GetElementsByTagName("person");
			User[] persons = new User[users.Count];

			int i=0;
			foreach(XmlNode user in users)
			{
				String id = user.Attributes["id"].Value;
				String name = user.SelectSingleNode("name").InnerXml;
				String loc=null;
				try {
					loc = user.SelectSingleNode("context/location").InnerXml;
				} catch (Exception) {}

                XmlNode active_activity_node = null;
                String activity_id = null;
                try
                {
                    active_activity_node = user.SelectSingleNode("context/active_activity");
                    activity_id = active_activity_node.Attributes["id"].Value;
                }
                catch (Exception) { }


				User u = new User(id, name);
                u.Location = loc;
                u.CurrentActivity = activity_id;
				lock(persons.SyncRoot)
				{
					persons[i++] = u;
				}
			}

			return persons;
		}

		public override string ToString()
		{
			return String.Format("{0}({1})@{2}", this.name, this.id, this.location);
		}

		public override bool Equals(object obj)
		{
			if (obj is User)
			{
				if (((User)obj).Id == this.Id)
					return true;

				return false;
			}
				
			return false;
		}

        public string XML
        {
            get
            {
                String result = string.Format("<person id=\"{0}\"><name>{1}</name>"+
                  "<context></context></person>", System.Security.SecurityElement.Escape(Id), System.Security.SecurityElement.Escape(Name));
              return result;
            }
        }
	}
}
