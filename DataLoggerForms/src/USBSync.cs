/*
 * Scans a USB drive or a chosen folder for device log files, lists the ones the data logger server
 * does not already hold, and uploads them on request. A BackgroundWorker started from the
 * constructor lists the USB disks and then subscribes to disk state changes. Picking a drive or a
 * folder starts getLogs or getFolderLogs on a new thread; these read each file's header through
 * ReadLines, ask the server whether it already has the file, and fill four parallel lists (src,
 * Data, LDate, LSeq) on the UI thread. btnSync_Click runs saveLogs on another thread, which walks
 * those lists, compresses plain files with Compress, sends each one through the client and then
 * rescans. The busy flag stops DoStateChanged from redrawing the drive list during a scan or sync,
 * and running, cleared on close, lets the worker and the scans stop before touching the form
 * again.
 */
using iTuner;
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Management;
using System.Collections.Generic;
using System.Linq;
using Joy.TagDefinition.Client;
using System.Threading;
using WCF;
using System.ComponentModel;


namespace DataLoggerForms
{
    public partial class USBSync : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set while a listing, scan or sync is running, and DoStateChanged skips redrawing while
        /// it is true. It is cleared by bw_RunWorkerCompleted and at the end of getLogs and
        /// getFolderLogs.
        /// </summary>
        bool busy = false;
        /// <summary>
        /// Created by bw_DoWork. Its disks list feeds both the first listing and DoStateChanged,
        /// which this object later raises.
        /// </summary>
        private UsbManager manager;
        /// <summary>
        /// Relative log folder on a USB drive, appended to the drive row's text in getLogs;
        /// readconfig may replace it.
        /// </summary>
        private string LogSrcPath = "\\LOGS\\";
        /// <summary>
        /// Time of the most recently parsed header, overwritten for each file; for a listed file
        /// its value is copied into LDate.
        /// </summary>
        private DateTime Update;
        /// <summary>
        /// src, Data, LDate and LSeq are parallel lists: index i in each describes the same file.
        /// Each scan replaces all four and adds to them together inside one Invoke, and saveLogs
        /// reads them by the same index.
        /// </summary>
        private List<string> src = new List<string>();
        /// <summary>
        /// Each entry is "type;model;serial;sequence;version;gz", or ends in ";log" for plain
        /// files. saveLogs splits it on ';' and uses fields 0 to 4, so a header value containing
        /// ';' would shift those fields.
        /// </summary>
        private List<string> Data = new List<string>();
        private List<DateTime> LDate = new List<DateTime>();
        /// <summary>
        /// Sequence number as an int, or 0 when M_Sequence does not parse.
        /// </summary>
        private List<int> LSeq = new List<int>();
        /// <summary>
        /// Extension of plain log files, searched in the second pass of each scan; FileType in
        /// config.ini replaces it.
        /// </summary>
        private string File_Type=".log";
        /// <summary>
        /// Name of the last chosen drive, or the folder path after button1_Click; DoStateChanged
        /// reselects the disk row whose name matches it.
        /// </summary>
        private string SelectedUsb = "";
        /// <summary>
        /// Runs bw_DoWork once, from the constructor, to fill the drive list off the UI thread.
        /// </summary>
        BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Server client shared by the scans and saveLogs; every existence check and upload goes
        /// through it.
        /// </summary>
        DataloggerClient wcfclient;

        /// <summary>
        /// Folder holding config.ini, user.dat and the Temp_files folder used by Compress. It
        /// already ends with a backslash, so file names are appended directly.
        /// </summary>
        static string confpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Contoso\\Datalogger\\";
        /// <summary>
        /// Together with Host this gives the client address "localhost:18000" unless config.ini
        /// sets Port or Host.
        /// </summary>
        string Port = "18000";
        string Host = "localhost";
        private string Langfile = "";
        /// <summary>
        /// Cleared by USBSync_FormClosing; bw_DoWork and both scans check it before they touch the
        /// form again.
        /// </summary>
        bool running = true;

