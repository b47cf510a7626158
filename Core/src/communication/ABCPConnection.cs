using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;

using log4net;
using Core.solmeren.communication;
using Core.solmeren.state;
using Properties = Core.Properties.Settings;

using Core.solmeren.activity.controller;

namespace Core.solmeren.communication
{
	/// <summary>
	/// ABCP/1.0 Implementation.
	/// 
	/// This client connects to the server when the first request is sent.
	/// </summary>
	public class ABCPConnection
	{
		public enum ABCP_COMMANDS : int
		{
			GET       = 0,
			POST      = 1,
			DELETE    = 2,
			CREATE    = 3,
			REGISTER  = 4,
			UNREGISTER= 5,
			RESUME    = 6,
			SUSPEND   = 7,
			SUBSCRIBE = 8,
            UNSUBSCRIBE = 9,
			LOGIN     = 10,
			LOGOUT    = 11,
            PUBLISH = 12,
            NOTIFY = 13
		};
		public const string protocol = "ABCP/";
		public const string version = "1.0";

        private ServerConnector serverConnectorThread;
		private TcpClient tcpclient;
		private NetworkStream stream;
		private BinaryWriter writer;
		private BinaryReader reader;
		private string host;
		private int port;
		private LocalCache cache = new LocalCache();

		private static readonly ILog log = LogManager.GetLogger(typeof(ABCPConnection));
		private static string[] searches =  {   "&",    ">",   "<", "!", "\"",   "#",   "¤",   "%",   "/",   "(",   ")",  "=",    "?",  "@",   "£",  "$",  "€",  "{",  "[",  "]",  "}",  "æ",  "ø",  "å",  "Æ",  "Ø",  "Å", "\r", "\n"};
        private static string[] replacements = {"|amps|","|gt|","|lt|","|bang|","|an|","|hash|","|sq|","|per|","|sl|","|lp|","|rp|","|eq|","|qu|","|at|","|pou|","|dol|","|ecu|","|ltu|","|lbr|","|rbr|","|rtu|","|ae|","|oe|","|aa|", "|EA|","|OE|","|AA|","|newr|","|newn|"};

		public ABCPConnection(string host, int port)
		{
			this.host = host;
			this.port = port;
            log.Debug("SOLMEREN Server at " + host + ":" + port);
		}

		~ABCPConnection()
		{
			if (stream != null)
			{
				try
				{
					stream.Close();
				}
				catch (Exception)
				{}
			}
		}

        public void Kill()
        {
            stream.Close();
        }

		public static string encode(string msg)
		{
			if (msg != null)
			{
				for (int i = 0; i < searches.Length; i++)
				{
					msg = msg.Replace(searches[i], replacements[i]);
				}
				
				return msg;
			}
			else
			{
				return "";
			}
		}
		
		public static string decode(string msg)
		{
			if (msg != null)
			{
				for (int i = 0; i < replacements.Length; i++)
				{
					msg = msg.Replace(replacements[i], searches[i]);
				}
				
				return msg;
			}
			else
			{
				return "";
			}
		}

		private void writeString(string msg, bool more_data)
		{
			try
			{
                msg += "\n";
				writer.Write(msg.ToCharArray(), 0, msg.Length);
				writer.Flush();
			}
            catch (Exception)
			{
				writer = null;
				reader = null;
            }
        }
        private void writeBytes(byte[] data)
        {
            writer.Write(data);
            writer.Flush();
        }

        public static Byte[] readBytes(Stream s, int no_bytes)
        {
            Byte[] data = new Byte[no_bytes];
            BinaryReader reader = new BinaryReader(s);
            int count = 0, read;
            while (count < no_bytes && (read = reader.Read(data, count, no_bytes - count)) > 0)
                count += read;
            return data;
        }
        public static Byte[] readBytes(Stream s)
        {
            BufferedStream reader = new BufferedStream(s);
            ArrayList list = new ArrayList();
            int buffer_size = 1;
            Byte[] buffer = new Byte[buffer_size];
            int offset = 0;
            while (reader.Read(buffer, offset, buffer_size) != 0)
            {
                list.AddRange(buffer);
            }
            Byte[] data = new Byte[list.Count];
            list.CopyTo(data);
            return data;
        }

		private string readString()
		{
			StreamReader reader_string = new StreamReader(reader.BaseStream);
			string all_data = "";
			string tmp;
			while (!string.IsNullOrEmpty(tmp = reader_string.ReadLine()))
			{
				all_data += tmp + "\r\n";
			}
			return all_data.ToString();
		}

		public ABCPReply  sendRequest(ABCPRequest request)
		{
			lock(this)
			{
				log.Debug("Sending request: " + request.toString());
                ABCPReply reply = null;
                try
                {
                    initComm();

                    writeString(request.toString() + "\n", false);
                    
                    reply = readReply();

                    cache.store(request, reply);
                }
                catch (NullReferenceException)
                {
                    reply = cache.retrieve(request);
                }
                catch (Exception)
                {
                    reply = cache.retrieve(request);
                }
                
				return reply;
			}
		}

        public ABCPReply sendRequest(ABCPRequest request, string content_type, byte[] data)
        {
            lock (this)
            {
                ABCPReply reply;
                try
                {
                    cache.store(request, content_type, data);
                    initComm();
                    writeString(request.toString() + "\nContent-Length:" + data.Length + "\nContent-Type:" + content_type + "\n", true);
                    writeBytes(data);
                    reply = readReply();
                }
                catch (Exception)
                {
                    reply = cache.retrieve(request);
                }
                return reply;
            }
        }

		public ABCPReply sendRequest(ABCPRequest request, string data)
		{
          lock (this)
          {
            cache.store(request, data);
            ABCPReply reply;
            try
            {
                initComm();
                writeString(request.toString() + "\nContent-Length:" + data.ToCharArray().Length + "\n\n" + data, false);
                reply = readReply();
                cache.store(request, reply);
            }
            catch (Exception)
            {
                reply = cache.retrieve(request);
            }
			return reply;
          }
		}

        // A connection that ends inside a reply is gone: drop it, so that the ServerConnector connects again.
        private ABCPReply readReply()
        {
            try
            {
                return new ABCPReply(reader.BaseStream);
            }
            catch (IOException)
            {
                reader = null;
                writer = null;
                throw;
            }
        }

		private void initComm()
		{
            if (reader != null && writer != null)
                return;

			try
			{
			    reader.Close();
			}
			catch (Exception)
			{
			}
			try
			{
               writer.Close();
			}
			catch (Exception)
			{
			}

			reader = null;
			writer = null;
            if (serverConnectorThread == null)
                serverConnectorThread = new ServerConnector(host, port, this);
        }

        public void goOffline()
        {
            serverConnectorThread.stop();
            if (isConnected())
            {
                ActivityController.publishConnectionEvent(this, new ConnectionEventArgs(ConnectionEventArgs.EventType.OFFLINE));
                ActivityController.publishGenericEvent("Disconnected from server");
            }
            reader = null;
            writer = null;
        }
        public void goOnline()
        {
            serverConnectorThread.start();
        }

        public bool isConnected()
        {
            return (reader != null && writer != null);
        }

        public void setConnection(BinaryReader reader, BinaryWriter writer)
        {
            this.reader = reader;
            this.writer = writer;
            this.stream = reader.BaseStream as NetworkStream;
            try
            {
                cache.Synchronize(ServerProxy.DefaultServer);
            }
            catch (Exception e)
            {
                log.Warn("Failed to synchronize cache and server.", e);
            }
        }
    }
}
