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
using Call = Tests.RecordedService.Call;

namespace Tests
{
    /// <summary>
    /// The USBSync window, opened as Program opens it (run under xvfb-run).
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA), NonParallelizable]
    public class USBSyncTests
    {
        /// <summary>
        /// Reaches private and public, instance and static members alike, as the tests read the
        /// form's private fields and call its private methods.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        string root;
        string conf;

        [SetUp]
        public void SetUp()
        {
            // A new folder per test, so disks and config files from one test never reach the next.
            root = Path.Combine(Path.GetTempPath(), "usbsync-" + Guid.NewGuid().ToString("N"));
            // The trailing '/' lets file names be appended directly, as in conf + "config.ini".
            conf = Path.Combine(root, "conf") + "/";
            Directory.CreateDirectory(Path.Combine(root, "media"));
            Directory.CreateDirectory(conf);
            Environment.SetEnvironmentVariable("USB_MEDIA_ROOT", Path.Combine(root, "media"));
            // confpath is static, so it is set before any form is created.
            typeof(USBSync).GetField("confpath", Any).SetValue(null, conf);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(root, true);
        }

        static T Get<T>(object form, string name)
        {
            // A wrong field name makes GetField return null and this line throw
            // NullReferenceException; a wrong T throws InvalidCastException.
            return (T)typeof(USBSync).GetField(name, Any).GetValue(form);
        }

        static void PumpUntil(Func<bool> done)
        {
            // Calls DoEvents every 20 ms so callbacks posted to this thread, such as StateChanged,
            // can run. After 15 seconds it stops and fails the test with "timed out".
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
            // GC.SuppressFinalize keeps the finalizer of the client the form uses from ever
            // running.
            GC.SuppressFinalize(DataloggerClient.Instance);
            form.Show();
            // The window is ready once the start-up scan has cleared busy and the UsbManager
            // exists.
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
            // Each row becomes its subitem texts joined by '|', so the first part is the disk path
            // and the last the volume name.
            return Get<ListView>(form, "lvwUSB").Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        [Test]
        public void StartListsEachDiskOrNoUsbFound()
        {
            USBSync form = Open();
            // With an empty media folder the list holds only the placeholder row.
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
            // Selecting a row starts work in the form, so the test waits for it to settle before a
            // disk arrives.
            PumpUntil(() => !Get<bool>(form, "busy"));

            Directory.CreateDirectory(Path.Combine(root, "media", "DISK_C"));
            PumpUntil(() => usb.Items.Count == 3 && !Get<bool>(form, "busy"));
            string[] selected = usb.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            Close(form);
            // After the refresh, DISK_B's row, matched by its path text, must be the only one
            // selected.
            Assert.AreEqual(new[] { b }, selected);
        }

        [Test]
        public void SettingsAndStoredLoginAreAppliedAtStart()
        {
            // Host and Port are expected to make up the service address, and LogPath and FileType
            // to land in the form's fields.
            File.WriteAllText(conf + "config.ini", "Host=127.0.0.1\nPort=18123\nLogPath=/DATA/\nFileType=.txt\n");
            new Serializer().SerializeObject(conf + "user.dat", new ObjectToSerialize { Luser = new localuser("operator", "secret") });
            // Any client left by an earlier test is closed before the form starts with these
            // settings.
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

        /// <summary>
        /// Seven key=value header lines shared by the log tests below.
        /// </summary>
        const string Header = "M_Type=Shearer\nM_Model=7LS\nM_Serial=S42\nUptime=1000\nOffset=0\nTimeZone=2\nSeq_num=7\n";

        static List<string> ReadLines(string file)
        {
            // GetUninitializedObject skips the constructor, so ReadLines runs without a window or
            // a disk scan.
            object form = FormatterServices.GetUninitializedObject(typeof(USBSync));
            return (List<string>)typeof(USBSync).GetMethod("ReadLines", Any).Invoke(form, new object[] { file });
        }

        static void WriteGz(string file, string text)
        {
            using (FileStream fs = File.Create(file))
            using (GZipStream zip = new GZipStream(fs, CompressionMode.Compress))
            {
                // ISO-8859-1 writes each character as one byte.
                byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(text);
                zip.Write(bytes, 0, bytes.Length);
            }
        }

        [Test]
        public void SelectedDiskListsTheLogsTheServiceLacksAndSyncUploadsThem()
        {
            string logs = Directory.CreateDirectory(Path.Combine(root, "media", "DISK_A", "LOGS")).FullName;
            string machine = "M_Type=Shearer\nM_Model=7LS\nM_Serial=S42\nOffset=0\nTimeZone=2\n";
            string data = "10:00:01 tag value 1 2\n";
            // Same machine, Uptime 500 and Seq_num 5 as the file put into the service below, so
            // 0005.gz is expected to count as already stored.
            WriteGz(Path.Combine(logs, "0005.gz"), machine + "Uptime=500\nSeq_num=5\n" + data);
            // no Seq_num, and no number at the start of the name
            WriteGz(Path.Combine(logs, "run.gz"), machine + "Uptime=600\nM_Version=2\n" + data);
            File.WriteAllText(Path.Combine(logs, "0007.log"), Header + data);
            // no Seq_num, after a plain file that has one
            File.WriteAllText(Path.Combine(logs, "next.log"), machine + "Uptime=2000\nM_Version=2\n" + data);
            DateTime epoch = new DateTime(1970, 1, 1);

            USBSync form = Open();
            using (RecordedService service = new RecordedService())
            {
                // Replacing the form's wcfclient routes its calls to this service, where each is
                // recorded.
                typeof(USBSync).GetField("wcfclient", Any).SetValue(form, service.Client);
                // The test expects a file's date to be the epoch plus its Uptime seconds, so this
                // entry at 500 s matches 0005.gz.
                service.Proxy.InsertFile_M(new byte[] { 0x1f, 0x8b }, "Shearer", "7LS", "S42", epoch.AddSeconds(500), "5", "1");
                // Selecting the disk makes the form list the logs missing from the service; the
                // test waits for busy to clear.
                Get<ListView>(form, "lvwUSB").Items[0].Selected = true;
                PumpUntil(() => !Get<bool>(form, "busy"));
                ListView log = Get<ListView>(form, "lvwLog");
                // under Mono the name keeps the '/' that follows the mapped \LOGS\
                Assert.AreEqual(new[] { "0007.log", "next.log", "run.gz" }, log.Items.Cast<ListViewItem>().Select(i => i.Text.TrimStart('/')).OrderBy(n => n).ToArray());
                // one sequence a listed file, in the order of src: the .gz pass, then the plain one
                Assert.AreEqual(new[] { 0, 7, 0 }, Get<List<int>>(form, "LSeq").ToArray());

                // With cbxDelete checked, uploaded files are expected to be deleted, so only
                // 0005.gz stays on the disk.
                Get<CheckBox>(form, "cbxDelete").Checked = true;
                int before = service.Calls.Count;
                Get<Button>(form, "btnSync").PerformClick();
                PumpUntil(() => !Get<bool>(form, "busy"));
                Call[] calls;
                lock (service.Calls)
                    calls = service.Calls.Skip(before).ToArray();
                // the rescan after the upload does not ask the service on the window's thread
                Assert.IsFalse(calls.Any(c => c.Thread == Thread.CurrentThread.ManagedThreadId));
                object[][] sent = calls.Where(c => c.Name == "InsertFile_M").Select(c => c.Args).ToArray();
                // Dates sent are the epoch plus Uptime: run.gz 600, 0007.log 1000, next.log 2000,
                // in the .gz pass then the plain one.
                Assert.AreEqual(new[] { 600, 1000, 2000 }, sent.Select(a => (int)((DateTime)a[4] - epoch).TotalSeconds).ToArray());
                // run.gz has no Seq_num and sends "run", 0007.log sends 7, and next.log sends 0.
                Assert.AreEqual(new[] { "run", "7", "0" }, sent.Select(a => ((string)a[5]).TrimStart('/')).ToArray());
                // Each payload, including those of the plain .log files, must start with the gzip
                // bytes 0x1f 0x8b.
                Assert.IsTrue(sent.All(a => ((byte[])a[0])[0] == 0x1f && ((byte[])a[0])[1] == 0x8b), "gzip content");
                Assert.AreEqual(new[] { "0005.gz" }, Directory.GetFiles(logs).Select(Path.GetFileName).ToArray());
                // After the upload the rescan finds nothing missing and shows the placeholder row.
                Assert.AreEqual(new[] { "No Logfiles" }, log.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            }
            Close(form);
        }

        [Test]
        public void HeaderLinesAreReadUpToTheFirstDataLine()
        {
            string plain = Path.Combine(root, "0007.log");
            // The M_Type=Other line comes after the first data line, so it must not be returned.
            File.WriteAllText(plain, Header + "10:00:01 tag value 1 2\nM_Type=Other\n");
            string gz = Path.Combine(root, "0007.gz");
            WriteGz(gz, Header + "10:00:01 tag value 1 2\n");
            // The seven Header lines, from M_Type=Shearer to Seq_num=7, without the empty entry
            // after the final '\n'.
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
            // Compress returns the path of its output, expected to end in run.log.jlg.
            string packed = USBSync.Compress(plain);
            StringAssert.EndsWith("run.log.jlg", packed);
            // Decompress is private and static, so it is called by reflection with a null target
            // on the packed file's bytes.
            byte[] back = (byte[])typeof(USBSync).GetMethod("Decompress", Any).Invoke(null, new object[] { File.ReadAllBytes(packed) });
            Assert.AreEqual(original, back);
        }
    }
}
