// Stand-in for the retired MSN Live Search SOAP service: runs LiveSearchServer until Enter is pressed
// (or forever without a console).  Usage: LiveSearch.exe [port] [image folder]
using System;
using System.IO;
using System.Threading;

namespace LiveSearch
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? Int32.Parse(args[0]) : 8090;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LiveSearchImages");
            LiveSearchServer server = new LiveSearchServer(port, Path.GetFullPath(folder));
            server.Start();
            Console.WriteLine("Live Search stand-in at " + server.ServiceUrl + " serving " + folder);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
