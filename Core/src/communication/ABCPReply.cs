using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

using log4net;

namespace Core.solmeren.communication
{
    public class ABCPReply
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ABCPReply));

        public enum STATUS_CODE
        {
            OK = 200,
            BAD_REQUEST = 400,
            FORBIDDEN = 403,
            NOT_FOUND = 404,
            INTERNAL_SERVER_ERROR = 500,
            SERVICE_UNAVAILABLE = 503
        }

        public int statuscode;
        public String response_msg;
        public byte[] data;

        private Hashtable headers;
        
        // Constructor
        public ABCPReply(Stream s)
        {
            this.headers = new Hashtable();
                        
            // Reads Status Line
            String status = "";
            while (status.IndexOf("ABCP/") == -1) //Cheesy way to discard unnecessary stuff that goes before the message
            {
                status = readStringLine(s);
            }

            Regex pattern = new Regex("ABCP/1.0 ([0-9]+) (.*)");
            Match match = pattern.Match(status);

            if (!match.Success)
            {
                throw new ABCPException(STATUS_CODE.INTERNAL_SERVER_ERROR, "Status was not correctly formatted.");
            }
            statuscode = Convert.ToInt32(match.Groups[1].Value);
            if (statuscode != 200)
            {
                throw new ABCPException(this.getStatusCode(), "Server responded with " + this.getStatusCode());
            }

            //Reads Headers
            String hdrs;
            int marker;
            for (hdrs = readStringLine(s); hdrs != "";
                hdrs = readStringLine(s))
            {
                marker = hdrs.IndexOf(":");
                if (marker < 0)
                    continue;
                this.headers[hdrs.Substring(0, marker).Trim()] = hdrs.Substring(marker + 1, hdrs.Length - marker - 1).Trim();
            }

            // Reserved for CONTENT
            int contentlength = int.Parse((String)headers["Content-Length"]);
            if (contentlength < 0)
            {
                throw new ABCPException(STATUS_CODE.INTERNAL_SERVER_ERROR, "Content-Length was not correctly formatted.");
            }

            //Gets the rest
            byte[] _data = new byte[0];
            if (contentlength > 0)
            {
                _data = readBinarySize(s, contentlength);
            }
            this.data = _data;

            try
            {
                char[] str_end = new char[_data.Length];
                for (int j = 0; j < _data.Length; ++j)
                    str_end[j] = (char)_data[j];
                this.response_msg = new String(str_end);

                this.response_msg = this.response_msg.Trim();

            }
            catch (Exception)
            {
                response_msg ="";
            }

        }

        /**
         * This constructor is used mainly for TutorManager requests, it builds a 
         * sub set of a Reply
         **/
        public ABCPReply(String reply)
        {
            MemoryStream temp = new MemoryStream();
            StreamWriter writer = new StreamWriter(temp);
            writer.Write(reply);
            writer.Flush();
            temp.Position = 0;

            ABCPReply response = new ABCPReply(temp);

            this.statuscode = (int)response.getStatusCode();
            this.response_msg = response.getResponseMessage();
            this.data = response.getData();

        }

        /**
         * An empty constructor
         **/
        public ABCPReply() { }

        // Methods
        public ABCPReply.STATUS_CODE getStatusCode()
        {
            return (ABCPReply.STATUS_CODE)statuscode;
        }

        public String getResponseMessage()
        {
            return response_msg;
        }

        public byte[] getData()
        {
            return data;
        }

        public override string ToString()
        {
            return response_msg;
        }

        //This method is used to read header lines
        private String readStringLine(Stream s)
        {

            String line = "";

            int c = ' ';
            while (c != '\n')
            {
                if ((c = s.ReadByte()) == -1)
                    throw new IOException("Stream closed before the end of the line.");
                line = line + (char)c;
            }
            
            return line.Trim();
        }

        private byte[] readBinaryLine(Stream s)
        {
            int initial_size = 1000000;
            byte[] buffer = new byte[initial_size];

            byte c = 0;
            int count = 0;
            BufferedStream bs = new BufferedStream(s);
            while (c != '\n' && bs.Length > 0)
            {
                c = (byte)bs.ReadByte();
                buffer[count] = c;
                count++;
                if (count == buffer.Length)
                {
                    byte[] larger_buffer = new byte[count * 2];
                    buffer.CopyTo(larger_buffer, 0);
                    buffer = larger_buffer;
                }
            }
            return buffer;
        }

        private byte[] readBinarySize(Stream s, int size)
        {
            int bufferSize = size;
            MemoryStream download = new MemoryStream();
            int c = 0;
            int count = 0;
            while (count < bufferSize)
            {
                c = s.ReadByte();
                if (c == -1)
                {
                    break;
                }
                download.WriteByte((byte)c);
                count++;
            }
            return download.ToArray();
        }

    }
}
