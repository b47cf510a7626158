// Stand-in for the SCAP context server, which can't be had here. Written from the requests that the
// client sends (Core's SCAPRequest, JCAFProxy) and the replies that SCAPReply reads: SCAP/1.0 over TCP,
// listening on 127.0.0.1 only. It holds context entities in memory and answers each request from them;
// when an entity changes it sends the entity to each subscriber of it, in the form of a reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ContextServer
{
    public class ScapServer
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        private TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        // entity id -> entity: <entity id type><item name>value</item>...</entity>
        private readonly Dictionary<string, XElement> entities = new Dictionary<string, XElement>();
        // entity id -> "host:port" of its subscribers
        private readonly Dictionary<string, HashSet<string>> subscribers = new Dictionary<string, HashSet<string>>();

        /// <summary>The port the server listens on (the one given, or the one bound for 0).</summary>
        public int Port { get; private set; }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            TcpListener l = listener;
            new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "SCAP accept" }.Start();
        }

        public void Stop()
        {
            if (listener == null)
                return;
            listener.Stop();
            listener = null;
            lock (clients)
            {
                foreach (TcpClient c in clients)
                    c.Close();
                clients.Clear();
            }
        }

        /// <summary>Adds an entity, or changes the type of one held; its subscribers are told.</summary>
        public void Put(string id, string type)
        {
            lock (entities)
            {
                XElement entity;
                if (!entities.TryGetValue(id, out entity))
                    entities[id] = entity = new XElement("entity", new XAttribute("id", id));
                entity.SetAttributeValue("type", type);
            }
            Notify(id);
        }

        /// <summary>Sets a context item of an entity held; its subscribers are told. False if there is no such entity.</summary>
        public bool SetItem(string id, string name, string value)
        {
            lock (entities)
            {
                XElement entity;
                if (!entities.TryGetValue(id, out entity))
                    return false;
                XElement item = entity.Elements("item").FirstOrDefault(i => (string)i.Attribute("name") == name);
                if (item == null)
                    entity.Add(new XElement("item", new XAttribute("name", name), value));
                else
                    item.Value = value;
            }
            Notify(id);
            return true;
        }

        private void AcceptLoop(TcpListener l)
        {
            try
            {
                while (true)
                {
                    TcpClient client = l.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "SCAP client" }.Start();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        /// <summary>Reads the requests of one client one after another until it goes away.</summary>
        private void Serve(TcpClient client)
        {
            try
            {
                Stream s = client.GetStream();
                while (true)
                {
                    string line = ReadLine(s);
                    if (line.IndexOf("SCAP/") == -1)
                        continue;
                    int length = 0;
                    for (string header = ReadLine(s); header != ""; header = ReadLine(s))
                        if (header.StartsWith("Content-Length:"))
                            length = int.Parse(header.Substring(15).Trim());
                    for (int i = 0; i < length; i++)
                        s.ReadByte();
                    int code;
                    string body = Answer(line, out code);
                    string reply = "SCAP/1.0 " + code + " " + (code == 200 ? "OK" : code == 404 ? "Not Found" : "Bad Request")
                        + "\nContent-Type: text/xml\nContent-Length:" + Latin1.GetByteCount(body) + "\n\n" + body;
                    byte[] bytes = Latin1.GetBytes(reply);
                    s.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception)
            {
                // the client went away
            }
            lock (clients)
                clients.Remove(client);
            client.Close();
        }

        private static string ReadLine(Stream s)
        {
            StringBuilder line = new StringBuilder();
            int c;
            while ((c = s.ReadByte()) != '\n')
            {
                if (c == -1)
                    throw new IOException("Connection closed.");
                line.Append((char)c);
            }
            return line.ToString().Trim();
        }

        /// <summary>Answers one request line "SCAP/1.0 VERB /path?query" from the entities held.</summary>
        private string Answer(string line, out int code)
        {
            code = 200;
            string[] parts = line.Split(' ');
            string[] target = parts.Length > 2 ? parts[2].Split(new[] { '?' }, 2) : new[] { "" };
            List<KeyValuePair<string, string>> query = new List<KeyValuePair<string, string>>();
            if (target.Length > 1)
                foreach (string pair in target[1].Split('&'))
                {
                    string[] kv = pair.Split(new[] { '=' }, 2);
                    query.Add(new KeyValuePair<string, string>(kv[0], kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : ""));
                }
            Func<string, string> arg = name => query.Where(kv => kv.Key == name).Select(kv => kv.Value).FirstOrDefault();
            string[] args = query.Where(kv => kv.Key == "arg").Select(kv => kv.Value).ToArray();
            string request = (parts.Length > 1 ? parts[1] : "") + " " + target[0];
            string id = arg("id");

            switch (request)
            {
                case "GET /entities":
                    lock (entities)
                        return new XElement("entities", entities.Values.Where(e => arg("type") == null || (string)e.Attribute("type") == arg("type")).Select(e => new XElement(e))).ToString();
                case "GET /entity_ids":
                    lock (entities)
                        return new XElement("entities", entities.Keys.Select(k => new XElement("entity", new XAttribute("id", k)))).ToString();
                case "GET /entity":
                    lock (entities)
                        return id != null && entities.ContainsKey(id) ? entities[id].ToString() : "";
                case "CALL /method":
                    return Call(arg("name"), args, out code);
                case "SUBSCRIBE /entity":
                case "UNSUBSCRIBE /entity":
                    if (id == null || arg("host") == null || arg("port") == null)
                        break;
                    lock (subscribers)
                    {
                        if (!subscribers.ContainsKey(id))
                            subscribers[id] = new HashSet<string>();
                        if (parts[1] == "SUBSCRIBE")
                            subscribers[id].Add(arg("host") + ":" + arg("port"));
                        else
                            subscribers[id].Remove(arg("host") + ":" + arg("port"));
                    }
                    return "";
                case "NOTIFY /entity":
                    lock (entities)
                        if (id == null || !entities.ContainsKey(id))
                        {
                            code = 404;
                            return "";
                        }
                    Notify(id);
                    return "";
            }
            code = 400;
            return "";
        }

        /// <summary>The public methods: GET_ITEM(id, item) and SET_ITEM(id, item, value).</summary>
        private string Call(string method, string[] args, out int code)
        {
            code = 200;
            if (method == "GET_ITEM" && args.Length == 2)
                lock (entities)
                {
                    if (entities.ContainsKey(args[0]))
                        return entities[args[0]].Elements("item").Where(i => (string)i.Attribute("name") == args[1]).Select(i => i.Value).FirstOrDefault() ?? "";
                    code = 404;
                    return "";
                }
            if (method == "SET_ITEM" && args.Length == 3)
            {
                if (SetItem(args[0], args[1], args[2]))
                    return args[2];
                code = 404;
                return "";
            }
            code = 400;
            return "";
        }

        /// <summary>Sends the entity to each of its subscribers on a connection of its own.</summary>
        private void Notify(string id)
        {
            string body;
            lock (entities)
                body = entities[id].ToString();
            string[] targets;
            lock (subscribers)
                targets = subscribers.ContainsKey(id) ? subscribers[id].ToArray() : new string[0];
            byte[] bytes = Latin1.GetBytes("SCAP/1.0 200 OK\nContent-Type: text/xml\nContent-Length:" + Latin1.GetByteCount(body) + "\n\n" + body);
            foreach (string target in targets)
            {
                int colon = target.LastIndexOf(':');
                try
                {
                    using (TcpClient c = new TcpClient(target.Substring(0, colon), int.Parse(target.Substring(colon + 1))))
                        c.GetStream().Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    // the subscriber is gone
                }
            }
        }
    }
}
