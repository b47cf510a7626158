// Stand-in for the ABCP activity server: the command line. "ActivityServer <port>" listens on
// 127.0.0.1:<port> until Ctrl-C or the process is ended.
using System;
using System.Threading;

namespace ActivityServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: ActivityServer <port>");
                return 1;
            }
            AbcpServer server = new AbcpServer();
            server.Start(port);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
