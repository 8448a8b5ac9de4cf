// Stand-in for the iTuner USB disk library, which reads USB disks from the device.
// Each subfolder of one root folder stands for a USB disk: the root is taken from the
// environment variable USB_MEDIA_ROOT, else /media. The root is checked twice a second
// and StateChanged is raised when a subfolder appears or goes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace iTuner
{
    public delegate void UsbStateChangedEventHandler(UsbStateChangedEventArgs e);

    public class UsbStateChangedEventArgs : EventArgs
    {
    }

    public class UsbDisk
    {
        /// <summary>
        /// Full path of the folder, the root that the caller appends its log path to
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Stable id made from the folder's full path
        /// </summary>
        public string Serial { get; set; }
        /// <summary>
        /// Name of the folder
        /// </summary>
        public string Volume { get; set; }
    }

    public class UsbDiskCollection : List<UsbDisk>
    {
    }

    public class UsbManager
    {
        public UsbDiskCollection disks = new UsbDiskCollection();
        private UsbStateChangedEventHandler stateChanged;
        private SynchronizationContext context;
        private Timer timer;

        public UsbManager()
        {
            GetAvailableDisks();
            timer = new Timer(CheckDisks, null, 500, 500);
        }

        /// <summary>
        /// Raised after disks is refreshed, on the thread that subscribed where it has a
        /// synchronization context (a window's thread), as a device notification would be.
        /// </summary>
        public event UsbStateChangedEventHandler StateChanged
        {
            add { context = SynchronizationContext.Current; stateChanged += value; }
            remove { stateChanged -= value; }
        }

        /// <summary>
        /// Reads the subfolders of the root again into disks and returns it
        /// </summary>
        public UsbDiskCollection GetAvailableDisks()
        {
            string root = Environment.GetEnvironmentVariable("USB_MEDIA_ROOT");
            if (string.IsNullOrEmpty(root))
                root = "/media";
            UsbDiskCollection found = new UsbDiskCollection();
            if (Directory.Exists(root))
            {
                foreach (string dir in Directory.GetDirectories(root).OrderBy(d => d, StringComparer.Ordinal))
                {
                    string path = Path.GetFullPath(dir);
                    found.Add(new UsbDisk { Name = path, Serial = SerialOf(path), Volume = Path.GetFileName(path) });
                }
            }
            disks = found;
            return disks;
        }

        private void CheckDisks(object state)
        {
            string before = string.Join("\n", disks.Select(d => d.Name));
            GetAvailableDisks();
            UsbStateChangedEventHandler handler = stateChanged;
            if (handler == null || before == string.Join("\n", disks.Select(d => d.Name)))
                return;
            if (context != null)
                context.Post(delegate { handler(new UsbStateChangedEventArgs()); }, null);
            else
                handler(new UsbStateChangedEventArgs());
        }

        // FNV-1a hash of the path, so the same folder always gets the same serial
        private static string SerialOf(string path)
        {
            uint hash = 2166136261;
            foreach (char c in path)
            {
                hash = (hash ^ c) * 16777619;
            }
            return hash.ToString("X8");
        }
    }
}
