namespace Core.solmeren.communication.context
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Text.RegularExpressions;

  public class SCAPReply
  {
    /*
      * Reply format:
      * SCAP/1.0 200 OK
      * Content-Type: text/plain
      * Content-Length:nnn
      * 
      * <message body>
      * 
      */
    public enum STATUS_CODE { OK = 200,
      BAD_REQUEST = 400, FORBIDDEN = 403, NOT_FOUND = 404,
      INTERNAL_SERVER_ERROR = 500, SERVICE_UNAVAILABLE = 503 };

    public int _statuscode;
    public string _response_msg;
    public byte[] data;
    Dictionary<string, string> headers;

    public SCAPReply(Stream s)
    {
      headers = new Dictionary<string, string>();
      string st = "";
      while (st.IndexOf("SCAP/") == -1)
        st = readStringLine(s);   // Read reply line.
      Regex reply_line = new Regex(@"SCAP/1.0 ([0-9]+) (.*)");
      Match m = reply_line.Match(st);
      if (!m.Success)
        throw new Exception("Status was not correctly formatted.");

      _statuscode = Convert.ToInt32(m.Groups[1].Value);
      if (_statuscode != (int)STATUS_CODE.OK)
        throw new Exception("Server responded with " + _statuscode);

      string line = readStringLine(s);  // Read header lines.
      while (line != "")
      {
        int colon_pos = line.IndexOf(":");
        if (colon_pos >= 0)
          headers[line.Substring(0, colon_pos).Trim()] = line.Substring(colon_pos+1,line.Length-colon_pos-1).Trim();
        line = readStringLine(s);
      }

      int message_length = int.Parse(headers["Content-Length"]);
      if (message_length < 0)
        throw new Exception("Content-Length was not correctly formatted.");
      byte[] message_body = new byte[0];
      if (message_length > 0)
      {
        message_body = readBinarySize(s, message_length); // Read message body.
      }
      data = message_body;
      try
      {
        char[] c = new char[message_body.Length];
        for (int i = 0; i < message_body.Length; i++)
        {
          c[i] = (char)message_body[i];
        }
        _response_msg = new string(c).Trim();
      }
      catch (Exception)
      {
        _response_msg = "";
      }
    }

    private string readStringLine(Stream s)
    {
      string result = "";
      int c = ' ';

      while (c != '\n')
      {
        if ((c = s.ReadByte()) == -1)
          throw new IOException("Stream closed before the end of the line.");
        result += (char)c;
      }
      return result.Trim();
    }

    private byte[] readBinaryLine(Stream s)
    {
      int MAX_BUFFER_SIZE = 1000000;
      byte[] buffer = new byte[MAX_BUFFER_SIZE];
      byte c = 0;

      int mark = 0;
      BufferedStream bs = new BufferedStream(s);
      while (c != '\n' && bs.Length > 0)
      {
        c = (byte)bs.ReadByte();
        buffer[mark] = c;
        mark++;
        if (mark == buffer.Length)
        {
          byte[] larger_buffer = new byte[mark * 2];
          buffer.CopyTo(larger_buffer, 0);
          buffer = larger_buffer;
        }
      }
      return buffer;
    }

    private byte[] readBinarySize(Stream s, int size)
    {
      MemoryStream body = new MemoryStream();
      int c = 0;

      int mark = 0;
      for (; mark < size; mark++)
      {
        c = s.ReadByte();
        if (c == -1)
          break;
        body.WriteByte((byte)c);
      }
      return body.ToArray();
    }
  }
}
