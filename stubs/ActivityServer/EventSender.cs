// Stand-in for the ABCP activity server: server events to the hosts that subscribed to an activity,
// in the form that ABCPListener reads.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ActivityServer
{
    /// <summary>
    /// Keeps the subscriptions (activity, host name, port) and sends each event on one kept-open
    /// connection per subscriber, from a single thread so that events keep their order:
    /// "ABCP/1.0 NOTIFY /activity?id=A&amp;arg=action[&amp;service=S]&amp;timestamp=ticks", "Content-Length:n",
    /// "Content-Type:text/xml",
    /// a blank line, n characters of body (UTF-8) and a line end.
    /// </summary>
    public class EventSender
    {
        private class Subscriber
        {
            public string Activity;
            public string Host;
            public IPAddress Address;
            public int Port;
            public TcpClient Connection;
        }

        private readonly List<Subscriber> subscribers = new List<Subscriber>();
        private BlockingCollection<Action> queue;

        public void Start()
        {
            queue = new BlockingCollection<Action>();
            BlockingCollection<Action> q = queue;
            Thread sender = new Thread(() =>
            {
                foreach (Action send in q.GetConsumingEnumerable())
                    send();
            });
            sender.IsBackground = true;
            sender.Name = "ABCP events";
            sender.Start();
        }

        public void Stop()
        {
            if (queue != null)
                queue.CompleteAdding();
            lock (subscribers)
            {
                foreach (Subscriber s in subscribers)
                    Close(s);
            }
        }

        /// <summary>
        /// Records a subscriber. Events go to the address the SUBSCRIBE came from, at the given port;
        /// the host name is kept to match UNSUBSCRIBE.
        /// </summary>
        public void Subscribe(string activity, string host, IPAddress address, int port)
        {
            lock (subscribers)
            {
                if (Find(activity, host, port) == null)
                {
                    Subscriber s = new Subscriber();
                    s.Activity = activity;
                    s.Host = host;
                    s.Address = address;
                    s.Port = port;
                    subscribers.Add(s);
                }
            }
        }

        public bool Unsubscribe(string activity, string host, int port)
        {
            lock (subscribers)
            {
                Subscriber s = Find(activity, host, port);
                if (s == null)
                    return false;
                subscribers.Remove(s);
                Close(s);
                return true;
            }
        }

        /// <summary>Queues the event for every subscriber of the activity.</summary>
        public void Send(string activity, string action, string body, string service = null)
        {
            string message = "ABCP/1.0 NOTIFY /activity?id=" + activity + "&arg=" + action +
                             (service == null ? "" : "&service=" + service) + "&timestamp=" + DateTime.Now.Ticks + "\n" +
                             "Content-Length:" + body.Length + "\n" +
                             "Content-Type:text/xml\n" +
                             "\n" +
                             body + "\n";
            List<Subscriber> targets;
            lock (subscribers)
                targets = subscribers.FindAll(s => s.Activity == activity);
            foreach (Subscriber s in targets)
            {
                Subscriber target = s;
                try
                {
                    queue.Add(() => Deliver(target, message));
                }
                catch (InvalidOperationException)
                {
                    // stopped
                }
            }
        }

        private void Deliver(Subscriber s, string message)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            for (int attempt = 0; attempt < 2; attempt++)
            {
                try
                {
                    lock (subscribers)
                    {
                        if (!subscribers.Contains(s))
                            return;
                    }
                    if (s.Connection == null)
                    {
                        TcpClient c = new TcpClient(s.Address.AddressFamily);
                        c.Connect(s.Address, s.Port);
                        s.Connection = c;
                    }
                    NetworkStream stream = s.Connection.GetStream();
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                    Log.Write("event to " + s.Host + " (" + s.Address + ":" + s.Port + "): " + message.Substring(0, message.IndexOf('\n')));
                    return;
                }
                catch (Exception e)
                {
                    Close(s);
                    if (attempt == 1)
                        Log.Write("event to " + s.Host + " (" + s.Address + ":" + s.Port + ") failed: " + e.Message);
                }
            }
        }

        private Subscriber Find(string activity, string host, int port)
        {
            return subscribers.Find(s => s.Activity == activity && s.Host == host && s.Port == port);
        }

        private static void Close(Subscriber s)
        {
            if (s.Connection != null)
                s.Connection.Close();
            s.Connection = null;
        }
    }
}
