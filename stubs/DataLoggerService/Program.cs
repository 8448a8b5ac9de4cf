// Stand-in for the datalogger service: hosts DataLoggerService without security at
// net.tcp://localhost:PORT/Service (PORT from the first argument, 18000 by default).
using System;
using System.ServiceModel;
using System.Threading;

namespace DataLoggerService
{
    class Program
    {
        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "18000";
            ServiceHost host = DataLoggerService.Host("net.tcp://localhost:" + port + "/Service");
            Console.WriteLine("Datalogger service stand-in at net.tcp://localhost:" + port + "/Service, Ctrl+C stops it");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
