using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;
using WCF;

namespace Tests
{
    /// <summary>
    /// The datalogger service stand-in, hosted on a free port without security, with a
    /// DataloggerClient whose calls reach it through WCFClient. Each call the client makes is
    /// recorded with its arguments and the thread it was made on.
    /// </summary>
    public class RecordedService : RealProxy, IDisposable
    {
        public class Call
        {
            public string Name;
            public object[] Args;
            public int Thread;
        }

        readonly ServiceHost host;
        public readonly WCFClient Proxy;
        public readonly DataloggerClient Client;
        public readonly List<Call> Calls = new List<Call>();

        public RecordedService() : base(typeof(IDataLoggerService))
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "net.tcp://localhost:" + port + "/Service";
            host = DataLoggerService.DataLoggerService.Host(address);
            Proxy = new WCFClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress(address));
            // Mono's WCF has no secure binding, so the client keeps no channel of its own
            Client = new DataloggerClient("localhost:" + port, "", "");
            GC.SuppressFinalize(Client);
            typeof(DataloggerClient).GetField("client", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Client, GetTransparentProxy());
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            lock (Calls)
                Calls.Add(new Call { Name = call.MethodName, Args = call.Args, Thread = System.Threading.Thread.CurrentThread.ManagedThreadId });
            try
            {
                return new ReturnMessage(call.MethodBase.Invoke(Proxy, call.Args), null, 0, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }

        public void Dispose()
        {
            host.Abort();
        }
    }
}
