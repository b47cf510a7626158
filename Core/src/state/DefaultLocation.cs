using System;
using System.Collections.Generic;
using DK.Pervasive.SOLMEREN.Common;

namespace Core.solmeren.state
{
    /// <summary>
    /// Class DefaultLocation.
    /// Class implements the ILocation interface. The class can be associated with an area that consists
    /// of users of the active activity.
    /// </summary>
    public class DefaultLocation : ILocation
    {
        /// <summary>
        /// Name of location.
        /// </summary>
        protected String _name;
        /// <summary>
        /// _friendly_name of location.
        /// </summary>
        protected String _friendly_name;
        /// <summary>
        /// _id of the location.
        /// </summary>
        protected String _id;
        /// <summary>
        /// List of users associated with the location.
        /// </summary>
        protected List<User> _users;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">Id of location.</param>
        /// <param name="name">Name of location.</param>
        /// <param name="friendly_name">FriendlyName of location.</param>
        public DefaultLocation(String id, String name, String friendly_name)
        {
            this._id = id;
            this._name = name;
            this._friendly_name = friendly_name;
            this._users = new List<User>();
        }

        /// <summary>
        /// Id property
        /// </summary>
        public virtual String Id
        {
            get { return this._id; }
        }

        /// <summary>
        /// FriendlyName property
        /// </summary>
        public virtual String FriendlyName
        {
            get { return this._friendly_name; }
        }

        /// <summary>
        /// Name property
        /// </summary>
        public virtual String Name
        {
            get { return this._name; }
        }

        /// <summary>
        /// Users property
        /// </summary>
        public virtual List<User> Users
        {
            get { return this._users; }
        }

        /// <summary>
        /// Overrides Object.Equals method.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return obj is DefaultLocation && ((DefaultLocation)obj).Id.Equals(this.Id);
        }

        public static List<DefaultLocation> GetLocations(DefaultContext context)
        {
            List<DefaultLocation> locations = new List<DefaultLocation>();
            foreach (ContextItem<String> location in context.GetList("logins"))
            {
                String id = location.Get("host");
                String name = location.Get("host");
                String friendly_name = location.Get("host"); // user friendly name
                String ipaddress = location.Get("host");
                Host h = new Host(id, name, friendly_name, ipaddress);
                if (!locations.Contains(h))
                {
                    locations.Add(h);
                }
            }
            return locations;
        }
    }
}
