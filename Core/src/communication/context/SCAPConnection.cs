namespace Core.solmeren.communication.context
{
  using System;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;

  /// <summary>
  /// SCAP/1.0 client. It connects to the context server when the first request is sent
  /// and keeps the connection; a failed request drops it, so the next one connects anew.
  /// </summary>
  public class SCAPConnection
  {
    public const string protocol = "SCAP/";
    public const string version = "1.0";

    private string host;
    private int port;
    private TcpClient tcpclient;

    public SCAPConnection(string host, int port)
    {
      this.host = host;
      this.port = port;
    }

    /// <summary>
    /// The address of this machine as the context server sees it.
    /// </summary>
    public string LocalAddress
    {
      get
      {
        lock (this)
        {
          connect();
          return ((IPEndPoint)tcpclient.Client.LocalEndPoint).Address.ToString();
        }
      }
    }

    private void connect()
    {
      if (tcpclient == null)
        tcpclient = new TcpClient(host, port);
    }

    public SCAPReply sendRequest(SCAPRequest request, string data)
    {
      lock (this)
      {
        try
        {
          connect();
          string msg = request.toString() + (data == "" ? "\n\n" : "\nContent-Length:" + data.Length + "\n\n" + data + "\n");
          byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(msg);
          tcpclient.GetStream().Write(bytes, 0, bytes.Length);
          return new SCAPReply(tcpclient.GetStream());
        }
        catch (Exception)
        {
          if (tcpclient != null)
            tcpclient.Close();
          tcpclient = null;
          throw;
        }
      }
    }
  }
}
