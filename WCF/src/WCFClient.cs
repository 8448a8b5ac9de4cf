using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Diagnostics;
using System.Xml.Serialization;
using Joy.TagDefinition;
using Joy.TagDefinition.Client.data;
using WCF.Exceptions;

    [GeneratedCode("System.ServiceModel", "3.0.0.0"), DebuggerStepThrough()]
    public class WCFClient : ClientBase<IDataLoggerService>, IDataLoggerService
    {
        public WCFClient () {}

        public WCFClient (string endpointConfigurationName) :
                base (endpointConfigurationName) {}

        public WCFClient (string endpointConfigurationName, string remoteAddress) :
                base (endpointConfigurationName, remoteAddress) {}

        public WCFClient (string endpointConfigurationName, EndpointAddress remoteAddress) :
                base (endpointConfigurationName, remoteAddress) {}

        public WCFClient (System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
                base (binding, remoteAddress) {}

        #region IDataLoggerService Members
        public string GetServiceVersion()
        {
            return base.Channel.GetServiceVersion();
        }
        //application specific functions
        public List<string> GetData(DateTime from, DateTime to, string type, string model, string Serial, string CANID)
        {
            return base.Channel.GetData(from, to, type, model, Serial, CANID);
        }
        public List<string> GetDirT()
        {
            return base.Channel.GetDirT();
        }

        public List<string> GetDirM(string Type)
        {
            return base.Channel.GetDirM(Type);
        }

        public List<string> GetDirS(string Type, string Model)
        {
            return base.Channel.GetDirS(Type, Model);
        }

        public string GetDate(string Type, string Model, string SNum)
        {
            return base.Channel.GetDate(Type, Model, SNum);
        }
        public DateTime GetFrom()
        {
            return base.Channel.GetFrom();
        }
        public DateTime GetTo()
        {
            return base.Channel.GetTo();
        }

        public void InsertFile_M(byte[] data, string type, string model, string serial, DateTime date, string Seq, string Version)
        {
            base.Channel.InsertFile_M(data, type, model, serial, date, Seq, Version);
        }

        public bool FileSeqExist(string type, string model, string serial, int Seq)
        {
            return base.Channel.FileSeqExist(type, model, serial, Seq);
        }
        public bool FileExist_M(string type, string model, string serial, DateTime date)
        {
            return base.Channel.FileExist_M(type, model, serial, date);
        }
        public List<TagVariable> GetTagData(DateTime from, DateTime to, string type, string model, string Serial, string[] tags)
        {
            List<TagVariable> vars = base.Channel.GetTagData(from, to, type, model, Serial, tags);
            if(vars == null)
            {
                Console.WriteLine("Vars NULL!!!");
            }
            else
            {
                foreach(TagVariable v in vars)
                    Console.WriteLine(v.TagVariableName);
            }
            return vars;
        }

        public Boolean ServerUp()
        {
            return base.Channel.ServerUp();
        }

        //machine status fuctions
        public void InsertDatabase_M(string type, string model, string serial, DateTime date, string Seq, string Version)
        {
            base.Channel.InsertDatabase_M(type, model, serial, date, Seq, Version);
        }

        public int GetSequence(string SerialNum)
        {
            return base.Channel.GetSequence(SerialNum);
        }

        public List<string> GetTags(string type, string model, string serial)
        {
            return base.Channel.GetTags(type, model, serial);
        }
        #endregion
        ///----------------------------------------------------
        /// <summary>
        /// get all the current machines as machine classes
        /// </summary>
        /// <returns>List<Machine> - a list of the current machines</returns>
        public List<Machine> GetMachines()
        {
            return base.Channel.GetMachines();
        }

        public List<TagDetails> GetTagDefinitions(string type, string model, string serial)
        {
            return base.Channel.GetTagDefinitions(type, model, serial);
        }

        public void UploadTag(byte[] data, string type, string model, string serial, string filepath)
        {
            base.Channel.UploadTag(data, type, model, serial, filepath);
        }
        public Boolean UploadTag_M(byte[] data, string type, string model, string serial, string filename)
        {
            return base.Channel.UploadTag_M(data, type, model, serial, filename);
        }
        public Boolean UploadCAN_M(byte[] data, string type, string model, string serial)
        {
            return base.Channel.UploadCAN_M(data, type, model, serial);
        }
        public Boolean UploadPeers_M(byte[] data, string type, string model, string serial)
        {
            return base.Channel.UploadPeers_M(data, type, model, serial);
        }

        public void InsertTag(string type, string model, string serial, string filepath)
        {
             base.Channel.InsertTag(type, model, serial, filepath);
        }

        public List<string> FilesExist(List<string> filepaths)
        {
            return base.Channel.FilesExist(filepaths);
        }

        public void SetConfig(String config)
        {
            base.Channel.SetConfig(config);
        }

        public String GetConfig(Guid machineid)
        {
            return Channel.GetConfig(machineid);
        }

        public void FTPSync()
        {
            Channel.FTPSync();
        }

        public void FTPSyncFolder(string FTPPath)
        {
            Channel.FTPSyncFolder(FTPPath);
        }

        public List<string> GetMachineConfigs()
        {
            return Channel.GetMachineConfigs();
        }

        public void SetMachineState(string Serial, string State)
        {
            Channel.SetMachineState(Serial, State);
        }

        public string GetMachineState(Guid MachineID)
        {
            return Channel.GetMachineState(MachineID);
        }

        public List<Guid> GetMachieGuid()
        {
            return Channel.GetMachieGuid();
        }

        public DateTime GetMachineLastOnline(System.Guid MachineID)
        {
            return Channel.GetMachineLastOnline(MachineID);
        }

        public Dictionary<int, string> GetFileDates(DateTime from, DateTime to, string type, string model, string Serial)
        {
            return Channel.GetFileDates(from, to, type, model, Serial);
        }
        public List<string> GetLinkHostry(Guid guid)
        {
            return Channel.GetLinkHostry(guid);
        }
        //--------------------------------------------
        // login logout session management functions
        //---------------------------------------------
        public int getUserRole()
        {
            return Channel.getUserRole();
        }
        public List<UserClass> GetUsers()
        {
            return Channel.GetUsers();
        }

        public bool  AddUser(UserClass user)
        {
            return Channel.AddUser(user);
        }

        public bool  EditUser(UserClass user)
        {
            return Channel.EditUser(user);
        }

        public bool  DeleteUser(UserClass user)
        {
            return Channel.DeleteUser(user);
        }

        public bool Logout()
        {
            bool result = Channel.Logout();
            base.Abort();
            base.ChannelFactory.Abort();
            base.Close();
            base.ChannelFactory.Close();
            for (int i = 0; i < 10; i++) Console.WriteLine("Hallo asdasda");
            return result;
        }

        public List<TagVariable> GetTagDataIntervalled(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds, int startindex, int limit, string langid)
        {
            return Channel.GetTagDataIntervalled(from, to, type, model, serial, tags, milliseconds, startindex, limit, langid);
        }

        public ulong GetTagDataIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds)
        {
            return Channel.GetTagDataIntervalledCount(from, to, type, model, serial, tags, milliseconds);
        }

        public List<TagVariable> GetTagDataOnChange(DateTime from, DateTime to, string type, string model, string serial, string[] tags, int startindex, int limit, string langid)
        {
            return Channel.GetTagDataOnChange(from, to, type, model, serial, tags, startindex, limit, langid);
        }

        public ulong GetTagDataOnChangeCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags)
        {
            return Channel.GetTagDataOnChangeCount(from, to, type, model, serial, tags);
        }

        public ulong GetTagDataOnChangeIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds)
        {
            return Channel.GetTagDataOnChangeIntervalledCount(from, to, type, model, serial, tags, milliseconds);
        }

        public List<TagVariable> GetTagDataOnChangeIntervalled(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds, int startindex, int limit, string langid)
        {
            return Channel.GetTagDataOnChangeIntervalled(from, to, type, model, serial, tags, milliseconds, startindex, limit, langid);
        }

        public List<EventTable> GetMachineEventTables(string type, string model, string serial)
        {
            return Channel.GetMachineEventTables(type, model, serial);
        }
        public List<LogFileDetails> GetMachineLogFileDetails(DateTime from, DateTime to, string type, string model, string serial)
        {
            return Channel.GetMachineLogFileDetails(from, to, type, model, serial);
        }

        public Byte[] GetCanDefinition(string type, string model, string serial)
        {
            return Channel.GetCanDefinition(type, model, serial);
        }
        public Byte[] GetTagDefinition(string type, string model, string serial)
        {
            return Channel.GetTagDefinition(type, model, serial);
        }
        public Byte[] GetPeerDefinition(string type, string model, string serial)
        {
            return Channel.GetPeerDefinition(type, model, serial);
        }

        public bool SetOutputTag(Machine m, TagVariable TagVars)
        {
            return Channel.SetOutputTag(m, TagVars);
        }

        /// <summary>
        /// used to fetch output tag definitions from a machine form the server
        /// </summary>
        /// <param name="Machine">the machine to be looked up</param>
        /// <returns>a list of tag deFinitions of the output tags</returns>
        public List<TagDetails> GetOutputTagDefinitions(Machine Machine)
        {
            return Channel.GetOutputTagDefinitions(Machine);
        }

        public bool SetFileDates(long ticks, string type, string model, string Serial, List<int> Sequence)
        {
            return Channel.SetFileDates(ticks, type, model, Serial, Sequence);
        }

        public bool DeleteFiles(string type, string model, string Serial, List<int> Sequence)
        {
            return Channel.DeleteFiles(type,model,Serial, Sequence);
        }

        public bool MoveFiles(string type, string model, string Serial, List<int> Sequence, string path)
        {
            return Channel.MoveFiles(type, model, Serial, Sequence, path);
        }

        public bool DeleteMachine(string type, string model, string Serial)
        {
            return Channel.DeleteMachine(type, model, Serial);
        }

        public ServerDetail GetServerDetails()
        {
            return Channel.GetServerDetails();
        }

        public string GetTagVersion(string Type, string Model, string Serial)
        {
            return Channel.GetTagVersion(Type, Model, Serial);
        }

        public MachineConfig GetMachineConfigClass(string type, string model, string serial)
        {
            return Channel.GetMachineConfigClass(type, model, serial);
        }

        public void RegisterMachineCallback(Machine m)
        {
            Channel.RegisterMachineCallback(m);
        }

        public void DeRegisterMachineCallback()
        {
            Channel.DeRegisterMachineCallback();
        }

        public List<TagVariable> GetTagFromLogFile(string type, string model, string serial, string filename, List<string> tags)
        {
            return Channel.GetTagFromLogFile(type, model, serial, filename, tags);
        }

        public List<EventTag> GetEventTags()
        {
            return Channel.GetEventTags();
        }

        public List<Machine> GetEventMachines()
        {
            return Channel.GetEventMachines();
        }

        public List<EventLogText> GetMachineEventTags(string type, string model, string serial, string TagPath)
        {
            return Channel.GetMachineEventTags(type, model, serial, TagPath);
        }

        public List<EventTag> GetAllEventTags()
        {
            return Channel.GetAllEventTags();
        }

        public void SetEventTags(List<EventTag> tags)
        {
            Channel.SetEventTags(tags);
        }

        public List<WifiAPClass> GetWifiAPs()
        {
            return Channel.GetWifiAPs();
        }

        public WifiAPClass GetWifiAP(string BaseID)
        {
            return Channel.GetWifiAP(BaseID);
        }

        public Boolean AddWifiAP(WifiAPClass AP)
        {
            return Channel.AddWifiAP(AP);
        }

        public Boolean EditWifiAP(string BaseId, WifiAPClass AP)
        {
            return Channel.EditWifiAP(BaseId, AP);
        }

        public Boolean DeleteWifiAP(WifiAPClass AP)
        {
            return Channel.DeleteWifiAP(AP);
        }

        public List<string> GetWifiAPTypes()
        {
            return Channel.GetWifiAPTypes();
        }

        public Boolean AddWifiAPType(string Name)
        {
            return Channel.AddWifiAPType(Name);
        }

        public Boolean EditWifiAPType(string Oldname, string Newname)
        {
            return Channel.EditWifiAPType(Oldname, Newname);
        }

        public Boolean DeleteWifiAPType(string Name)
        {
            return Channel.DeleteWifiAPType(Name);
        }

        public List<TagVariable> GetTagEventData(DateTime from, DateTime to, string type, string model, string serial, string[] tags, int startindex, int limit, string langid, FilterTagEvent filter)
        {
            return Channel.GetTagEventData(from,to,type,model,serial,tags,startindex,limit,langid,filter);
        }

        public ulong GetTagEventDataCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags, FilterTagEvent filter)
        {
            return Channel.GetTagEventDataCount(from, to, type, model, serial, tags, filter);
        }

        public void SetSiteConfig(string config)
        {
            Channel.SetSiteConfig(config);
        }

        public string GetSiteConfig()
        {
            return Channel.GetSiteConfig();
        }

        public List<string> getNTP()
        {
            return Channel.getNTP();
        }

        public bool addNTP(string ip)
        {
            return Channel.addNTP(ip);
        }

        public bool remNTP(string ip)
        {
            return Channel.remNTP(ip);
        }

        //------------------------------------------------

        public void Blah()
        {
            Channel.Blah();
        }
        public void logout()
        {
            base.Close();
        }
    }
