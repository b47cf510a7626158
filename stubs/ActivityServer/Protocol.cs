// Stand-in for the ABCP activity server: the ABCP/1.0 framing, written from what ABCPConnection and
// ABCPRequest write and what ABCPReply and ABCPListener read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ActivityServer
{
    /// <summary>
    /// One request: "ABCP/1.0 VERB /path?k=v&amp;k=v", then "Name:value" header lines up to a blank line.
    /// With a Content-Type header the body is Content-Length bytes; without it, Content-Length
    /// characters of UTF-8 text (the client counts characters and writes them with a BinaryWriter).
    /// </summary>
    public class AbcpRequest
    {
        public string Line;
        public string Verb;
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Text;
        public byte[] Data;
        public string ContentType;

        /// <summary>The value of a query parameter, or null.</summary>
        public string Q(string name)
        {
            string v;
            return Query.TryGetValue(name, out v) ? v : null;
        }

        public string Describe()
        {
            if (Data != null)
                return Line + " [" + Data.Length + " bytes " + ContentType + "]";
            if (Text != null)
                return Line + " [" + Text.Length + " chars]";
            return Line;
        }

        /// <summary>Reads the next request, or returns null when the client has closed the connection.</summary>
        public static AbcpRequest Read(Stream s)
        {
            string line;
            do
            {
                line = ReadLine(s);
                if (line == null)
                    return null;
            } while (line.IndexOf("ABCP/") == -1);

            AbcpRequest r = new AbcpRequest();
            r.Line = line.Substring(line.IndexOf("ABCP/"));
            string[] parts = r.Line.Split(new char[] { ' ' }, 3);
            r.Verb = parts.Length > 1 ? parts[1] : "";
            string target = parts.Length > 2 ? parts[2] : "";
            int q = target.IndexOf('?');
            r.Path = q == -1 ? target : target.Substring(0, q);
            if (q != -1)
            {
                foreach (string pair in target.Substring(q + 1).Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                        r.Query[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                }
            }

            while (!string.IsNullOrEmpty(line = ReadLine(s)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                    r.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            if (line == null)
                throw new IOException("Connection closed inside the headers.");

            string length;
            if (r.Headers.TryGetValue("Content-Length", out length))
            {
                int n = int.Parse(length);
                if (r.Headers.TryGetValue("Content-Type", out r.ContentType))
                    r.Data = ReadBytes(s, n);
                else
                    r.Text = ReadChars(s, n);
            }
            return r;
        }

        private static string ReadLine(Stream s)
        {
            List<byte> bytes = new List<byte>();
            int b;
            while ((b = s.ReadByte()) != '\n')
            {
                if (b == -1)
                {
                    if (bytes.Count == 0)
                        return null;
                    break;
                }
                bytes.Add((byte)b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
        }

        private static byte[] ReadBytes(Stream s, int n)
        {
            byte[] data = new byte[n];
            int done = 0;
            while (done < n)
            {
                int read = s.Read(data, done, n - done);
                if (read <= 0)
                    throw new IOException("Connection closed inside the body.");
                done += read;
            }
            return data;
        }

        private static string ReadChars(Stream s, int n)
        {
            Decoder decoder = Encoding.UTF8.GetDecoder();
            StringBuilder text = new StringBuilder(n);
            byte[] one = new byte[1];
            char[] chars = new char[2];
            while (text.Length < n)
            {
                int b = s.ReadByte();
                if (b == -1)
                    throw new IOException("Connection closed inside the body.");
                one[0] = (byte)b;
                text.Append(chars, 0, decoder.GetChars(one, 0, 1, chars, 0));
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// One reply: "ABCP/1.0 code text", "Content-Length:n", a blank line, then n bytes.
    /// Text bodies are Latin-1, which is how ABCPReply turns the bytes back into characters.
    /// An error reply carries its reason on the status line and no body.
    /// </summary>
    public class AbcpReply
    {
        public static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        public int Status;
        public string Text;
        public byte[] Body = new byte[0];

        public static AbcpReply Ok(string body)
        {
            AbcpReply r = new AbcpReply();
            r.Status = 200;
            r.Text = "OK";
            r.Body = Latin1.GetBytes(body ?? "");
            return r;
        }

        public static AbcpReply Ok(byte[] data)
        {
            AbcpReply r = Ok("");
            r.Body = data;
            return r;
        }

        public static AbcpReply Error(int status, string reason)
        {
            AbcpReply r = new AbcpReply();
            r.Status = status;
            r.Text = reason.Replace('\n', ' ');
            return r;
        }

        public void Write(Stream s)
        {
            byte[] head = Latin1.GetBytes("ABCP/1.0 " + Status + " " + Text + "\nContent-Length:" + Body.Length + "\n\n");
            s.Write(head, 0, head.Length);
            s.Write(Body, 0, Body.Length);
            s.Flush();
        }
    }
}