        public USBSync()
        {
            InitializeComponent();
            // The config is read before the client is created, so a Host or Port from config.ini
            // goes into the address below.
            if (File.Exists(confpath + "config.ini"))
                readconfig(confpath + "config.ini");
            // A client is built only when none exists yet; otherwise the existing instance is
            // reused with its own address and credentials.
            if (DataloggerClient.Instance == null)
            {
                // Empty credentials are used when user.dat is absent.
                localuser user = new localuser("", "");
                if (File.Exists(confpath + "user.dat"))
                    user = new Serializer().DeSerializeObject(confpath + "user.dat").Luser;
                // The new object is not kept here; wcfclient is read from
                // DataloggerClient.Instance just below.
                new DataloggerClient(Host + ":" + Port, user.Username, user.Password);
            }
            // Stays set until bw_RunWorkerCompleted clears it after the first listing.
            busy = true;
            wcfclient = DataloggerClient.Instance;
            btnSync.Enabled = false;
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // The worker reaches the form through Invoke, which needs the window handle.
            CreateHandle();
            // Must come after CreateHandle, because bw_DoWork reaches the form through Invoke.
            RunBackThread();
        }
        private void RunBackThread()
        {
            // Keeps the worker from being started twice, since RunWorkerAsync throws while it is
            // already busy.
            if (bw.IsBusy != true)
            {
                // lvwUSB stays disabled until bw_RunWorkerCompleted, so no drive can be picked
                // while the list is being built.
                lvwUSB.Enabled = false;
                bw.RunWorkerAsync();
            }
        }
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so every form access below goes through Invoke.
            manager = new UsbManager();
            manager.GetAvailableDisks();
            // If the form started closing during disk enumeration, the thread stops here before
            // any Invoke.
            if (!running)
                Thread.CurrentThread.Abort();
            // With disks present the list is cleared for fresh rows; with none, a single "No USB
            // Found" row is shown, which lvwUSB_SelectedIndexChanged recognises by its text and
            // ignores.
            if (manager.disks.Count > 0)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    lvwUSB.Items.Clear();
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    lvwUSB.Items.Add("No USB Found");
                    lvwLog.Items.Clear();
                }));
            }
            foreach (UsbDisk disk in manager.disks)
            {
                // Cell order matches lvwUSB's columns Drive, Serial and Name. The first cell,
                // disk.Name, becomes the item Text that getLogs uses as the drive prefix.
                string[] temp ={ disk.Name, disk.Serial,disk.Volume };
                // temp is declared inside the loop, so each delegate captures its own array rather
                // than the last one.
                this.Invoke(new MethodInvoker(delegate
                    {
                        lvwUSB.Items.Add(new ListViewItem(temp));
                    }));
            }
            this.Invoke(new MethodInvoker(delegate
            {
                // The handler is attached on the UI thread after the first fill, so DoStateChanged
                // only handles changes that come after the initial listing.
                manager.StateChanged += new UsbStateChangedEventHandler(DoStateChanged);
            }));
        }
        /// <summary>
        /// Runs once bw_DoWork finishes. It re-enables drive selection and clears busy, so later
        /// disk changes refresh the list.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lvwUSB.Enabled = true;
            busy = false;
        }
        private void lvwUSB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection change empties the file list, including a deselect. Only a single
            // selected real drive row starts a scan.
            lvwLog.Items.Clear();
            if (lvwUSB.SelectedItems.Count == 1)
            {
                // Skips the row added when no disk is present.
                if (lvwUSB.SelectedItems[0].Text != "No USB Found")
                {
                    busy = true;
                    // Remembered so that DoStateChanged can reselect this drive after the list is
                    // rebuilt.
                    SelectedUsb = lvwUSB.SelectedItems[0].Text;
                    btnSync.Enabled = false;
                    btnSync.Enabled = false;
                    lvwUSB.Enabled = false;
                    // getLogs runs on its own thread and re-enables btnSync and lvwUSB when it
                    // finishes.
                    Thread log = new Thread(getLogs);
                    log.Start();
                }
            }
        }

        /// <summary>
        /// Rebuilds the drive list on each state change reported by manager, unless busy is set by
        /// a listing, scan or sync.
        /// </summary>
        void DoStateChanged(UsbStateChangedEventArgs e)
        {
            if (!busy)
            {
                lvwUSB.Items.Clear();
                if (manager.disks.Count > 0)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        lvwUSB.Items.Clear();
                    }));
                }
                else
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        lvwUSB.Items.Add("No USB Found");
                        lvwLog.Items.Clear();
                    }));
                }
                foreach (UsbDisk disk in manager.disks)
                {
                    string[] temp ={ disk.Name, disk.Serial,disk.Volume };
                    lvwUSB.Items.Add(new ListViewItem(temp));
                    // Selecting the row whose name equals SelectedUsb raises SelectedIndexChanged,
                    // which clears lvwLog and starts a new getLogs scan of that drive.
                    if (SelectedUsb == disk.Name) lvwUSB.Items[lvwUSB.Items.Count - 1].Selected = true;
                }
            }
        }
        /// <summary>
        /// Inflates a whole gzip buffer in memory, reading chunks until Read returns 0; a
        /// 10,000-byte result could arrive as reads of 4096, 4096 and 1808 bytes, then 0. Input
        /// that is not gzip makes GZipStream throw, and ReadLines passes that on to the per-file
        /// catch in the scans.
        /// </summary>
        static byte[] Decompress(byte[] gzip)
        {
            using (System.IO.Compression.GZipStream stream = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(gzip),
                System.IO.Compression.CompressionMode.Decompress))
            {
                const int size = 4096;
                byte[] buffer = new byte[size];
                using (System.IO.MemoryStream memory = new System.IO.MemoryStream())
                {
                    int count = 0;
                    do
                    {
                        count = stream.Read(buffer, 0, size);
                        if (count > 0)
                        {
                            memory.Write(buffer, 0, count);
                        }
                    }
                    while (count > 0);
                    return memory.ToArray();
                }

            }
        }
        // Compresses the given file into the temp folder as a .jlg file
        public static string Compress(string file)
        {
            FileInfo fileToCompress = new FileInfo(file);
            // Temp_files is created on first use.
            if (!Directory.Exists(confpath + @"\Temp_files"))
            {
                Directory.CreateDirectory(confpath + @"\Temp_files");
            }
            using (FileStream originalFileStream = fileToCompress.OpenRead())
            {
                // The output name is the source name plus ".jlg", so "a.log" becomes "a.log.jlg";
                // File.Create overwrites an earlier temp file with that name.
                using (FileStream compressedFileStream = File.Create(confpath + @"\Temp_files\" + fileToCompress.Name + ".jlg"))
                {
                    using (GZipStream compressionStream = new GZipStream(compressedFileStream,
                       CompressionMode.Compress))
                    {
                        originalFileStream.CopyTo(compressionStream);

                        Console.WriteLine("Compressed {0} from {1} to {2} bytes.",
                            fileToCompress.Name, fileToCompress.Length.ToString(), compressedFileStream.Length.ToString());
                    }
                }
            }
            // saveLogs compares this returned path with the source path to decide whether to
            // delete the temp file after sending.
            return confpath + @"\Temp_files\" + fileToCompress.Name + ".jlg";
        }
        private void getLogs()
        {
            // Runs on its own thread, so all control access goes through Invoke.
            this.Invoke(new MethodInvoker(delegate
                {
                    btnSync.Enabled = false;
                    lblStatus.Visible = true;
                    pgbSync.Visible = true;
                }));
            string drive = "";
            this.Invoke(new MethodInvoker(delegate
            {
                // Read on the UI thread. Callers start this only while a USB row is selected, and
                // its text is used as the drive prefix.
                drive = lvwUSB.SelectedItems[0].Text;
            }));
            // These are declared once per scan, so a key missing from one file's header keeps the
            // value read from an earlier file. Only M_Sequence is reset per file.
            string M_Type = "";
            string M_Model = "";
            string M_Serial = "";
            string Uptime = "0";
            string Offset = "0";
            string Timezone = "0";
            string M_Sequence = "0";
            string M_Version = "0";
            // Fresh lists replace the old ones, so entries from an earlier scan cannot reach the
            // next sync. The Invokes below add to these on the UI thread.
            src = new List<string>();
            Data = new List<string>();
            LDate = new List<DateTime>();
            LSeq = new List<int>();
            try
            {
                // First pass: compressed logs. Both patterns are merged and sorted by full path,
                // so a.gz, a.jlg and b.gz come in that order. If the folder is missing, GetFiles
                // throws and the outer catch moves straight on to the plain-file pass.
                string[] dirs = System.IO.Directory.GetFiles(drive + LogSrcPath, "*.gz");
                string[] dirs2 = System.IO.Directory.GetFiles(drive + LogSrcPath, "*.jlg");
                dirs = dirs.Concat(dirs2).ToArray();
                Array.Sort(dirs);
                foreach (string x in dirs)
                {
                    // Only the sequence is reset for each file, so a file without Seq_num falls
                    // back to its own name below.
                    M_Sequence = "0";
                    this.Invoke(new MethodInvoker(delegate
                        {
                            lblStatus.Text = "Reading file" + x;
                        }));
                    try
                    {
                        int lines = 0;
                        // Gets only the header lines. A file that fails to read or decompress
                        // throws into the catch at the end of this iteration and is skipped.
                        List<string> Log = ReadLines(x);
                        if (Log.Count > 0)
                        {
                            foreach (string WLine in Log)
                            {
                                // The key is the text before the first '=' and the value is the
                                // text between the first and second '=', so "M_Serial=A=B" stores
                                // "A". A recognised key with no '=' throws on result[1] and drops
                                // the file. Unknown keys and empty lines are ignored.
                                string[] result = WLine.Split('=');
                                switch (result[0])
                                {
                                    case "M_Type":
                                        M_Type = result[1];
                                        lines++;
                                        break;
                                    case "M_Model":
                                        M_Model = result[1];
                                        lines++;
                                        break;
                                    case "M_Serial":
                                        M_Serial = result[1];
                                        lines++;
                                        break;
                                    case "Uptime":
                                        Uptime = result[1];
                                        lines++;
                                        break;
                                    case "Offset":
                                        Offset = result[1];
                                        lines++;
                                        break;
                                    case "TimeZone":
                                        Timezone = result[1];
                                        lines++;
                                        break;
                                    case "M_Version":
                                        M_Version = result[1];
                                        lines++;
                                        break;
                                    case "Seq_num":
                                        M_Sequence = result[1];
                                        lines++;
                                        break;
                                }
                            }
                            // At least six recognised key lines are needed. A repeated key counts
                            // each time, so six copies of M_Type would also pass.
                            if (lines > 5)
                            {
                                Update = new System.DateTime(621355968000000000 + (long)(Convert.ToDouble(Uptime) * TimeSpan.TicksPerSecond + Convert.ToDouble(Offset) * TimeSpan.TicksPerSecond));
                                // Only the displayed date is shifted by TimeZone hours; Update
                                // itself goes to the server and into LDate. With TimeZone "2", an
                                // Update of 10:00 shows as 12:00.
                                DateTime UTCUpdate = Update.AddHours(Convert.ToDouble(Timezone));
                                // The file name is the text after the last backslash.
                                string[] name = x.Split('\\');
                                string new_name = name[name.Count() - 1];
                                // With no Seq_num, the leading part of the file name is used:
                                // "0042_unit.gz" gives "0042_unit", then "0042", then "0042"
                                // again, which LSeq later parses to 42.
                                if (M_Sequence == "0")
                                {
                                    M_Sequence = new_name.Split('.')[0].Split('_')[0].Split(' ')[0];
                                }
                                // Files the server already has for this type, model, serial and
                                // time are left out of the view and of the sync lists.
                                if (!wcfclient.FileExist_M(M_Type, M_Model, M_Serial, Update))
                                {
                                    this.Invoke(new MethodInvoker(delegate
                                    {
                                        // Cells follow lvwLog's columns: file name, machine type,
                                        // model, serial, date. In a .NET custom format, '/' is
                                        // replaced by the culture's date separator.
                                        string[] rowdata = { new_name, M_Type, M_Model, M_Serial, UTCUpdate.ToString("yyyy/MM/dd HH:mm") };
                                        // Inserting at 0 puts the last sorted file on top, so row
                                        // order in lvwLog is the reverse of index order in src.
                                        lvwLog.Items.Insert(0, new ListViewItem(rowdata));
                                        // The last field records the pass: ";gz" for compressed
                                        // files and ";log" for plain ones.
                                        Data.Add(M_Type + ";" + M_Model + ";" + M_Serial + ";" + M_Sequence + ";" + M_Version + ";gz");
                                        LDate.Add(Update);
                                        try
                                        {
                                            // A non-numeric sequence such as "unit" is stored as
                                            // 0.
                                            LSeq.Add(Convert.ToInt32(M_Sequence));
                                        }
                                        catch
                                        {
                                            LSeq.Add(0);
                                        }
                                        src.Add(x);
                                    }));
                                }
                            }
                        }
                    }
                    catch (Exception te)
                    {
                        // Per-file errors are only written to the console, and scanning goes on
                        // with the next file.
                        Console.WriteLine("CatCH" + te.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            try
            {
                // Second pass: plain files matching File_Type. Header values left from the
                // compressed pass still carry over into files that lack those keys.
                string[] dirs = System.IO.Directory.GetFiles(drive + LogSrcPath, "*" + File_Type);
                Array.Sort(dirs);
                foreach (string x in dirs)
                {
                    // Unlike the first pass, no file-name fallback follows, so a plain file
                    // without Seq_num keeps "0" and gets LSeq 0.
                    M_Sequence = "0";
                    this.Invoke(new MethodInvoker(delegate
                        {
                            lblStatus.Text = "Reading File" + x;
                        }));
                    try
                    {
                        int lines = 0;
                        List<string> Log = ReadLines(x);
                        if (Log.Count > 0)
                        {
                            
                            foreach (string WLine in Log)
                            {
                                string[] result = WLine.Split('=');
                                switch (result[0])
                                {
                                    case "M_Type":
                                        M_Type = result[1];
                                        lines++;
                                        break;
                                    case "M_Model":
                                        M_Model = result[1];
                                        lines++;
                                        break;
                                    case "M_Serial":
                                        M_Serial = result[1];
                                        lines++;
                                        break;
                                    case "Uptime":
                                        Uptime = result[1];
                                        lines++;
                                        break;
                                    case "Offset":
                                        Offset = result[1];
                                        lines++;
                                        break;
                                    case "TimeZone":
                                        Timezone = result[1];
                                        lines++;
                                        break;
                                    case "M_Version":
                                        M_Version = result[1];
                                        lines++;
                                        break;
                                    case "Seq_num":
                                        M_Sequence = result[1];
                                        lines++;
                                        break;
                                }
                            }
                            if (lines > 5)
                            {
                                Update = new System.DateTime(621355968000000000 + (long)(Convert.ToDouble(Uptime) * TimeSpan.TicksPerSecond + Convert.ToDouble(Offset) * TimeSpan.TicksPerSecond));
                                DateTime UTCUpdate = Update.AddHours(Convert.ToDouble(Timezone));
                                string[] name = x.Split('\\');
                                string new_name = name[name.Count() - 1];
                                if (!wcfclient.FileExist_M(M_Type, M_Model, M_Serial, Update))
                                {
                                    this.Invoke(new MethodInvoker(delegate
                                        {
                                            string[] rowdata = { new_name, M_Type, M_Model, M_Serial, UTCUpdate.ToString("yyyy/MM/dd HH:mm") };
                                            lvwLog.Items.Insert(0, new ListViewItem(rowdata));
                                            Data.Add(M_Type + ";" + M_Model + ";" + M_Serial + ";" + M_Sequence + ";" + M_Version + ";log");
                                            LDate.Add(Update);
                                            try
                                            {
                                                LSeq.Add(Convert.ToInt32(M_Sequence));
                                            }
                                            catch
                                            {
                                                LSeq.Add(0);
                                            }
                                            src.Add(x);
                                        }));
                                }
                            }
                        }
                    }
                    catch (Exception te)
                    {
                        Console.WriteLine("CatCH" + te.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // If the form is closing, the thread stops before the final Invoke.
            if (!running)
                Thread.CurrentThread.Abort();
            this.Invoke(new MethodInvoker(delegate
                {
                    // btnSync_Click checks for this "No Logfiles" row and refuses to sync.
                    if (lvwLog.Items.Count == 0)
                        lvwLog.Items.Add("No Logfiles");
                    lblStatus.Visible = false;
                    pgbSync.Visible = false;
                    btnSync.Enabled = true;
                    lvwUSB.Enabled = true;
                }));
            // Cleared after the UI update, so DoStateChanged resumes refreshing the drive list.
            busy = false;
        }
        /// <summary>
        /// The same two-pass scan as getLogs, but it reads the folder in tbxFolderPath directly,
        /// without LogSrcPath. It is started from button1_Click, or after a sync when no USB row is
        /// selected.
        /// </summary>
        private void getFolderLogs()
        {
            this.Invoke(new MethodInvoker(delegate
            {
                btnSync.Enabled = false;
                lblStatus.Visible = true;
                pgbSync.Visible = true;
            }));
            string drive = "";
            this.Invoke(new MethodInvoker(delegate
            {
                // The text box is disabled for typing, so this is the path last set by
                // button1_Click.
                drive = tbxFolderPath.Text;
            }));
            string M_Type = "";
            string M_Model = "";
            string M_Serial = "";
            string Uptime = "0";
            string Offset = "0";
            string Timezone = "0";
            string M_Sequence = "0";
            string M_Version = "0";
            src = new List<string>();
            Data = new List<string>();
            LDate = new List<DateTime>();
            LSeq = new List<int>();
            try
            {
                // Compressed pass over the folder itself; subfolders are not searched.
                string[] dirs = System.IO.Directory.GetFiles(drive, "*.gz");
                string[] dirs2 = System.IO.Directory.GetFiles(drive, "*.jlg");
                dirs = dirs.Concat(dirs2).ToArray();
                Array.Sort(dirs);
                foreach (string x in dirs)
                {
                    M_Sequence = "0";
                    this.Invoke(new MethodInvoker(delegate
                        {
                            lblStatus.Text = "Reading File" + x;
                        }));
                    try
                    {
                        int lines = 0;
                        List<string> Log = ReadLines(x);
                        if (Log.Count > 0)
                        {
                            foreach (string WLine in Log)
                            {
                                string[] result = WLine.Split('=');
                                switch (result[0])
                                {
                                    case "M_Type":
                                        M_Type = result[1];
                                        lines++;
                                        break;
                                    case "M_Model":
                                        M_Model = result[1];
                                        lines++;
                                        break;
                                    case "M_Serial":
                                        M_Serial = result[1];
                                        lines++;
                                        break;
                                    case "Uptime":
                                        Uptime = result[1];
                                        lines++;
                                        break;
                                    case "Offset":
                                        Offset = result[1];
                                        lines++;
                                        break;
                                    case "TimeZone":
                                        Timezone = result[1];
                                        lines++;
                                        break;
                                    case "M_Version":
                                        M_Version = result[1];
                                        lines++;
                                        break;
                                    case "Seq_num":
                                        M_Sequence = result[1];
                                        lines++;
                                        break;
                                }
                            }
                            if (lines > 5)
                            {
                                Update = new System.DateTime(621355968000000000 + (long)(Convert.ToDouble(Uptime) * TimeSpan.TicksPerSecond + Convert.ToDouble(Offset) * TimeSpan.TicksPerSecond));
                                DateTime UTCUpdate = Update.AddHours(Convert.ToDouble(Timezone));
                                string[] name = x.Split('\\');
                                string new_name = name[name.Count() - 1];
                                if (M_Sequence == "0")
                                {
                                    M_Sequence = new_name.Split('.')[0].Split('_')[0].Split(' ')[0];
                                }
                                if (!wcfclient.FileExist_M(M_Type, M_Model, M_Serial, Update))
                                {
                                    this.Invoke(new MethodInvoker(delegate
                                    {

                                        string[] rowdata = { new_name, M_Type, M_Model, M_Serial, UTCUpdate.ToString("yyyy/MM/dd HH:mm") };
                                        lvwLog.Items.Insert(0, new ListViewItem(rowdata));
                                        Data.Add(M_Type + ";" + M_Model + ";" + M_Serial + ";" + M_Sequence + ";" + M_Version + ";gz");
                                        LDate.Add(Update);
                                        try
                                        {
                                            LSeq.Add(Convert.ToInt32(M_Sequence));
                                        }
                                        catch
                                        {
                                            LSeq.Add(0);
                                        }
                                        src.Add(x);
                                    }));
                                }
                            }
                        }
                    }
                    catch (Exception te)
                    {
                        Console.WriteLine("CatCH" + te.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            try
            {
                string[] dirs = System.IO.Directory.GetFiles(drive, "*" + File_Type);
                Array.Sort(dirs);
                foreach (string x in dirs)
                {
                    // As in getLogs, plain files get no file-name fallback for the sequence.
                    M_Sequence = "0";
                    this.Invoke(new MethodInvoker(delegate
                        {
                            lblStatus.Text = "Reading File" + x;
                        }));
                    try
                    {
                        int lines = 0;
                        List<string> Log = ReadLines(x);
                        if (Log.Count > 0)
                        {

                            foreach (string WLine in Log)
                            {
                                string[] result = WLine.Split('=');
                                switch (result[0])
                                {
                                    case "M_Type":
                                        M_Type = result[1];
                                        lines++;
                                        break;
                                    case "M_Model":
                                        M_Model = result[1];
                                        lines++;
                                        break;
                                    case "M_Serial":
                                        M_Serial = result[1];
                                        lines++;
                                        break;
                                    case "Uptime":
                                        Uptime = result[1];
                                        lines++;
                                        break;
                                    case "Offset":
                                        Offset = result[1];
                                        lines++;
                                        break;
                                    case "TimeZone":
                                        Timezone = result[1];
                                        lines++;
                                        break;
                                    case "M_Version":
                                        M_Version = result[1];
                                        lines++;
                                        break;
                                    case "Seq_num":
                                        M_Sequence = result[1];
                                        lines++;
                                        break;
                                }
                            }
                            if (lines > 5)
                            {
                                Update = new System.DateTime(621355968000000000 + (long)(Convert.ToDouble(Uptime) * TimeSpan.TicksPerSecond + Convert.ToDouble(Offset) * TimeSpan.TicksPerSecond));
                                DateTime UTCUpdate = Update.AddHours(Convert.ToDouble(Timezone));
                                string[] name = x.Split('\\');
                                string new_name = name[name.Count() - 1];
                                if (!wcfclient.FileExist_M(M_Type, M_Model, M_Serial, Update))
                                {
                                    this.Invoke(new MethodInvoker(delegate
                                    {
                                        string[] rowdata = { new_name, M_Type, M_Model, M_Serial, UTCUpdate.ToString("yyyy/MM/dd HH:mm") };
                                        lvwLog.Items.Insert(0, new ListViewItem(rowdata));
                                        Data.Add(M_Type + ";" + M_Model + ";" + M_Serial + ";" + M_Sequence + ";" + M_Version + ";log");
                                        LDate.Add(Update);
                                        try
                                        {
                                            LSeq.Add(Convert.ToInt32(M_Sequence));
                                        }
                                        catch
                                        {
                                            LSeq.Add(0);
                                        }
                                        src.Add(x);
                                    }));
                                }
                            }
                        }
                    }
                    catch (Exception te)
                    {
                        Console.WriteLine("CatCH" + te.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            if (!running)
                Thread.CurrentThread.Abort();
            this.Invoke(new MethodInvoker(delegate
                {
                    if (lvwLog.Items.Count == 0)
                        lvwLog.Items.Add("No Logfiles");
                    lblStatus.Visible = false;
                    pgbSync.Visible = false;
                    btnSync.Enabled = true;
                    // lvwUSB is re-enabled here too, since button1_Click disabled it before the
                    // folder scan.
                    lvwUSB.Enabled = true;
                }));
            busy = false;
        }
        private void saveLogs()
        {
            // One answer covers the whole batch. It stays false unless the user picks Yes below.
            bool conf_Overwrite = false;

            this.Invoke(new MethodInvoker(delegate
                {
                    lblStatus.Visible = true;
                    pgbSync.Visible = true;
                    btnSync.Enabled = false;
                }));
            // Finds the first listed file whose sequence number the server already has for its
            // machine and asks once. Either answer ends the search, so later conflicts are not
            // asked about. If nothing conflicts, no prompt appears and conf_Overwrite stays false.
            for (int k = 0; k < src.Count; k++)
            {
                string[] info = Data[k].Split(';');
                if (wcfclient.FileSeqExist(info[0], info[1], info[2], LSeq[k]))
                {
                    DialogResult dialogResult = MessageBox.Show("Log file Sequence exist for machine: " + info[0] + " - " + info[1] + " - " + info[2] + "\nDo you want to overwrite current files? This will delete current log files with the same sequence and replace them with these.", "Sequence exist", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.Yes)
                    {
                        conf_Overwrite = true;
                        break;
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        conf_Overwrite = false;
                        break;
                    }
                }
            }
            // Uploads the files in src order, using the same index into Data, LDate and LSeq.
            for (int i = 0; i < src.Count; i++)
            {
                string tmp = src[i];

                // Plain files are gzipped into a temporary .jlg first; .gz and .jlg files are sent
                // as they are.
                if (new System.IO.FileInfo(src[i]).Extension != ".gz" && new System.IO.FileInfo(src[i]).Extension != ".jlg")
                {
                    tmp = Compress(src[i]);
                }
                // The whole file is read into memory once, before any attempt.
                byte[] binItem = Readbin(tmp);
                int attemps = 0;
                string[] info = Data[i].Split(';');

                // Retries until the server reports the file by type, model, serial and time, for
                // at most 20 attempts. A file that never shows up is sent 20 times and then left
                // where it is.
                while (!wcfclient.FileExist_M(info[0], info[1], info[2], LDate[i]) && attemps < 20)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        lblStatus.Text = "Copying file " + src[i];
                    }));
                    try
                    {
                        // Without overwrite consent, a file whose sequence already exists is
                        // skipped by leaving the loop. With consent, the insert is sent without
                        // this check.
                        if (!conf_Overwrite)
                        {
                            if (wcfclient.FileSeqExist(info[0], info[1], info[2], LSeq[i]))
                            {
                                break;
                            }
                        }
                        // info[3] and info[4] are the sequence and version text from Data; the
                        // ";gz" or ";log" tag in info[5] is not passed.
                        wcfclient.InsertFile_M(binItem, info[0], info[1], info[2], LDate[i], info[3], info[4]);
                    }
                    catch (Exception ex)
                    {
                        // A failed insert is logged, counts as an attempt, and the loop tries
                        // again.
                        Console.WriteLine("Error = "+ex.Message);
                    }
                    attemps++;
                }
                // The temporary .jlg made by Compress is deleted once sent. The source file is
                // deleted only once the server confirms it holds the file.
                if (tmp != src[i])
                    System.IO.File.Delete(tmp);
                // The source is removed only when the option is checked and the server reports the
                // file, so a skipped or failed upload leaves it on the drive.
                if (cbxDelete.Checked)
                {
                    if (wcfclient.FileExist_M(info[0], info[1], info[2], LDate[i]))
                    {
                        System.IO.File.Delete(src[i]);
                    }
                }
            }
            // The selection is read on the UI thread through this Invoke, and the rescan runs on a
            // new worker thread. With no USB row selected, it rescans the chosen folder. The
            // rescan re-enables the controls and clears busy.
            this.Invoke(new MethodInvoker(delegate
                {
                    if (lvwUSB.SelectedItems.Count == 0)
                    {
                        new Thread(getFolderLogs).Start();
                    }
                    else
                    {
                        new Thread(getLogs).Start();
                    }
                }));
        }
        private void btnSync_Click(object sender, EventArgs e)
        {

            // Refuses when the view is empty or shows only the "No Logfiles" row.
            if (lvwLog.Items.Count == 0 || lvwLog.Items[0].Text == "No Logfiles")
            {
                MessageBox.Show("No Logfiles");
            }
            else
            {
                if (lvwUSB.SelectedItems.Count == 1)
                {
                    this.btnSync.Enabled = false;
                    // Clearing lvwLog does not touch src and the other lists, which saveLogs
                    // reads; the rescan at the end of saveLogs refills the view.
                    lvwLog.Items.Clear();
                    busy = true;
                    btnSync.Enabled = false;
                    lvwUSB.Enabled = false;
                    // saveLogs runs on its own thread, and busy stays set until the rescan after
                    // the upload clears it.
                    Thread log = new Thread(saveLogs);
                    log.Start();
                }
                else
                {
                    this.btnSync.Enabled = false;
                    lvwLog.Items.Clear();
                    busy = true;
                    btnSync.Enabled = false;
                    lvwUSB.Enabled = false;
                    Thread log = new Thread(saveLogs);
                    log.Start();
                }
            }
        }
        /// <summary>
        /// Reads the header lines out of a log file
        /// </summary>
        private List<string> ReadLines(string Logfile)
        {
            List<string> lines = new List<string>();
            // The type is the text after the last '.' in the file name, so "a.log.jlg" is read as
            // compressed and "a.log" as plain. The comparison is case-sensitive, so "A.GZ" goes to
            // the plain branch.
            string[] tmp = (Logfile).Split('\\');
            string type = tmp[tmp.Count() - 1];
            tmp = type.Split('.');
            type = tmp[tmp.Count() - 1];
            if (type == "gz" || type == "jlg")
            {
                byte[] compressedBytes;
                compressedBytes = System.IO.File.ReadAllBytes(Logfile);
                byte[] Wfile = Decompress(compressedBytes);
                // The decompressed bytes are treated as ISO-8859-1 and re-encoded as UTF-8 before
                // decoding, so each byte becomes one character.
                Wfile = Encoding.Convert(Encoding.GetEncoding("iso-8859-1"), Encoding.UTF8, Wfile);
                string WfileDEC = Encoding.UTF8.GetString(Wfile, 0, Wfile.Count());
                // This splits on each character of Environment.NewLine, both '\r' and '\n' on
                // Windows, so every CRLF leaves an empty entry. An empty entry counts as one token
                // and is kept as a header line, which the callers' switch ignores.
                string[] file = WfileDEC.Split(Environment.NewLine.ToCharArray());
                int i = 0;
                bool next = true;
                // Collects lines until the first one with four or more space-separated tokens
                // after leading spaces are trimmed. "M_Type=Press" is one token and is kept, while
                // "12:00 1 2 3" is four and ends the header. Each extra space adds an empty token.
                // Indexing past the last entry throws, which ends the loop.
                while (next)
                {
                    try
                    {
                        string line = file[i];
                        if (line != null)
                        {
                            if (line.TrimStart(' ').Split(' ').Count() < 4)
                            {
                                lines.Add(line);
                                i++;
                            }
                            else
                            {
                                next = false;
                            }
                        }
                        else
                        {
                            next = false;
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }

                }
            }
            else
            {
                // Plain files are read line by line and stop at the same first data line or at end
                // of file. ReadLine strips line terminators, so no empty CRLF entries appear here.
                StreamReader fil = new StreamReader(Logfile);
                bool next = true;
                while (next)
                {
                    try
                    {
                        string line = fil.ReadLine();
                        if (line != null)
                        {
                            if (line.TrimStart(' ').Split(' ').Count() < 4)
                            {
                                lines.Add(line);
                            }
                            else
                            {
                                next = false;
                            }
                        }
                        else
                        {
                            next = false;
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
                fil.Close();
            }
            return lines;
        }

        private string ReadLine()
        {

            return "";
        }


        private byte[] Readbin(string filename)
        {

            // Reads the whole file into one buffer sized to its length; saveLogs sends these bytes
            // to the server.
            FileStream f = new FileStream(filename, FileMode.Open);

            byte[] buffer = new byte[f.Length];

            f.Read(buffer, 0, buffer.Length);

            f.Close();

            f.Dispose();

            return buffer;

        }
        /// <summary>
        /// Reads key=value lines. Keys with an empty value and lines without '=' are ignored.
        /// LogPath is appended directly after the drive name, so it needs
        /// the same leading and trailing backslashes as the default.
        /// </summary>
        private void readconfig(string filename)
        {
            System.IO.StreamReader file = new System.IO.StreamReader(filename);

            string line = string.Empty;
            while ((line = file.ReadLine()) != null)
            {
                // "Host=a=b" sets Host to "a", since only the text between the first and second
                // '=' is used. Keys are case-sensitive, so "port=1" is ignored.
                string[] result = line.Split(new char[] { '=' });
                if(result.Length > 1 && result[1] != "")
                switch (result[0])
                {
                    case "Port":
                        Port = result[1];
                        break;
                    case "Host":
                        Host = result[1];
                        break;
                    case "LogPath":
                        LogSrcPath = result[1];
                        break;
                    case "FileType":
                        File_Type = result[1];
                        break;
                    case "Languagefile":
                        Langfile = result[1];
                        break;
                    default:
                        break;
                }
                
            }
            file.Close();

        }

        private void USBSync_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This only signals running; threads check it at their next checkpoint, and the form
            // does not wait for them.
            running = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // With no USB row selected, saveLogs rescans this folder afterwards instead of a
            // drive. If a row was selected, SelectedIndexChanged fires and only empties lvwLog.
            lvwUSB.SelectedItems.Clear();
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                tbxFolderPath.Text = folderBrowserDialog1.SelectedPath;
                lvwLog.Items.Clear();
                // A cancelled dialog leaves the path and view untouched, and an empty or missing
                // path starts no scan.
                if (System.IO.Directory.Exists(tbxFolderPath.Text) && tbxFolderPath.Text != "")
                {
                    busy = true;
                    // Holding the folder path here means DoStateChanged reselects no drive unless
                    // a disk's name equals this path.
                    SelectedUsb = tbxFolderPath.Text;
                    btnSync.Enabled = false;
                    btnSync.Enabled = false;
                    lvwUSB.Enabled = false;
                    Thread log = new Thread(getFolderLogs);
                    log.Start();
                }
            }
        }


    }
}
