// Stand-in for the ABCP activity server, which can't be had here. Written from the requests that the
// client sends (ServerProxy, CollaborationController): ABCP/1.0 over TCP, listening on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ActivityServer
{
    /// <summary>
    /// Accepts client connections, reads their ABCP requests one after another and writes the replies
    /// that the ActivityStore gives. Server events go out through the EventSender.
    /// </summary>
    public class AbcpServer
    {
        private TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly EventSender events = new EventSender();
        private readonly ActivityStore store;

        public AbcpServer()
        {
            store = new ActivityStore(events);
        }

        /// <summary>The port the server listens on (the one given, or the one bound for 0).</summary>
        public int Port { get; private set; }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            events.Start();
            TcpListener l = listener;
            Thread accept = new Thread(() => AcceptLoop(l));
            accept.IsBackground = true;
            accept.Name = "ABCP accept";
            accept.Start();
            Log.Write("ABCP activity server listening on 127.0.0.1:" + Port);
        }

        /// <summary>Stops listening and drops every client and subscriber connection.</summary>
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
            events.Stop();
            Log.Write("ABCP activity server stopped");
        }

        private void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = l.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                Thread worker = new Thread(() => Serve(client));
                worker.IsBackground = true;
                worker.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            IPEndPoint remote = (IPEndPoint)client.Client.RemoteEndPoint;
            Log.Write(remote + " connected");
            try
            {
                NetworkStream stream = client.GetStream();
                AbcpRequest request;
                while ((request = AbcpRequest.Read(stream)) != null)
                {
                    Log.Write(remote + " " + request.Describe());
                    AbcpReply reply = store.Handle(request, remote.Address);
                    Log.Write(remote + "   -> " + reply.Status + " " + reply.Text);
                    reply.Write(stream);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (clients)
                    clients.Remove(client);
                client.Close();
                Log.Write(remote + " disconnected");
            }
        }
    }

    /// <summary>The server's log: one line per request, reply and event on stdout.</summary>
    public static class Log
    {
        public static void Write(string line)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
        }
    }
}
