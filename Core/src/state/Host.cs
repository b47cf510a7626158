using System;
using System.Collections.Generic;

namespace Core.solmeren.state
{
    public class Host : DefaultLocation
    {
        private String _ipaddress;

        public static Host Local
        {
            get {
                return new Host(String.Empty, String.Empty, String.Empty, String.Empty);
            }
        }

        public String IPAddress
        {
            get { return this._ipaddress; }
        }

        public Host(String id, String name, String friendly_name, String ipaddress)
            : base(id, name, friendly_name)
        {
            this._ipaddress = ipaddress;
        }

        public void AddUser(User u)
        {
            _users.Add(u);
        }

        public void RemoveUser(User u)
        {
            _users.Remove(u);
        }
    }
}
