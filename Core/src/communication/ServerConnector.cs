/*
 * Keeps the TCP connection of an ABCPConnection to the activity server. The constructor tries once
 * at once, so that the first request can go out, and then keeps trying in the background: whenever
 * the connection has no stream (never connected, or dropped), it connects again and hands the new
 * reader and writer to ABCPConnection.setConnection, which then synchronizes the local cache with
 * the server. stop ends the retries and closes the socket; start resumes them.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using log4net;

namespace Core.solmeren.communication
{
    public class ServerConnector
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ServerConnector));
        private const int RetryInterval = 1000;

        private string host;
        private int port;
        private ABCPConnection connection;
        private TcpClient client;
        private Thread thread;
        private volatile bool running;

        public ServerConnector(string host, int port, ABCPConnection connection)
        {
            this.host = host;
            this.port = port;
            this.connection = connection;
            connect();
            start();
        }

        public void start()
        {
            if (running)
                return;
            running = true;
            thread = new Thread(new ThreadStart(run));
            thread.IsBackground = true;
            thread.Start();
        }

        public void stop()
        {
            running = false;
            close();
        }

        private void run()
        {
            while (running)
            {
                Thread.Sleep(RetryInterval);
                if (running && !connection.isConnected())
                    connect();
            }
        }

        private void close()
        {
            TcpClient old = client;
            client = null;
            if (old != null)
                old.Close();
        }

        private bool connect()
        {
            TcpClient c = new TcpClient();
            try
            {
                c.Connect(host, port);
            }
            catch (SocketException e)
            {
                c.Close();
                log.Debug("No activity server at " + host + ":" + port + ": " + e.Message);
                return false;
            }
            lock (connection)
            {
                close();
                client = c;
                NetworkStream stream = c.GetStream();
                connection.setConnection(new BinaryReader(stream), new BinaryWriter(stream));
            }
            log.Info("Connected to the activity server at " + host + ":" + port);
            return true;
        }
    }
}
