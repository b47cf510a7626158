/*
 * Sends text messages to one multicast group and port fixed at construction, reusing a single
 * UdpClient until close releases it.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace Core.solmeren.communication
{
    public class UDPMulticastSender
    {
        private IPEndPoint ipendpt;
        private UdpClient sender;
        public UDPMulticastSender() : this("224.0.0.111", 4569)
        {
        }
        public UDPMulticastSender(String ip_string, int port)
        {
            sender = new UdpClient();
            // IPAddress.Parse throws on a malformed address, so a bad group string fails here
            // rather than at send time.
            ipendpt = new IPEndPoint(IPAddress.Parse(ip_string), port);     
        }

        ~UDPMulticastSender()
        {
        }
        public void close()
        {
            sender.Close();
        }
        private void openSocket()
        {
        }
        private void closeSocket()
        {
        }
        public void sendMessage(String m)
        {
            UnicodeEncoding m_unico = new UnicodeEncoding();
            // Encodes as UTF-16 little-endian without a byte order mark, so "hello" becomes ten
            // bytes.
            byte[] link = m_unico.GetBytes(m);
            // Each message goes out as one datagram, and sending after close fails because the
            // client is disposed.
            sender.Send(link, link.Length, ipendpt);
        }
    }
}
