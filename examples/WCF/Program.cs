using System;
using System.IO;
using System.ServiceModel;
using WCF;

namespace WCFExample
{
    /// <summary>
    /// Uploads a gzip log file to the datalogger service and asks it back, then stores a login
    /// and reads it again.
    /// Usage: WCFExample.exe file.gz type model serial [host:port]
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("Usage: WCFExample.exe file.gz type model serial [host:port]");
                return;
            }
            string address = args.Length > 4 ? args[4] : "localhost:18000";
            DateTime date = File.GetLastWriteTimeUtc(args[0]);

            WCFClient client = new WCFClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + address + "/Service"));
            client.InsertFile_M(File.ReadAllBytes(args[0]), args[1], args[2], args[3], date, "1", "1");
            Console.WriteLine("FileExist_M: " + client.FileExist_M(args[1], args[2], args[3], date));
            Console.WriteLine("GetDirT: " + string.Join(", ", client.GetDirT()));
            client.Close();

            string userfile = Path.GetTempFileName();
            new Serializer().SerializeObject(userfile, new ObjectToSerialize { Luser = new localuser("operator", "secret") });
            Console.WriteLine("Stored login: " + new Serializer().DeSerializeObject(userfile).Luser.Username);
            File.Delete(userfile);
        }
    }
}
