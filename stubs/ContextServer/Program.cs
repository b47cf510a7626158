// Stand-in for the SCAP context server: the command line. "ContextServer <port> [entities.xml]" listens on
// 127.0.0.1:<port>, holding the entities of the file (<entities><entity id type><item name>value</item>...)
// until Ctrl-C or the process is ended.
using System;
using System.Threading;
using System.Xml.Linq;

namespace ContextServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: ContextServer <port> [entities.xml]");
                return 1;
            }
            ScapServer server = new ScapServer();
            if (args.Length > 1)
                foreach (XElement e in XDocument.Load(args[1]).Root.Elements("entity"))
                {
                    server.Put((string)e.Attribute("id"), (string)e.Attribute("type"));
                    foreach (XElement item in e.Elements("item"))
                        server.SetItem((string)e.Attribute("id"), (string)item.Attribute("name"), item.Value);
                }
            server.Start(port);
            Console.WriteLine("SCAP context server listening on 127.0.0.1:" + server.Port);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
