using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Threading;

using Core.solmeren.state.serverEvents;

using PerformanceCounters;

using log4net;

namespace Core.solmeren.communication
{
	public class ABCPListener
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ABCPListener));

		private int port;
		public delegate void ListenerEventHandler(object sender, ServerEvent se);
		private ListenerEventHandler l; 
		public event ListenerEventHandler ListenerEvent
		{
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{l += value;}
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{l -= value;}
		} 

		public Thread thread;
		private TcpClient client_buffer;
		public int Port { 
			get {return port;} 
		}		
		private System.Collections.ArrayList list = new System.Collections.ArrayList();
		public ABCPListener(int port)
		{
			this.port = port;
			StartServer();
		}
		public void Kill(){
			if (thread!=null)
				thread.Abort();
			thread = null;
		}

		// Server thread
		public  void StartServer(){
			thread = new Thread(new ThreadStart(startListen));
			thread.Start();
		}
		// Listen for connections and start worker on accept
        public void startListen(){
			try{
            IPAddress any_adr = IPAddress.Any;
				TcpListener tcpListener=null;
				try{
					tcpListener = new TcpListener(any_adr,port);  // Set up tcp listener
            	}catch{
					log.Error( "Not able to bind to " + any_adr.Address +":"+ port);
					return;
				}
				tcpListener.Start();		 // Start Tcp listener on specified port
				port =((IPEndPoint)tcpListener.LocalEndpoint).Port;
			while(true){	// So we can handle more then 1 connection	
                try {
						log.Info("Waiting for SOLMEREN server to create new stream");
                        client_buffer = tcpListener.AcceptTcpClient(); // Accept connection and get TcpClient
                        StartWorker();							   // Start a new listen thread 
                   } catch (Exception) {}
				}
			}catch( SocketException e){
				log.Error("SocketException: " + e);
			}
		}

        public void StartWorker() {
			Thread workerThread = new Thread(new ParameterizedThreadStart(startHandling));
			workerThread.Start(client_buffer); // the worker gets its own connection, before the next accept overwrites the buffer
			client_buffer = null;
        }

		public  void startHandling(object client){
			TcpClient tc = null;
				if (client != null) {
					tc = (TcpClient)client;
				} else {
					log.Error("ERROR: Worker does not know who to talk to... Aborting");
					Thread.CurrentThread.Abort();
					return;
				}

			try {
			NetworkStream clientStream = tc.GetStream();			 // Stream for receiving data
			StreamReader clientStreamReader = new StreamReader(clientStream);	 // Reader for the receiver stream
			String command_line;
			try {
			while (true) {
				command_line="";			// Reset the command line
				while (command_line.IndexOf("ABCP/")==-1){		// Read lines until good start

	               	command_line = clientStreamReader.ReadLine();  // Read command line
				}
				command_line=command_line.TrimEnd(new Char[] {'\n', '\r',' '}); // Take away trailing \n\r and spaces
				String msg="";

				string length_line ;
				try{
				length_line = clientStreamReader.ReadLine();	// Read the Content-length line
				int c_length = int.Parse(length_line.Split(':')[1]); // Parse the content-lenght field
				clientStreamReader.ReadLine();	// Read the Content-type line
				clientStreamReader.ReadLine(); // Read the empty line seperating the header and the body

				char[] chunk = new char[Math.Min(c_length, 4096)];
				StringBuilder body = new StringBuilder();
				int remaining = c_length;
				while (remaining > 0) {
					int read = clientStreamReader.Read(chunk, 0, Math.Min(remaining, chunk.Length));
					if (read <= 0)
						break;
					body.Append(chunk, 0, read);
					remaining -= read;
				}

				msg = body.ToString();
				msg=msg.TrimEnd(new Char[] {'\n', '\r',' '});  // Take away trailing \n\r and spaces
				msg=msg.TrimStart(new Char[] {'\n', '\r',' '}); // Take away leading \n\r and spaces

				clientStreamReader.ReadLine();
				} catch (Exception e) { log.Error("Worker caught exception: " +e.Message);}
				
				try{
					long byte_count = Encoding.Default.GetByteCount(msg);
										
					SOLMERENPerformanceCounter.RecvServerEventsBytesTotal.IncrementBy(byte_count);
					SOLMERENPerformanceCounter.RecvServerEventsBytesPerSecond.IncrementBy(byte_count);
					SOLMERENPerformanceCounter.RecvServerEventsTotal.Increment();
					SOLMERENPerformanceCounter.RecvServerEventsPerSecond.Increment();
				}catch(Exception) { /*Not able to log number of bytes*/}

				ServerEvent se = null;
				try {
	                se = new ServerEvent(command_line,msg);  // Create a server event
				} catch (Exception e) {log.Error("Worker caught an exception while creating ServerEvent: " + e.Message);}

				try	{
					if (l != null)
						l(this, se); // Send new serverevent to interpertator
				} catch (Exception e) {log.Error("Worker caught an exception while creating ServerEvent: " + e.Message);}
				
			}
			} catch (Exception) {
				throw new Exception("Server closed stream");
			}
			
			} catch( Exception ){
				log.Error("Stream died, so will I.");
				Thread.CurrentThread.Abort();
			}																
		}			
	}
}
