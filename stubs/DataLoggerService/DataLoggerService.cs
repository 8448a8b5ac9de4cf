// Stand-in for the datalogger service, the server that stores the machines' log files.
// It keeps the log files it is sent in memory by type, model, serial, date, sequence and
// version, and answers from them the calls that ask about those files and machines. Every
// other call of the contract returns an empty or default value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Joy.TagDefinition;
using Joy.TagDefinition.Client.data;

namespace DataLoggerService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class DataLoggerService : IDataLoggerService
    {
        /// <summary>
        /// One stored log file; Data is null for a file only recorded with InsertDatabase_M
        /// </summary>
        class LogFile
        {
            public string Type, Model, Serial, Seq, Version;
            public DateTime Date;
            public byte[] Data;
        }

        private List<LogFile> files = new List<LogFile>();

        /// <summary>
        /// Opens a host for a new service at the given net.tcp address, without security
        /// </summary>
        public static ServiceHost Host(string address)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            ServiceHost host = new ServiceHost(new DataLoggerService());
            host.AddServiceEndpoint(typeof(IDataLoggerService), binding, address);
            host.Open();
            return host;
        }

        private IEnumerable<LogFile> Of(string type, string model, string serial)
        {
            return files.Where(f => f.Type == type && f.Model == model && f.Serial == serial);
        }

        public string GetServiceVersion()
        {
            return typeof(DataLoggerService).Assembly.GetName().Version.ToString();
        }

        public bool ServerUp()
        {
            return true;
        }

        public void InsertFile_M(byte[] data, string type, string model, string serial, DateTime date, string Seq, string Version)
        {
            files.Add(new LogFile { Type = type, Model = model, Serial = serial, Date = date, Seq = Seq, Version = Version, Data = data });
        }

        public void InsertDatabase_M(string type, string model, string serial, DateTime date, string Seq, string Version)
        {
            files.Add(new LogFile { Type = type, Model = model, Serial = serial, Date = date, Seq = Seq, Version = Version });
        }

        public bool FileExist_M(string type, string model, string serial, DateTime date)
        {
            return Of(type, model, serial).Any(f => f.Date == date);
        }

        public bool FileSeqExist(string type, string model, string serial, int Seq)
        {
            int seq;
            return Of(type, model, serial).Any(f => int.TryParse(f.Seq, out seq) && seq == Seq);
        }

        public List<string> GetDirT()
        {
            return files.Select(f => f.Type).Distinct().ToList();
        }

        public List<string> GetDirM(string Type)
        {
            return files.Where(f => f.Type == Type).Select(f => f.Model).Distinct().ToList();
        }

        public List<string> GetDirS(string Type, string Model)
        {
            return files.Where(f => f.Type == Type && f.Model == Model).Select(f => f.Serial).Distinct().ToList();
        }

        public List<Machine> GetMachines()
        {
            return files.GroupBy(f => f.Type + "\n" + f.Model + "\n" + f.Serial)
                .Select(g => new Machine { Type = g.First().Type, Model = g.First().Model, Serial = g.First().Serial }).ToList();
        }

        // the calls below are not kept by the stand-in

        public List<string> GetData(DateTime from, DateTime to, string type, string model, string Serial, string CANID)
        {
            return new List<string>();
        }

        public string GetDate(string Type, string Model, string SNum)
        {
            return "";
        }

        public DateTime GetFrom()
        {
            return DateTime.MinValue;
        }

        public DateTime GetTo()
        {
            return DateTime.MinValue;
        }

        public int GetSequence(string SerialNum)
        {
            return 0;
        }

        public List<string> GetTags(string type, string model, string serial)
        {
            return new List<string>();
        }

        public List<TagDetails> GetTagDefinitions(string type, string model, string serial)
        {
            return new List<TagDetails>();
        }

        public void UploadTag(byte[] data, string type, string model, string serial, string filepath)
        {
        }

        public bool UploadTag_M(byte[] data, string type, string model, string serial, string filename)
        {
            return false;
        }

        public bool UploadCAN_M(byte[] data, string type, string model, string serial)
        {
            return false;
        }

        public bool UploadPeers_M(byte[] data, string type, string model, string serial)
        {
            return false;
        }

        public void InsertTag(string type, string model, string serial, string filepath)
        {
        }

        public List<TagVariable> GetTagData(DateTime from, DateTime to, string type, string model, string Serial, string[] tags)
        {
            return new List<TagVariable>();
        }

        public List<string> FilesExist(List<string> filepaths)
        {
            return new List<string>();
        }

        public void SetConfig(string config)
        {
        }

        public string GetConfig(Guid machineid)
        {
            return "";
        }

        public void FTPSync()
        {
        }

        public void FTPSyncFolder(string FTPPath)
        {
        }

        public List<string> GetMachineConfigs()
        {
            return new List<string>();
        }

        public void SetMachineState(string Serial, string State)
        {
        }

        public string GetMachineState(Guid MachineID)
        {
            return "";
        }

        public List<Guid> GetMachieGuid()
        {
            return new List<Guid>();
        }

        public DateTime GetMachineLastOnline(Guid MachineID)
        {
            return DateTime.MinValue;
        }

        public Dictionary<int, string> GetFileDates(DateTime from, DateTime to, string type, string model, string Serial)
        {
            return new Dictionary<int, string>();
        }

        public List<string> GetLinkHostry(Guid guid)
        {
            return new List<string>();
        }

        public int getUserRole()
        {
            return 0;
        }

        public List<UserClass> GetUsers()
        {
            return new List<UserClass>();
        }

        public bool AddUser(UserClass user)
        {
            return false;
        }

        public bool EditUser(UserClass user)
        {
            return false;
        }

        public bool DeleteUser(UserClass user)
        {
            return false;
        }

        public bool Logout()
        {
            return false;
        }

        public List<TagVariable> GetTagDataIntervalled(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds, int startindex, int limit, string langid)
        {
            return new List<TagVariable>();
        }

        public ulong GetTagDataIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds)
        {
            return 0;
        }

        public ulong GetTagDataOnChangeCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags)
        {
            return 0;
        }

        public List<TagVariable> GetTagDataOnChange(DateTime from, DateTime to, string type, string model, string serial, string[] tags, int startindex, int limit, string langid)
        {
            return new List<TagVariable>();
        }

        public ulong GetTagDataOnChangeIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds)
        {
            return 0;
        }

        public List<TagVariable> GetTagDataOnChangeIntervalled(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds, int startindex, int limit, string langid)
        {
            return new List<TagVariable>();
        }

        public byte[] GetCanDefinition(string type, string model, string serial)
        {
            return null;
        }

        public byte[] GetTagDefinition(string type, string model, string serial)
        {
            return null;
        }

        public byte[] GetPeerDefinition(string type, string model, string serial)
        {
            return null;
        }

        public List<EventTable> GetMachineEventTables(string type, string model, string serial)
        {
            return new List<EventTable>();
        }

        public bool SetOutputTag(Machine m, TagVariable TagVars)
        {
            return false;
        }

        public List<TagDetails> GetOutputTagDefinitions(Machine Machine)
        {
            return new List<TagDetails>();
        }

        public bool SetFileDates(long ticks, string type, string model, string Serial, List<int> Sequence)
        {
            return false;
        }

        public List<LogFileDetails> GetMachineLogFileDetails(DateTime from, DateTime to, string type, string model, string serial)
        {
            return new List<LogFileDetails>();
        }

        public bool DeleteFiles(string type, string model, string Serial, List<int> Sequence)
        {
            return false;
        }

        public bool MoveFiles(string type, string model, string Serial, List<int> Sequence, string path)
        {
            return false;
        }

        public bool DeleteMachine(string type, string model, string Serial)
        {
            return false;
        }

        public ServerDetail GetServerDetails()
        {
            return null;
        }

        public string GetTagVersion(string Type, string Model, string Serial)
        {
            return "";
        }

        public MachineConfig GetMachineConfigClass(string type, string model, string serial)
        {
            return null;
        }

        public void RegisterMachineCallback(Machine m)
        {
        }

        public void DeRegisterMachineCallback()
        {
        }

        public List<TagVariable> GetTagFromLogFile(string type, string model, string serial, string filename, List<string> tags)
        {
            return new List<TagVariable>();
        }

        public List<EventTag> GetEventTags()
        {
            return new List<EventTag>();
        }

        public List<Machine> GetEventMachines()
        {
            return new List<Machine>();
        }

        public List<EventLogText> GetMachineEventTags(string type, string model, string serial, string TagPath)
        {
            return new List<EventLogText>();
        }

        public List<EventTag> GetAllEventTags()
        {
            return new List<EventTag>();
        }

        public void SetEventTags(List<EventTag> tags)
        {
        }

        public List<TagVariable> GetTagEventData(DateTime from, DateTime to, string type, string model, string serial, string[] tags, int startindex, int limit, string langid, FilterTagEvent filter)
        {
            return new List<TagVariable>();
        }

        public ulong GetTagEventDataCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags, FilterTagEvent filter)
        {
            return 0;
        }

        public List<WifiAPClass> GetWifiAPs()
        {
            return new List<WifiAPClass>();
        }

        public WifiAPClass GetWifiAP(string BaseID)
        {
            return null;
        }

        public bool AddWifiAP(WifiAPClass AP)
        {
            return false;
        }

        public bool EditWifiAP(string BaseId, WifiAPClass AP)
        {
            return false;
        }

        public bool DeleteWifiAP(WifiAPClass AP)
        {
            return false;
        }

        public List<string> GetWifiAPTypes()
        {
            return new List<string>();
        }

        public bool AddWifiAPType(string Name)
        {
            return false;
        }

        public bool EditWifiAPType(string Oldname, string Newname)
        {
            return false;
        }

        public bool DeleteWifiAPType(string Name)
        {
            return false;
        }

        public void SetSiteConfig(string config)
        {
        }

        public string GetSiteConfig()
        {
            return "";
        }

        public List<string> getNTP()
        {
            return new List<string>();
        }

        public bool addNTP(string ip)
        {
            return false;
        }

        public bool remNTP(string ip)
        {
            return false;
        }

        public void Blah()
        {
        }
    }
}
