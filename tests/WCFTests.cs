using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.ServiceModel;
using NUnit.Framework;
using WCF;
using WCF.Exceptions;

namespace Tests
{
    [TestFixture]
    public class WCFTests
    {
        [Test]
        public void WCFClientUploadIsFoundByDateAndSequenceAndLogoutReturns()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "net.tcp://localhost:" + port + "/Service";
            ServiceHost host = DataLoggerService.DataLoggerService.Host(address);
            try
            {
                WCFClient client = new WCFClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress(address));
                DateTime date = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);
                client.InsertFile_M(new byte[] { 0x1f, 0x8b, 1, 2 }, "Shearer", "7LS", "S42", date, "7", "3");
                Assert.IsTrue(client.FileExist_M("Shearer", "7LS", "S42", date));
                Assert.IsTrue(client.FileSeqExist("Shearer", "7LS", "S42", 7));
                Assert.IsFalse(client.FileExist_M("Shearer", "7LS", "S42", date.AddDays(1)));
                Assert.IsFalse(client.FileSeqExist("Shearer", "7LS", "S42", 8));
                Assert.DoesNotThrow(() => client.Logout());
            }
            finally
            {
                host.Abort();
            }
        }

        [Test]
        public void CallbackPassesNotificationsToSubscribers()
        {
            object[] file = null;
            object[] tag = null;
            Callback.newFileCallback onFile = (t, m, s, d, q, f) => file = new object[] { t, m, s, d, q, f };
            Callback.newTagCallback onTag = (t, m, s) => tag = new object[] { t, m, s };
            DateTime date = new DateTime(2026, 3, 1);

            Assert.DoesNotThrow(() => Callback.Instance.Notify("Shearer", "7LS", "S42", date, "7", "0007.gz"));
            Callback.Instance.MyFileCallback += onFile;
            Callback.Instance.MyTagCallback += onTag;
            try
            {
                Callback.Instance.Notify("Shearer", "7LS", "S42", date, "7", "0007.gz");
                Callback.Instance.NewTagDef("Miner", "12CM", "M1");
            }
            finally
            {
                Callback.Instance.MyFileCallback -= onFile;
                Callback.Instance.MyTagCallback -= onTag;
            }
            Assert.AreEqual(new object[] { "Shearer", "7LS", "S42", date, "7", "0007.gz" }, file);
            Assert.AreEqual(new object[] { "Miner", "12CM", "M1" }, tag);
        }

        [Serializable]
        public class OtherType
        {
            public string Username = "intruder";
        }

        [Test]
        public void SerializerReadsBackTheStoredLoginAndRefusesOtherTypes()
        {
            string file = Path.GetTempFileName();
            try
            {
                new Serializer().SerializeObject(file, new ObjectToSerialize { Luser = new localuser("operator", "secret") });
                localuser user = new Serializer().DeSerializeObject(file).Luser;
                Assert.AreEqual("operator", user.Username);
                Assert.AreEqual("secret", user.Password);

                // the same encryption as a stored login, around another type
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
                TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider
                {
                    Key = (byte[])typeof(Serializer).GetField("KEY", flags).GetValue(null),
                    IV = (byte[])typeof(Serializer).GetField("IV", flags).GetValue(null)
                };
                using (FileStream fs = File.Open(file, FileMode.Create))
                using (CryptoStream cs = new CryptoStream(fs, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    new BinaryFormatter().Serialize(cs, new OtherType());
                }
                Assert.Throws<SerializationException>(() => new Serializer().DeSerializeObject(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Test]
        public void DataloggerClientRefusalNamesTheRefusedCall()
        {
            DataloggerClient client = new DataloggerClient("localhost:18000", "", "");
            GC.SuppressFinalize(client);
            typeof(DataloggerClient).GetField("Role", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(client, (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.NoAccess);

            StringAssert.Contains("SetConfig function", Assert.Throws<LoginException>(() => client.SetConfig("")).Message);
            StringAssert.Contains("GetConfig function", Assert.Throws<LoginException>(() => client.GetConfig(Guid.Empty)).Message);
            StringAssert.Contains("UploadPeers_M function", Assert.Throws<LoginException>(() => client.UploadPeers_M(new byte[0], "", "", "")).Message);
        }
    }
}
