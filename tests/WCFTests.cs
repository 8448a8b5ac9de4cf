/*
 * NUnit tests for the WCF client layer: uploads and lookups through WCFClient, event delivery from
 * the shared Callback instance, the encrypted login file written by Serializer, and
 * DataloggerClient's permission checks and background paging. Two tests use a RecordedService,
 * which supplies the clients through Proxy and Client and whose Calls list is read to count and
 * inspect the queries a client sent. Private fields of Serializer and DataloggerClient are reached
 * by reflection to build inputs that the public calls do not produce.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using Joy.TagDefinition;
using Joy.TagDefinition.Client.data;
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
            using (RecordedService service = new RecordedService())
            {
                WCFClient client = service.Proxy;
                DateTime date = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);
                // The payload begins with the gzip header bytes. The sequence is sent as the
                // string "7" and looked up below as the integer 7, so the test also checks that
                // the two forms match.
                client.InsertFile_M(new byte[] { 0x1f, 0x8b, 1, 2 }, "Shearer", "7LS", "S42", date, "7", "3");
                Assert.IsTrue(client.FileExist_M("Shearer", "7LS", "S42", date));
                Assert.IsTrue(client.FileSeqExist("Shearer", "7LS", "S42", 7));
                // A later date and an unused sequence must both miss, so a lookup cannot succeed
                // just because some file was stored.
                Assert.IsFalse(client.FileExist_M("Shearer", "7LS", "S42", date.AddDays(1)));
                Assert.IsFalse(client.FileSeqExist("Shearer", "7LS", "S42", 8));
                Assert.DoesNotThrow(() => client.Logout());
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

            // Notifying while no handler is subscribed must not throw.
            Assert.DoesNotThrow(() => Callback.Instance.Notify("Shearer", "7LS", "S42", date, "7", "0007.gz"));
            Callback.Instance.MyFileCallback += onFile;
            Callback.Instance.MyTagCallback += onTag;
            // Callback.Instance is shared by every test, so the handlers are removed in finally
            // even if a notification throws.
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
            // NUnit compares the arrays element by element, so each argument must arrive unchanged
            // and in its original position.
            Assert.AreEqual(new object[] { "Shearer", "7LS", "S42", date, "7", "0007.gz" }, file);
            Assert.AreEqual(new object[] { "Miner", "12CM", "M1" }, tag);
        }

        /// <summary>
        /// A serializable type that differs from the stored login object. It is written with the
        /// same encryption to check that deserialization rejects it.
        /// </summary>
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
                // The Key and IV are copied from Serializer's private static fields, so the file
                // decrypts exactly as a stored login would and only the serialized type differs.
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
                // Decryption succeeds here, so the SerializationException can only come from
                // rejecting OtherType.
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
            // Keeps the finalizer from running for this client after the test drops it.
            GC.SuppressFinalize(client);
            // Role is private. Forcing it to NoAccess makes each call below throw a LoginException
            // whose message must name the refused method.
            typeof(DataloggerClient).GetField("Role", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(client, (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.NoAccess);

            StringAssert.Contains("SetConfig function", Assert.Throws<LoginException>(() => client.SetConfig("")).Message);
            StringAssert.Contains("GetConfig function", Assert.Throws<LoginException>(() => client.GetConfig(Guid.Empty)).Message);
            StringAssert.Contains("UploadPeers_M function", Assert.Throws<LoginException>(() => client.UploadPeers_M(new byte[0], "", "", "")).Message);

            // a malformed address leaves no channel factory to close
            Assert.DoesNotThrow(() => new DataloggerClient("bad host:18000", "", "").CloseConnection());
        }

        [Test]
        public void DataloggerClientFetchesInTheBackgroundInUtcUntilAnEmptyPage()
        {
            using (RecordedService service = new RecordedService())
            {
                DataloggerClient client = service.Client;
                // With the zone set to Other, times are read as Europe/Berlin local time. On 1
                // March 2026 Berlin is at UTC+1, so the 10:00 start must reach the service as
                // 09:00.
                client.WorkingTime = ClientConfiguration.TimeZoneType.Other;
                client.DefinedTimeZone = "Europe/Berlin";
                DateTime from = new DateTime(2026, 3, 1, 10, 0, 0);
                Machine machine = new Machine { Type = "Shearer", Model = "7LS", Serial = "S42" };
                List<TagDetails> tags = new List<TagDetails> { new TagDetails { TagName = "Speed" } };
                // Both a two-day span and a thirty-second span must stop after a single query that
                // returns an empty page.
                foreach (TimeSpan range in new[] { TimeSpan.FromDays(2), TimeSpan.FromSeconds(30) })
                {
                    // Calls accumulates across iterations, so it is cleared before each range.
                    service.Calls.Clear();
                    BlockingCollection<List<TagVariable>> pages = new BlockingCollection<List<TagVariable>>();
                    client.GetTagDataIntervalledAsync(from, from + range, machine, tags, 1000, pages.Add);
                    List<TagVariable> page;
                    Assert.IsTrue(pages.TryTake(out page, 5000), "no page for " + range);
                    Assert.IsEmpty(page);
                    // The pause gives the background fetch time to send any further query. Calls
                    // is then read under a lock because that thread may still be adding to it.
                    Thread.Sleep(300);
                    lock (service.Calls)
                    {
                        Assert.AreEqual(1, service.Calls.Count, "queries for " + range);
                        Assert.AreEqual(new DateTime(2026, 3, 1, 9, 0, 0), service.Calls[0].Args[0]);
                    }
                    // No second page may follow the empty one.
                    Assert.AreEqual(0, pages.Count);
                }
            }
        }
    }
}
