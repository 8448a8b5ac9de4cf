using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataLoggerForms;
using iTuner;
using NUnit.Framework;
using WCF;

namespace Tests
{
    /// <summary>
    /// The USBSync window's jobs, opened as Program opens it (run under xvfb-run).
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA), NonParallelizable]
    public class USBSyncTests
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        string root;
        string conf;

        [SetUp]
        public void SetUp()
        {
            root = Path.Combine(Path.GetTempPath(), "usbsync-" + Guid.NewGuid().ToString("N"));
            conf = Path.Combine(root, "conf") + "/";
            Directory.CreateDirectory(Path.Combine(root, "media"));
            Directory.CreateDirectory(conf);
            Environment.SetEnvironmentVariable("USB_MEDIA_ROOT", Path.Combine(root, "media"));
            typeof(USBSync).GetField("confpath", Any).SetValue(null, conf);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(root, true);
        }

        static T Get<T>(object form, string name)
        {
            return (T)typeof(USBSync).GetField(name, Any).GetValue(form);
        }

        static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.IsTrue(done(), "timed out");
        }

        static USBSync Open()
        {
            USBSync form = new USBSync();
            GC.SuppressFinalize(DataloggerClient.Instance);
            form.Show();
            PumpUntil(() => !Get<bool>(form, "busy") && Get<UsbManager>(form, "manager") != null);
            return form;
        }

        static void Close(USBSync form)
        {
            PumpUntil(() => !Get<bool>(form, "busy"));
            UsbManager manager = Get<UsbManager>(form, "manager");
            manager.StateChanged -= (UsbStateChangedEventHandler)Delegate.CreateDelegate(typeof(UsbStateChangedEventHandler), form, "DoStateChanged");
            form.Close();
            form.Dispose();
        }

        static string[] Rows(USBSync form)
        {
            return Get<ListView>(form, "lvwUSB").Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        [Test]
        public void StartListsEachDiskOrNoUsbFound()
        {
            USBSync form = Open();
            Assert.AreEqual(new[] { "No USB Found" }, Rows(form));
            Close(form);

            string a = Directory.CreateDirectory(Path.Combine(root, "media", "DISK_A")).FullName;
            string b = Directory.CreateDirectory(Path.Combine(root, "media", "DISK_B")).FullName;
            form = Open();
            string[] rows = Rows(form);
            Close(form);
            Assert.AreEqual(2, rows.Length);
            StringAssert.StartsWith(a + "|", rows[0]);
            StringAssert.EndsWith("|DISK_A", rows[0]);
            StringAssert.StartsWith(b + "|", rows[1]);
            StringAssert.EndsWith("|DISK_B", rows[1]);
        }

        [Test]
        public void DriveArrivalKeepsTheSelectedDiskSelected()
        {
            Directory.CreateDirectory(Path.Combine(root, "media", "DISK_A"));
            string b = Directory.CreateDirectory(Path.Combine(root, "media", "DISK_B")).FullName;
            USBSync form = Open();
            ListView usb = Get<ListView>(form, "lvwUSB");
            usb.Items[1].Selected = true;
            PumpUntil(() => !Get<bool>(form, "busy"));

            Directory.CreateDirectory(Path.Combine(root, "media", "DISK_C"));
            PumpUntil(() => usb.Items.Count == 3 && !Get<bool>(form, "busy"));
            string[] selected = usb.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            Close(form);
            Assert.AreEqual(new[] { b }, selected);
        }

        [Test]
        public void SettingsAndStoredLoginAreAppliedAtStart()
        {
            File.WriteAllText(conf + "config.ini", "Host=127.0.0.1\nPort=18123\nLogPath=/DATA/\nFileType=.txt\n");
            new Serializer().SerializeObject(conf + "user.dat", new ObjectToSerialize { Luser = new localuser("operator", "secret") });
            if (DataloggerClient.Instance != null)
                DataloggerClient.Instance.close();

            USBSync form = Open();
            Close(form);
            Assert.AreEqual("/DATA/", Get<string>(form, "LogSrcPath"));
            Assert.AreEqual(".txt", Get<string>(form, "File_Type"));
            ChannelFactory factory = (ChannelFactory)typeof(DataloggerClient).GetField("myChannelFactory", Any).GetValue(DataloggerClient.Instance);
            Assert.AreEqual("operator", factory.Credentials.UserName.UserName);
            Assert.AreEqual("secret", factory.Credentials.UserName.Password);
            Assert.AreEqual("net.tcp://127.0.0.1:18123/Service", factory.Endpoint.Address.Uri.ToString());
        }

        const string Header = "M_Type=Shearer\nM_Model=7LS\nM_Serial=S42\nUptime=1000\nOffset=0\nTimeZone=2\nSeq_num=7\n";

        static List<string> ReadLines(string file)
        {
            object form = FormatterServices.GetUninitializedObject(typeof(USBSync));
            return (List<string>)typeof(USBSync).GetMethod("ReadLines", Any).Invoke(form, new object[] { file });
        }

        [Test]
        public void HeaderLinesAreReadUpToTheFirstDataLine()
        {
            string plain = Path.Combine(root, "0007.log");
            File.WriteAllText(plain, Header + "10:00:01 tag value 1 2\nM_Type=Other\n");
            string gz = Path.Combine(root, "0007.gz");
            using (FileStream fs = File.Create(gz))
            using (GZipStream zip = new GZipStream(fs, CompressionMode.Compress))
            {
                byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(Header + "10:00:01 tag value 1 2\n");
                zip.Write(bytes, 0, bytes.Length);
            }
            string[] expected = Header.TrimEnd('\n').Split('\n');
            Assert.AreEqual(expected, ReadLines(plain).ToArray());
            Assert.AreEqual(expected, ReadLines(gz).ToArray());
        }

        [Test]
        public void CompressThenDecompressGivesTheOriginalBytes()
        {
            string plain = Path.Combine(root, "run.log");
            byte[] original = Encoding.UTF8.GetBytes(Header + string.Concat(Enumerable.Repeat("10:00:01 tag value 1 2\n", 500)));
            File.WriteAllBytes(plain, original);
            string packed = USBSync.Compress(plain);
            StringAssert.EndsWith("run.log.jlg", packed);
            byte[] back = (byte[])typeof(USBSync).GetMethod("Decompress", Any).Invoke(null, new object[] { File.ReadAllBytes(packed) });
            Assert.AreEqual(original, back);
        }
    }
}
