using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Core.solmeren.communication{
	public class UDPMulticastReceiver{
		public delegate void MulticastReceivedHandler(object sender, byte[] payload);

		public event MulticastReceivedHandler MulticastReceived;
		private 
		 IPAddress GroupAddress;
		 int GroupPort;
		private UdpClient listener;
		private Socket socket;

		public UDPMulticastReceiver(string ip_string, int port){
			this.GroupAddress = IPAddress.Parse(ip_string);
			this.GroupPort = port;
		}

		public void stopListening(){
			socket.Close();
		}

		public void startListening(){
			this.socket = new Socket(AddressFamily.InterNetwork,
				SocketType.Dgram, 
				ProtocolType.Udp);

			IPEndPoint iep1 = new IPEndPoint(IPAddress.Any, this.GroupPort);
			socket.Bind(iep1);
			socket.SetSocketOption(SocketOptionLevel.IP,
				SocketOptionName.AddMembership,
				new MulticastOption(this.GroupAddress, IPAddress.Any));

			while(true){
				byte[] buffer = new byte[1024]; 

				try{
					int length = socket.Receive(buffer);
				
					if (this.MulticastReceived != null){
						this.MulticastReceived(this, buffer.Take(length).ToArray());
					}                
				}
				catch(System.ObjectDisposedException){
					break;
				}
				catch(System.Exception){}
			}
		}      
	}
}
