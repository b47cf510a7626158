/*
 * Stand-in for the DOLCLAN peer-to-peer library (not on NuGet), written from its callers in Core
 * (activity/collaboration/adhoc). A DistributedObject's subclass stores each shared variable in a
 * public field "_<name>" and reports every change through _distribute_variable. Once
 * _initialize_ditributed_object has run, the object and its variables are announced to the other
 * peers, which build a replica through the subclass's parameterless constructor, copy the values
 * into the "_<name>" fields and raise stateChangeEvent for each; later changes travel the same way,
 * and delete() removes the object everywhere. Peers are the processes (or application domains) that
 * join one UDP multicast group on the loopback interface, so nothing leaves this machine. The group
 * is "address:port" from the environment variable DOLCLAN_GROUP. Every distribution mode (such as
 * "accountable") is handled alike: the last change wins.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using DOLCLAN.Aml.dom;

namespace DOLCLAN
{
    public class DistributedObject
    {
        public delegate void StateChangeEventDelegate(object sender, string variableName);

        /// <summary>Raised after a peer's change has been copied into this object.</summary>
        public event StateChangeEventDelegate stateChangeEvent;

        public delegate void DistributedObjectEventDelegate(DistributedObject obj);

        /// <summary>Raised for each object made here or first heard of from a peer.</summary>
        public static event DistributedObjectEventDelegate objectCreatedEvent;

        /// <summary>Raised for each object deleted here or by a peer.</summary>
        public static event DistributedObjectEventDelegate objectDeletedEvent;

        [ThreadStatic]
        private static string adoptingId;

        internal string objectId;
        internal bool replica;
        internal readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        private bool initialized;

        protected void _distribute_variable(string name, object oldValue, object newValue, string mode)
        {
            lock (variables)
                variables[name] = newValue;
            if (initialized && !Equals(oldValue, newValue))
                Node.Send("set", this, new KeyValuePair<string, object>(name, newValue));
        }

        protected void _initialize_ditributed_object()
        {
            if (initialized)
                return;
            initialized = true;
            if (adoptingId != null)
            {
                objectId = adoptingId;
                replica = true;
                adoptingId = null;
                Node.Register(this);
                return;
            }
            objectId = Guid.NewGuid().ToString();
            Node.Register(this);
            Node.Announce(this);
            RaiseCreated(this);
        }

        public void delete()
        {
            if (Node.Unregister(objectId))
            {
                Node.Send("del", this);
                RaiseDeleted(this);
            }
        }

        internal static DistributedObject CreateReplica(Type type, string id, List<KeyValuePair<string, object>> values)
        {
            adoptingId = id;
            DistributedObject obj;
            try
            {
                obj = (DistributedObject)Activator.CreateInstance(type, true);
            }
            finally
            {
                adoptingId = null;
            }
            foreach (KeyValuePair<string, object> v in values)
                obj.Apply(v.Key, v.Value);
            RaiseCreated(obj);
            return obj;
        }

        /// <summary>Copies a peer's value into the "_name" field and raises stateChangeEvent.</summary>
        internal void Apply(string name, object value)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField("_" + name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(this, value);
                    break;
                }
            }
            lock (variables)
                variables[name] = value;
            StateChangeEventDelegate handler = stateChangeEvent;
            if (handler != null)
            {
                try { handler(this, name); }
                catch (Exception e) { Trace.WriteLine("DOLCLAN: state change handler failed: " + e); }
            }
        }

        internal static void RaiseCreated(DistributedObject obj)
        {
            DistributedObjectEventDelegate handler = objectCreatedEvent;
            if (handler != null)
            {
                try { handler(obj); }
                catch (Exception e) { Trace.WriteLine("DOLCLAN: created handler failed: " + e); }
            }
        }

        internal static void RaiseDeleted(DistributedObject obj)
        {
            DistributedObjectEventDelegate handler = objectDeletedEvent;
            if (handler != null)
            {
                try { handler(obj); }
                catch (Exception e) { Trace.WriteLine("DOLCLAN: deleted handler failed: " + e); }
            }
        }
    }

    /// <summary>
    /// This process's (application domain's) place in the peer group: the objects it holds, and
    /// the socket that sends and receives the messages.
    /// </summary>
    internal static class Node
    {
        private static readonly string nodeId = Guid.NewGuid().ToString();
        private static readonly Dictionary<string, DistributedObject> objects = new Dictionary<string, DistributedObject>();
        private static UdpClient client;
        private static IPEndPoint group;
        private static bool started;

        private static void Start()
        {
            lock (objects)
            {
                if (started)
                    return;
                started = true;
                try
                {
                    string setting = Environment.GetEnvironmentVariable("DOLCLAN_GROUP");
                    if (string.IsNullOrEmpty(setting))
                        setting = "239.255.77.77:7777";
                    int colon = setting.LastIndexOf(':');
                    group = new IPEndPoint(IPAddress.Parse(setting.Substring(0, colon)), int.Parse(setting.Substring(colon + 1)));
                    UdpClient c = new UdpClient();
                    c.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    c.Client.Bind(new IPEndPoint(IPAddress.Any, group.Port));
                    c.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, IPAddress.Loopback.GetAddressBytes());
                    c.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(group.Address, IPAddress.Loopback));
                    c.MulticastLoopback = true;
                    client = c;
                    Thread t = new Thread(Receive);
                    t.IsBackground = true;
                    t.Name = "DOLCLAN receiver";
                    t.Start();
                }
                catch (Exception e)
                {
                    Trace.WriteLine("DOLCLAN: no peer group, objects stay local: " + e.Message);
                    client = null;
                    return;
                }
            }
            Send(new AmlMessage { Node = nodeId, Operation = "hello" });
        }

        internal static void Register(DistributedObject obj)
        {
            Start();
            lock (objects)
                objects[obj.objectId] = obj;
        }

        internal static bool Unregister(string id)
        {
            lock (objects)
                return id != null && objects.Remove(id);
        }

        internal static void Announce(DistributedObject obj)
        {
            AmlMessage m = Message("new", obj);
            m.TypeName = obj.GetType().AssemblyQualifiedName;
            lock (obj.variables)
                m.Variables.AddRange(obj.variables);
            Send(m);
        }

        internal static void Send(string op, DistributedObject obj, params KeyValuePair<string, object>[] values)
        {
            AmlMessage m = Message(op, obj);
            m.Variables.AddRange(values);
            Send(m);
        }

        private static AmlMessage Message(string op, DistributedObject obj)
        {
            AmlMessage m = new AmlMessage();
            m.Node = nodeId;
            m.Operation = op;
            m.ObjectId = obj.objectId;
            return m;
        }

        private static void Send(AmlMessage m)
        {
            UdpClient c = client;
            if (c == null)
                return;
            try
            {
                byte[] data = m.ToBytes();
                c.Send(data, data.Length, group);
            }
            catch (Exception e)
            {
                Trace.WriteLine("DOLCLAN: could not send " + m.Operation + ": " + e.Message);
            }
        }

        private static void Receive()
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] data;
                try
                {
                    data = client.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    continue;
                }
                try
                {
                    Handle(AmlMessage.Parse(data, data.Length));
                }
                catch (Exception e)
                {
                    Trace.WriteLine("DOLCLAN: dropped a message: " + e.Message);
                }
            }
        }

        private static void Handle(AmlMessage m)
        {
            if (m.Node == nodeId)
                return;
            DistributedObject obj;
            lock (objects)
                objects.TryGetValue(m.ObjectId ?? "", out obj);
            switch (m.Operation)
            {
                case "hello":
                    List<DistributedObject> own = new List<DistributedObject>();
                    lock (objects)
                        foreach (DistributedObject o in objects.Values)
                            if (!o.replica)
                                own.Add(o);
                    foreach (DistributedObject o in own)
                        Announce(o);
                    break;
                case "new":
                    if (obj == null)
                    {
                        Type type = ResolveType(m.TypeName);
                        if (type != null)
                            DistributedObject.CreateReplica(type, m.ObjectId, m.Variables);
                    }
                    break;
                case "set":
                    if (obj != null)
                        foreach (KeyValuePair<string, object> v in m.Variables)
                            obj.Apply(v.Key, v.Value);
                    break;
                case "del":
                    if (obj != null && Unregister(m.ObjectId))
                        DistributedObject.RaiseDeleted(obj);
                    break;
            }
        }

        private static Type ResolveType(string name)
        {
            Type type = Type.GetType(name, false);
            if (type != null)
                return type;
            string plain = name.Split(',')[0];
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = a.GetType(plain, false);
                if (type != null)
                    return type;
            }
            return null;
        }
    }
}
