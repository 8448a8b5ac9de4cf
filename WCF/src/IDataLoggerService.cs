using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using Joy.TagDefinition;
using Joy.TagDefinition.Client.data;



[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://WCF", ConfigurationName="IDataLoggerService", CallbackContract=typeof(ICallback), SessionMode=System.ServiceModel.SessionMode.Required)]
public interface IDataLoggerService
{
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetServiceVersion", ReplyAction="http://WCF/IDataLoggerService/GetServiceVersionResponse")]
    string GetServiceVersion();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetData", ReplyAction="http://WCF/IDataLoggerService/GetDataResponse")]
    System.Collections.Generic.List<string> GetData(System.DateTime from, System.DateTime to, string type, string model, string Serial, string CANID);
  
    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/GetDirT", ReplyAction = "http://WCF/IDataLoggerService/GetDirTResponse")]
    System.Collections.Generic.List<string> GetDirT();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetDirM", ReplyAction="http://WCF/IDataLoggerService/GetDirMResponse")]
    System.Collections.Generic.List<string> GetDirM(string Type);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetDirS", ReplyAction="http://WCF/IDataLoggerService/GetDirSResponse")]
    System.Collections.Generic.List<string> GetDirS(string Type, string Model);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetDate", ReplyAction="http://WCF/IDataLoggerService/GetDateResponse")]
    string GetDate(string Type, string Model, string SNum);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetFrom", ReplyAction="http://WCF/IDataLoggerService/GetFromResponse")]
    System.DateTime GetFrom();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTo", ReplyAction="http://WCF/IDataLoggerService/GetToResponse")]
    System.DateTime GetTo();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/InsertFile_M", ReplyAction="http://WCF/IDataLoggerService/InsertFile_MResponse")]
    void InsertFile_M(byte[] data, string type, string model, string serial, System.DateTime date, string Seq, string Version);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/FileSeqExist", ReplyAction="http://WCF/IDataLoggerService/FileSeqExistResponse")]
    bool FileSeqExist(string type, string model, string serial, int Seq);
   
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/FileExist_M", ReplyAction="http://WCF/IDataLoggerService/FileExist_MResponse")]
    bool FileExist_M(string type, string model, string serial, System.DateTime date);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/ServerUp", ReplyAction="http://WCF/IDataLoggerService/ServerUpResponse")]
    bool ServerUp();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/InsertDatabase_M", ReplyAction="http://WCF/IDataLoggerService/InsertDatabase_MResponse")]
    void InsertDatabase_M(string type, string model, string serial, System.DateTime date, string Seq, string Version);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetSequence", ReplyAction="http://WCF/IDataLoggerService/GetSequenceResponse")]
    int GetSequence(string SerialNum);

    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/GetTags", ReplyAction = "http://WCF/IDataLoggerService/GetTagsResponse")]
    System.Collections.Generic.List<string> GetTags(string type, string model, string serial);


    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/GetTagDefinitions", ReplyAction = "http://WCF/IDataLoggerService/GetTagDefinitionsResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.TagDetails> GetTagDefinitions(string type, string model, string serial);

    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/UploadTag", ReplyAction = "http://WCF/IDataLoggerService/UploadTagResponse")]
    void UploadTag(byte[] data, string type, string model, string serial, string filepath);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/UploadTag_M", ReplyAction="http://WCF/IDataLoggerService/UploadTag_MResponse")]
    bool UploadTag_M(byte[] data, string type, string model, string serial, string filename);

    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/UploadCAN_M", ReplyAction = "http://WCF/IDataLoggerService/UploadCAN_MResponse")]
    bool UploadCAN_M(byte[] data, string type, string model, string serial);

    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/UploadPeers_M", ReplyAction = "http://WCF/IDataLoggerService/UploadPeers_MResponse")]
    bool UploadPeers_M(byte[] data, string type, string model, string serial);

    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/InsertTag", ReplyAction = "http://WCF/IDataLoggerService/InsertTagResponse")]
    void InsertTag(string type, string model, string serial, string filepath);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagData", ReplyAction="http://WCF/IDataLoggerService/GetTagDataResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.TagVariable> GetTagData(System.DateTime from, System.DateTime to, string type, string model, string Serial, string[] tags);
   
    [System.ServiceModel.OperationContractAttribute(Action = "http://WCF/IDataLoggerService/GetMachines", ReplyAction = "http://WCF/IDataLoggerService/GetMachinesResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.Machine> GetMachines();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/FilesExist", ReplyAction="http://WCF/IDataLoggerService/FilesExistResponse")]
    System.Collections.Generic.List<string> FilesExist(System.Collections.Generic.List<string> filepaths);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/SetConfig", ReplyAction="http://WCF/IDataLoggerService/SetConfigResponse")]
    void SetConfig(string config);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetConfig", ReplyAction="http://WCF/IDataLoggerService/GetConfigResponse")]
    string GetConfig(System.Guid machineid);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/FTPSync", ReplyAction="http://WCF/IDataLoggerService/FTPSyncResponse")]
    void FTPSync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/FTPSyncFolder", ReplyAction="http://WCF/IDataLoggerService/FTPSyncFolderResponse")]
    void FTPSyncFolder(string FTPPath);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachineConfigs", ReplyAction="http://WCF/IDataLoggerService/GetMachineConfigsResponse")]
    System.Collections.Generic.List<string> GetMachineConfigs();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/SetMachineState", ReplyAction="http://WCF/IDataLoggerService/SetMachineStateResponse")]
    void SetMachineState(string Serial, string State);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachineState", ReplyAction="http://WCF/IDataLoggerService/GetMachineStateResponse")]
    string GetMachineState(System.Guid MachineID);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachieGuid", ReplyAction="http://WCF/IDataLoggerService/GetMachieGuidResponse")]
    System.Collections.Generic.List<System.Guid> GetMachieGuid();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachineLastOnline", ReplyAction="http://WCF/IDataLoggerService/GetMachineLastOnlineResponse")]
    System.DateTime GetMachineLastOnline(System.Guid MachineID);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetFileDates", ReplyAction="http://WCF/IDataLoggerService/GetFileDatesResponse")]
    System.Collections.Generic.Dictionary<int, string> GetFileDates(System.DateTime from, System.DateTime to, string type, string model, string Serial);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetLinkHostry", ReplyAction="http://WCF/IDataLoggerService/GetLinkHostryResponse")]
    System.Collections.Generic.List<string> GetLinkHostry(System.Guid guid);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/getUserRole", ReplyAction="http://WCF/IDataLoggerService/getUserRoleResponse")]
    int getUserRole();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetUsers", ReplyAction="http://WCF/IDataLoggerService/GetUsersResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.UserClass> GetUsers();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/AddUser", ReplyAction="http://WCF/IDataLoggerService/AddUserResponse")]
    bool AddUser(Joy.TagDefinition.Client.data.UserClass user);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/EditUser", ReplyAction="http://WCF/IDataLoggerService/EditUserResponse")]
    bool EditUser(Joy.TagDefinition.Client.data.UserClass user);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/DeleteUser", ReplyAction="http://WCF/IDataLoggerService/DeleteUserResponse")]
    bool DeleteUser(Joy.TagDefinition.Client.data.UserClass user);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/Logout", ReplyAction="http://WCF/IDataLoggerService/LogoutResponse")]
    bool Logout();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagDataIntervalled", ReplyAction="http://WCF/IDataLoggerService/GetTagDataIntervalledResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.TagVariable> GetTagDataIntervalled(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags, uint milliseconds, int startindex, int limit, string langid);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagDataIntervalledCount", ReplyAction="http://WCF/IDataLoggerService/GetTagDataIntervalledCountResponse")]
    ulong GetTagDataIntervalledCount(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags, uint milliseconds);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagDataOnChangeCount", ReplyAction="http://WCF/IDataLoggerService/GetTagDataOnChangeCountResponse")]
    ulong GetTagDataOnChangeCount(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagDataOnChange", ReplyAction="http://WCF/IDataLoggerService/GetTagDataOnChangeResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.TagVariable> GetTagDataOnChange(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags, int startindex, int limit, string langid);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagDataOnChangeIntervalledCount", ReplyAction="http://WCF/IDataLoggerService/GetTagDataOnChangeIntervalledCountResponse")]
    ulong GetTagDataOnChangeIntervalledCount(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags, uint milliseconds);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagDataOnChangeIntervalled", ReplyAction="http://WCF/IDataLoggerService/GetTagDataOnChangeIntervalledResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.TagVariable> GetTagDataOnChangeIntervalled(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags, uint milliseconds, int startindex, int limit, string langid);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetCanDefinition", ReplyAction="http://WCF/IDataLoggerService/GetCanDefinitionResponse")]
    byte[] GetCanDefinition(string type, string model, string serial);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagDefinition", ReplyAction="http://WCF/IDataLoggerService/GetTagDefinitionResponse")]
    byte[] GetTagDefinition(string type, string model, string serial);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetPeerDefinition", ReplyAction="http://WCF/IDataLoggerService/GetPeerDefinitionResponse")]
    byte[] GetPeerDefinition(string type, string model, string serial);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachineEventTables", ReplyAction="http://WCF/IDataLoggerService/GetMachineEventTablesResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.EventTable> GetMachineEventTables(string type, string model, string serial);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/SetOutputTag", ReplyAction="http://WCF/IDataLoggerService/SetOutputTagResponse")]
    bool SetOutputTag(Joy.TagDefinition.Client.data.Machine m, Joy.TagDefinition.TagVariable TagVars);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetOutputTagDefinitions", ReplyAction="http://WCF/IDataLoggerService/GetOutputTagDefinitionsResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.TagDetails> GetOutputTagDefinitions(Joy.TagDefinition.Client.data.Machine Machine);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/SetFileDates", ReplyAction="http://WCF/IDataLoggerService/SetFileDatesResponse")]
    bool SetFileDates(long ticks, string type, string model, string Serial, System.Collections.Generic.List<int> Sequence);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachineLogFileDetails", ReplyAction="http://WCF/IDataLoggerService/GetMachineLogFileDetailsResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.LogFileDetails> GetMachineLogFileDetails(System.DateTime from, System.DateTime to, string type, string model, string serial);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/DeleteFiles", ReplyAction="http://WCF/IDataLoggerService/DeleteFilesResponse")]
    bool DeleteFiles(string type, string model, string Serial, System.Collections.Generic.List<int> Sequence);
   
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/MoveFiles", ReplyAction="http://WCF/IDataLoggerService/MoveFilesResponse")]
    bool MoveFiles(string type, string model, string Serial, System.Collections.Generic.List<int> Sequence, string path);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/DeleteMachine", ReplyAction="http://WCF/IDataLoggerService/DeleteMachineResponse")]
    bool DeleteMachine(string type, string model, string Serial);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetServerDetails", ReplyAction="http://WCF/IDataLoggerService/GetServerDetailsResponse")]
    Joy.TagDefinition.Client.data.ServerDetail GetServerDetails();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagVersion", ReplyAction="http://WCF/IDataLoggerService/GetTagVersionResponse")]
    string GetTagVersion(string Type, string Model, string Serial);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachineConfigClass", ReplyAction="http://WCF/IDataLoggerService/GetMachineConfigClassResponse")]
    Joy.TagDefinition.Client.data.MachineConfig GetMachineConfigClass(string type, string model, string serial);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/RegisterMachineCallback", ReplyAction="http://WCF/IDataLoggerService/RegisterMachineCallbackResponse")]
    void RegisterMachineCallback(Joy.TagDefinition.Client.data.Machine m);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/DeRegisterMachineCallback", ReplyAction="http://WCF/IDataLoggerService/DeRegisterMachineCallbackResponse")]
    void DeRegisterMachineCallback();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagFromLogFile", ReplyAction="http://WCF/IDataLoggerService/GetTagFromLogFileResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.TagVariable> GetTagFromLogFile(string type, string model, string serial, string filename, System.Collections.Generic.List<string> tags);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetEventTags", ReplyAction="http://WCF/IDataLoggerService/GetEventTagsResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.EventTag> GetEventTags();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetEventMachines", ReplyAction="http://WCF/IDataLoggerService/GetEventMachinesResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.Machine> GetEventMachines();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetMachineEventTags", ReplyAction="http://WCF/IDataLoggerService/GetMachineEventTagsResponse")]
    System.Collections.Generic.List<EventLogText> GetMachineEventTags(string type, string model, string serial, string TagPath);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetAllEventTags", ReplyAction="http://WCF/IDataLoggerService/GetAllEventTagsResponse")]
    System.Collections.Generic.List<Joy.TagDefinition.Client.data.EventTag> GetAllEventTags();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/SetEventTags", ReplyAction="http://WCF/IDataLoggerService/SetEventTagsResponse")]
    void SetEventTags(System.Collections.Generic.List<EventTag> tags);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagEventData", ReplyAction="http://WCF/IDataLoggerService/GetTagEventDataResponse")]
    System.Collections.Generic.List<TagVariable> GetTagEventData(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags, int startindex, int limit, string langid, Joy.TagDefinition.Client.data.FilterTagEvent filter);
  
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetTagEventDataCount", ReplyAction="http://WCF/IDataLoggerService/GetTagEventDataCountResponse")]
    ulong GetTagEventDataCount(System.DateTime from, System.DateTime to, string type, string model, string serial, string[] tags, Joy.TagDefinition.Client.data.FilterTagEvent filter);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetWifiAPs", ReplyAction="http://WCF/IDataLoggerService/GetWifiAPsResponse")]
    System.Collections.Generic.List<WifiAPClass> GetWifiAPs();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetWifiAP", ReplyAction="http://WCF/IDataLoggerService/GetWifiAPResponse")]
    WifiAPClass GetWifiAP(string BaseID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/AddWifiAP", ReplyAction="http://WCF/IDataLoggerService/AddWifiAPResponse")]
    bool AddWifiAP(WifiAPClass AP);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/EditWifiAP", ReplyAction="http://WCF/IDataLoggerService/EditWifiAPResponse")]
    bool EditWifiAP(string BaseId, WifiAPClass AP);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/DeleteWifiAP", ReplyAction="http://WCF/IDataLoggerService/DeleteWifiAPResponse")]
    bool DeleteWifiAP(WifiAPClass AP);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetWifiAPTypes", ReplyAction="http://WCF/IDataLoggerService/GetWifiAPTypesResponse")]
    System.Collections.Generic.List<string> GetWifiAPTypes();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/AddWifiAPType", ReplyAction="http://WCF/IDataLoggerService/AddWifiAPTypeResponse")]
    bool AddWifiAPType(string Name);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/EditWifiAPType", ReplyAction="http://WCF/IDataLoggerService/EditWifiAPTypeResponse")]
    bool EditWifiAPType(string Oldname, string Newname);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/DeleteWifiAPType", ReplyAction="http://WCF/IDataLoggerService/DeleteWifiAPTypeResponse")]
    bool DeleteWifiAPType(string Name);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/SetSiteConfig", ReplyAction="http://WCF/IDataLoggerService/SetSiteConfigResponse")]
    void SetSiteConfig(string config);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/GetSiteConfig", ReplyAction="http://WCF/IDataLoggerService/GetSiteConfigResponse")]
    string GetSiteConfig();

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/getNTP", ReplyAction="http://WCF/IDataLoggerService/getNTPResponse")]
    System.Collections.Generic.List<string> getNTP();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/addNTP", ReplyAction="http://WCF/IDataLoggerService/addNTPResponse")]
    bool addNTP(string ip);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/remNTP", ReplyAction="http://WCF/IDataLoggerService/remNTPResponse")]
    bool remNTP(string ip);

    [System.ServiceModel.OperationContractAttribute(Action="http://WCF/IDataLoggerService/Blah", ReplyAction="http://WCF/IDataLoggerService/BlahResponse")]
    void Blah();
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface ICallback
{
    [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://WCF/IDataLoggerService/Notify")]
    void Notify(string type, string model, string serial, System.DateTime date, string seq, string filename);
    
    [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://WCF/IDataLoggerService/NewTagDef")]
    void NewTagDef(string type, string model, string serial);
}
