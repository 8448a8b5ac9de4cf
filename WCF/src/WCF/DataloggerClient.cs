using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Joy.TagDefinition;
using Joy.TagDefinition.Client.data;

namespace WCF
{
    /// <summary>
    /// Client class to access the datalogger WCF service
    /// </summary>
    public sealed class DataloggerClient
    {
        #region Singleton stuff
        private static DataloggerClient instance = null;
        private static readonly object padlock = new object();

        public static DataloggerClient Instance
        {
            get
            {
                lock (padlock)
                {
                    return instance;
                }
            }
        }
        #endregion

        ~DataloggerClient()
        {
            CloseConnection();
        }

        /// <summary>
        /// WCF proxy object for making calls
        /// </summary>
        private IDataLoggerService client;
        private ChannelFactory<IDataLoggerService> myChannelFactory;
        private int Role = -1;
        private ClientConfiguration.TimeZoneType _WorkingTime = ClientConfiguration.TimeZoneType.UTC;
        private ulong _LastReadCount = 0;
        private int _LastReadCountHash = 0;
        private ulong _LastOnChangeIntervalReadCount = 0;
        private int _LastOnChangeIntervalReadCountHash = 0;

        private int _LastGetTagOnChangeCountHash = 0;
        private ulong _LastGetTagOnChangeCount = 0;

        private int _LastGetTagEventCountHash = 0;
        private ulong _LastGetTagEventCount = 0;

        /// <summary>
        /// DataloggerClient constructor that does all necessary connection setup to the WCF service
        /// </summary>
        /// <param name="Address">Service address</param>
        /// <param name="Username">Username for the service</param>
        /// <param name="Password">Password for the service</param>
        public DataloggerClient(string Address, string Username, string Password)
        {
            instance = null;

            try
            {
                NetTcpBinding myBinding = new NetTcpBinding(SecurityMode.TransportWithMessageCredential, true);

                myBinding.CloseTimeout = new TimeSpan(0, 10, 10);
                myBinding.OpenTimeout = new TimeSpan(0, 10, 10);
                myBinding.ReceiveTimeout = new TimeSpan(0, 30, 10);
                myBinding.SendTimeout = new TimeSpan(0, 10, 10);
                myBinding.MaxBufferPoolSize = Int32.MaxValue;
                myBinding.MaxBufferSize = Int32.MaxValue;
                myBinding.MaxReceivedMessageSize = Int32.MaxValue;
                myBinding.TransferMode = TransferMode.Buffered;
                myBinding.TransactionFlow = false;
                myBinding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
                myBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

                myBinding.ReaderQuotas.MaxDepth = Int32.MaxValue;
                myBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
                myBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
                myBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
                myBinding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;

                EndpointAddress endpoint = new EndpointAddress(new Uri("net.tcp://" + Address + "/Service"), new DnsEndpointIdentity("joy.datalogger"));

                myChannelFactory = new DuplexChannelFactory<IDataLoggerService>(Callback.Instance, myBinding, endpoint);

                myChannelFactory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.PeerOrChainTrust;
                myChannelFactory.Credentials.UserName.UserName = Username;
                myChannelFactory.Credentials.UserName.Password = Password;

                //Set quotas for max items
                System.ServiceModel.Description.OperationDescriptionCollection operationDescriptions = myChannelFactory.Endpoint.Contract.Operations;

                // iterate through the element collection to set each behavior 
                foreach (System.ServiceModel.Description.OperationDescription op in operationDescriptions)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dcABehavior =
                        op.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>();
                    dcABehavior.MaxItemsInObjectGraph = int.MaxValue;
                }

                client = myChannelFactory.CreateChannel();
            }
            catch (System.Exception)
            {

            }

            instance = this;
        }

        private void ProxyServiceFactory_Faulted(object sender, EventArgs e)
        {
            Console.WriteLine("faulted state");
        }


        #region serviceinfo
        /// <summary>
        /// Obtains version information from WCF service
        /// </summary>
        /// <returns>Service version number</returns>
        public string GetServiceVersion()
        {
            return client.GetServiceVersion();
        }
        #endregion

        #region Tag Data

        /// <summary>
        /// Returns text formatted data for the specified time period from the specified Machine
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="Serial">Machine serial number</param>
        /// <param name="CANID">Log file Sequence Number</param>
        /// <returns>Requested text formatted data. Returns null on error</returns>
        public List<string> GetData(DateTime from, DateTime to, string type, string model, string Serial, string CANID)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            try
            {
                return client.GetData(from, to, type, model, Serial, CANID);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }


            return null;
        }

        /// <summary>
        /// Returns a list of tag types on the server
        /// </summary>
        /// <returns>List of tag types as text</returns>
        public List<string> GetDirTypes()
        {
            return client.GetDirT();
        }

        /// <summary>
        /// Returns a list of tag types on the server
        /// </summary>
        /// <param name="Type">Type filter</param>
        /// <returns>List of models of a specified type</returns>
        public List<string> GetDirModels(string Type)
        {
            return client.GetDirM(Type);
        }

        /// <summary>
        /// Returns a list of serial numbers on the server matching type and model
        /// </summary>
        /// <param name="Type">Machine type</param>
        /// <param name="Model">Machine model</param>
        /// <returns>List of serial numbers matching type and model</returns>
        public List<string> GetDirSerials(string Type, string Model)
        {
            return client.GetDirS(Type, Model);
        }

        /// <summary>
        /// Get first and last available dates for the specified machine
        /// </summary>
        /// <param name="Type">Machine type</param>
        /// <param name="Model">Machine model</param>
        /// <param name="SNum">Machine serial number</param>
        /// <returns>string formated as "yyyy-MM-dd HH:mm:ss;yyyy-MM-dd HH:mm:ss". Returns ";" on error</returns>
        public string GetDate(string Type, string Model, string SNum)
        {
            string str = client.GetDate(Type, Model, SNum);

            if (_WorkingTime == ClientConfiguration.TimeZoneType.UTC)
                return str;

            TimeZoneInfo tz;

            if (_WorkingTime == ClientConfiguration.TimeZoneType.Local)
                tz = TimeZoneInfo.Local;
            else//(_WorkingTime == ClientConfiguration.TimeZoneType.Other)
                tz = TimeZoneInfo.FindSystemTimeZoneById(DefinedTimeZone);

            if (str != ";")
            {
                string[] tmp = str.Split(';');

                DateTime from = Convert.ToDateTime(tmp[0]);
                from = TimeZoneInfo.ConvertTimeFromUtc(from, tz);
                DateTime to = Convert.ToDateTime(tmp[1]);
                to = TimeZoneInfo.ConvertTimeFromUtc(to, tz);

                str = from.ToString("yyyy-MM-dd HH:mm:ss") + ";" + to.ToString("yyyy-MM-dd HH:mm:ss");
            }
            
            return str;
        }

        /// <summary>
        /// Get first and last available dates for the specified machine
        /// </summary>
        /// <param name="Type">Machine type</param>
        /// <param name="Model">Machine model</param>
        /// <param name="SNum">Machine serial number</param>
        /// <param name="from">date of first file found will be updated to this variable</param>
        /// <param name="to">date of last file found will be updated to this variable</param>
        /// <returns>true on success</returns>
        public bool GetDate(string Type, string Model, string SNum, ref DateTime from, ref DateTime to)
        {
            string str = client.GetDate(Type, Model, SNum);

            if (str == ";")
                return false;
            else
            {
                string[] tmp = str.Split(';');

                from = Convert.ToDateTime(tmp[0]);
                to = Convert.ToDateTime(tmp[1]);

                if (_WorkingTime == ClientConfiguration.TimeZoneType.UTC)
                    return true;

                TimeZoneInfo tz;

                if (_WorkingTime == ClientConfiguration.TimeZoneType.Local)
                    tz = TimeZoneInfo.Local;
                else//(_WorkingTime == ClientConfiguration.TimeZoneType.Other)
                    tz = TimeZoneInfo.FindSystemTimeZoneById(DefinedTimeZone);

                from = TimeZoneInfo.ConvertTimeFromUtc(from, tz);
                to = TimeZoneInfo.ConvertTimeFromUtc(to, tz);

                return true;
            }
        }

        /// <summary>
        /// Get the last sequence key used. Incremented after every TAG upload.
        /// </summary>
        /// <param name="SerialNum">CAN ID of the log file requiring the sequence number</param>
        /// <returns>Returns the last incremented sequence number. This resets on server restart</returns>
        public int GetSequence(string SerialNum)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Editor)
                throw new Exceptions.LoginException("User does not have access to the GetSequence function");

            return client.GetSequence(SerialNum);
        }
        /// <summary>
        /// Get list of TAG paths for specific log files
        /// </summary>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Log file Serial</param>
        /// <returns>List of TAG paths</returns>
        public List<string> GetTags(string type, string model, string serial)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Writer)
                throw new Exceptions.LoginException("User does not have access to the GetTags function");

            return client.GetTags(type, model, serial);
        }

        /// <summary>
        /// Upload a zipped TAG file to the server. This calls InsertTag on server side to unzip and insert TAG file
        /// </summary>
        /// <param name="data">ZIP file to upload</param>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Log file Serial</param>
        /// <param name="filepath">Remote file directory on server, set to empty since currently not supported</param>
        public void UploadTag(byte[] data,string type, string model, string serial, string filepath)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Writer)
                throw new Exceptions.LoginException("User does not have access to the UploadTag function");

            client.UploadTag(data, type, model, serial, filepath);
        }

        /// <summary>
        /// Upload a MACHINE TAG file to the server for processing
        /// </summary>
        /// <param name="data">ZIP file to upload</param>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Machine Serial</param>
        /// <param name="filename">Logfile filename minus .zip extension, used as log file time stamp on server</param>
        /// <returns>True on success</returns>
        public bool UploadTag_M(byte[] data, string type, string model, string serial, string filename)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Editor)
                throw new Exceptions.LoginException("User does not have access to the UploadTag_M function");

            return client.UploadTag_M(data, type, model, serial, filename);
        }

        /// <summary>
        /// Upload a MACHINE CAN file to the server for processing
        /// </summary>
        /// <param name="data">ZIP file to upload</param>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Machine Serial</param>
        /// <returns>True on success</returns>
        public bool UploadCAN_M(byte[] data, string type, string model, string serial)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Editor)
                throw new Exceptions.LoginException("User does not have access to the UploadCAN_M function");

            return client.UploadCAN_M(data, type, model, serial);
        }

        /// <summary>
        /// Upload a MACHINE CAN file and logfile to the server for processing
        /// </summary>
        /// <param name="data">ZIP file to upload</param>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Machine Serial</param>
        /// <returns>True on success</returns>
        public bool UploadPeers_M(byte[] data, string type, string model, string serial)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Editor)
                throw new Exceptions.LoginException("User does not have access to the UploadPeers_M function");

            return client.UploadPeers_M(data, type, model, serial);
        }

        /// <summary>
        /// Create a TAGVAR record for a new TAG logfile uploaded onto the server. 
        /// Use this instead of UploadTag if the caller has already uploaded the logfile, and just needs to create a record for it in the database.
        /// You will have to upload the file separately.
        /// </summary>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Log file Serial</param>
        /// <param name="filepath">Logfile path and filenname with extension</param>
        public void InsertTag(string type, string model, string serial, string filepath)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Writer)
                throw new Exceptions.LoginException("User does not have access to the InsertTag function");

            client.InsertTag(type, model, serial, filepath);
        }

        public void InsertFile_M(byte[] data, string type, string model, string serial, DateTime date, string Seq, string Version)
        {
            client.InsertFile_M(data, type, model, serial, date, Seq, Version);
        }

        public void InsertDatabase_M(string type, string model, string serial, DateTime date, string Seq, string Version)
        {
            client.InsertDatabase_M(type, model, serial, date, Seq, Version);
        }

        /// <summary>
        /// Check if current setup already has a machine file with the same time stamp (Filename)
        /// </summary>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="date">Time stamp of file</param>
        /// <returns>True if a file with the same time stamp already exists</returns>
        public bool FileExist_M(string type, string model, string serial, DateTime date)
        {
            return client.FileExist_M(type, model, serial, date);
        }

        /// <summary>
        /// Check a tagfile exists for the specified sequence number
        /// </summary>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Log file Serial</param>
        /// <param name="Seq">Seqence numbe to check</param>
        /// <returns>True if already exists</returns>
        public bool FileSeqExist(string type, string model, string serial, int Seq)
        {
            return client.FileSeqExist(type, model, serial, Seq);
        }

        /// <summary>
        /// Call to ping the WCF service to confirm service is up and running
        /// </summary>
        /// <returns>True if server service is up</returns>
        public bool ServerUp()
        {
            bool up = client.ServerUp();

            try
            {
                Role = client.getUserRole();
            }
            catch (Exception)
            {
            }

            return up;
        }

        /// <summary>
        /// DEPRECIATED - Since the constant tag ordering
        /// Get data within requested time frame with the given tags
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="Serial">Machine Serial</param>
        /// <param name="tags">Tags to request</param>
        /// <returns>List of tag data records</returns>
        public List<TagVariable> GetTagData(DateTime from, DateTime to, string type, string model, string Serial, string[] tags)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Writer)
                throw new Exceptions.LoginException("User does not have access to the GetTagData function");

            return client.GetTagData(from, to, type, model, Serial, tags);
        }

        /// <summary>
        /// Gets list of tags for the specified machine and their definitions
        /// </summary>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Machine Serial</param>
        /// <returns>List of tags in the machine</returns>
        public List<TagDetails> GetTagDefinitions(string type, string model, string serial)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.NoAccess)
                throw new Exceptions.LoginException("User does not have access to the GetTagDefinitions function");
            try
            {
                return client.GetTagDefinitions(type, model, serial);
            }
            catch (Exception ex)
            {
                if (ex.Message == "NO_TAG_FOUND")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }
        }

        /// <summary>
        /// Get list of machines with available log files
        /// </summary>
        /// <returns>List of machines</returns>
        public List<Machine> GetMachines()
        {
            return client.GetMachines();
        }

        /// <summary>
        /// DEPRECIATED - Since the constant tag ordering
        /// Get data within requested time frame for all available tags
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <returns>List of tag data records</returns>
        public List<TagVariable> GetAllTagData(DateTime from, DateTime to, Machine machine)
        {

            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Writer)
                throw new Exceptions.LoginException("User does not have access to the GetAllTagData function");

            return GetTagData(from, to, machine, (string[])null);
        }

        /// <summary>
        /// DEPRECIATED - Since the constant tag ordering
        /// Get data within requested time frame with the given tags
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">Tags to request</param>
        /// <returns>List of tag data records</returns>
        public List<TagVariable> GetTagData(DateTime from, DateTime to, Machine machine, string[] tags)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Writer)
                throw new Exceptions.LoginException("User does not have access to the GetTagData function");

            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagData(from, to, type, model, serial, tags);
        }

        /// <summary>
        /// DEPRECIATED - Since the constant tag ordering
        /// Get Tag data range of the specified machine with the matching tags in the given date range
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time from</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">The tags requested from the above mentioned machine</param>
        /// <returns>List of tag data records</returns>
        public List<TagVariable> GetTagData(DateTime from, DateTime to, Machine machine, List<TagDetails> tags)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Writer)
                throw new Exceptions.LoginException("User does not have access to the GetTagData function");

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                arrayTags[count++] = t.TagName;
            }

            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagData(from, to, type, model, serial, arrayTags);
        }

        /// <summary>
        /// Check a set of filenames exist on the server. This is used by the TAG terminal emulator to ensure it doesnt upload duplicate files.
        /// </summary>
        /// <param name="filepaths">list of filepaths to check. Must include extension to ensure proper matching</param>
        /// <returns>List of filepaths that already exist</returns>
        public List<string> FilesExist(List<string> filepaths)
        {
            return client.FilesExist(filepaths);
        }

        #endregion

        #region configStuff
        public void SetConfig(string config)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Editor)
                throw new Exceptions.LoginException("User does not have access to the SetConfig function");

            client.SetConfig(config);
        }

        public string GetConfig(Guid machineid)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Editor)
                throw new Exceptions.LoginException("User does not have access to the GetConfig function");

            return client.GetConfig(machineid);
        }

        /// <summary>
        /// Forces sync and reload of all config files. This should only really be used once and rarley called after initial server setup.
        /// It just forwards to FTPSyncFolder with the default config folder path of "/datalogger/machine/config/"
        /// </summary>
        public void FTPSync()
        {
            client.FTPSync();
        }

        /// <summary>
        /// Forces sync and reload of Config files from a specific path on the FTP
        /// </summary>
        /// <param name="FTPPath">FTP path to sync from and load config files from</param>
        public void FTPSyncFolder(string FTPPath)
        {
            client.FTPSyncFolder(FTPPath);
        }

        /// <summary>
        /// Gets list of current machine config files.
        /// </summary>
        /// <returns>List of Config file names and their relative paths on the server</returns>
        public List<string> GetMachineConfigs()
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Editor)
                throw new Exceptions.LoginException("User does not have access to the GetMachineConfigs function");

            return client.GetMachineConfigs();
        }

        /// <summary>
        /// Sets the state (status) of the specified machine
        /// </summary>
        /// <param name="Serial">Machine Serial</param>
        /// <param name="State">Machine state to set</param>
        public void SetMachineState(string Serial, string State)
        {
            client.SetMachineState(Serial, State);
        }

        /// <summary>
        /// Gets current machine state for the specified machine
        /// </summary>
        /// <param name="MachineID">Machine GUID</param>
        /// <returns>string about machine state</returns>
        public string GetMachineState(Guid MachineID)
        {
            return client.GetMachineState(MachineID);
        }

        /// <summary>
        /// Gets list of machines on the server. Only returns what server has in internal buffer, no database access request.
        /// </summary>
        /// <returns>List of machine GUIDs</returns>
        public List<Guid> GetMachineGuid()
        {
            return client.GetMachieGuid();
        }

        /// <summary>
        /// Gets the last known time the machine was online
        /// </summary>
        /// <param name="MachineID">Machine Guid</param>
        /// <returns>DateTime of last online event</returns>
        public DateTime GetMachineLastOnline(Guid MachineID)
        {
            return client.GetMachineLastOnline(MachineID);
        }

        /// <summary>
        /// Returns list of available log files within specified time
        /// </summary>
        /// <param name="from">Time from</param>
        /// <param name="to">Time to</param>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="Serial">Machine Serial</param>
        /// <returns>Dictionary of log files, Dictionary Key = Sequence key, Dict Value = Date and time</returns>
        public Dictionary<int, string> GetFileDates(DateTime from, DateTime to, string type, string model, string Serial)
        {
            Dictionary<int, string> datetokenlocal = new Dictionary<int, string>();

            UpdateAccordingToTimeZone(ref from, ref to);

            Dictionary<int, string> datetoken = client.GetFileDates(from, to, type, model, Serial);

            if (_WorkingTime == ClientConfiguration.TimeZoneType.UTC)
                return datetoken;
            
            TimeZoneInfo tz;

            if (_WorkingTime == ClientConfiguration.TimeZoneType.Local)
                tz = TimeZoneInfo.Local;
            else//(_WorkingTime == ClientConfiguration.TimeZoneType.Other)
                tz = TimeZoneInfo.FindSystemTimeZoneById(DefinedTimeZone);

            if (datetoken.Count > 0)
            {
                DateTime value;
                foreach (KeyValuePair<int, string> kvp in datetoken)
                {
                    value = Convert.ToDateTime(kvp.Value);
                    value = TimeZoneInfo.ConvertTimeFromUtc(value, tz);

                    datetokenlocal.Add(kvp.Key, value.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                return datetokenlocal;
            }
            else
                return datetoken;
        }

        #endregion

        /// <summary>
        /// Gets a list of IP address that the machine has connected to for more accuracy.
        /// </summary>
        /// <param name="guid">Machine Guid obtained from GetMachineGuid</param>
        /// <returns>List of IP address the machine has been configured to connect to</returns>
        public List<string> GetLinkHostry(Guid guid)
        {
            return client.GetLinkHostry(guid);
        }

        /// <summary>
        /// Gets the current user's rights.
        /// </summary>
        /// <returns>Integer indicating user rights from no login status '-1' to full admin rights '0'.</returns>
        public int getUserRole()
        {
            return client.getUserRole();
        }

        /// <summary>
        /// Gets user list with their respective rights. Requires administration rights for success.
        /// </summary>
        /// <returns>List of users and their respective rights</returns>
        public List<UserClass> GetUsers()
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Administrator)
                throw new Exceptions.LoginException("User does not have access to the GetUsers function");

            return client.GetUsers();
        }

        /// <summary>
        /// Add the specified user. Requires administration rights for success.
        /// </summary>
        /// <param name="user">User defined in the UserClass enum class</param>
        /// <returns>True on success addition</returns>
        public bool AddUser(UserClass user)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Administrator)
                throw new Exceptions.LoginException("User does not have access to the AddUser function");

            return client.AddUser(user);
        }

        /// <summary>
        /// Edits user(s). Requires administration rights for success.
        /// </summary>
        /// <param name="user">New user details to replace previous. Obtain user details previously and modify required fields</param>
        /// <returns>True on success</returns>
        public bool EditUser(UserClass user)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Administrator)
                throw new Exceptions.LoginException("User does not have access to the EditUser function");

            return client.EditUser(user);
        }

        /// <summary>
        /// Deletes specified user if user exists in databae. Requires administration rights for success.
        /// </summary>
        /// <param name="user">User to delete. Obtain a valid UserClass user via GetUsers</param>
        /// <returns>True on success</returns>
        public bool DeleteUser(UserClass user)
        {
            if (Role > (int)Joy.TagDefinition.Client.data.UserClass.UserTypes.Administrator)
                throw new Exceptions.LoginException("User does not have access to the DeleteUser function");

            return client.DeleteUser(user);
        }

        /// <summary>
        /// Logs the current user out of the service.
        /// </summary>
        public void logout()
        {
            instance = null;//set as null so that it can be reload
            client.Logout();
        }

        /// <summary>
        /// Allows user to close the connection. They will still have access to the service but if closed this method has to be called otherwise the connection will stay open..
        /// </summary>
        public void CloseConnection()
        {
            instance = null;
            myChannelFactory?.Abort();
            myChannelFactory?.Close();
        }

        /// <summary>
        /// Allows user to close the proxy between the client and the datalogger. Recomended to call this function at the end of all communication.
        /// </summary>
        public void close()
        {
            instance = null;
        }

        /// <summary>
        /// Get the CAN definitions for the specified machine
        /// </summary>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Machine Serial</param>
        /// <returns>Zipped file containing XML definitions in General Purpose CAN Language for the machine in the UTF8 format</returns>
        public byte[] GetCanDefinition(string type, string model, string serial)
        {
            return client.GetCanDefinition(type, model, serial);
        }

        /// <summary>
        /// Get the TAG definitions for the specified machine
        /// </summary>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Machine Serial</param>
        /// <returns>Zipped file containing XML definitions in TAG Language for the machine in the UTF8 format</returns>
        public byte[] GetTagDefinition(string type, string model, string serial)
        {
            return client.GetTagDefinition(type, model, serial);
        }

        /// <summary>
        /// Get the PEER definitions for the specified machine
        /// </summary>
        /// <param name="type">Machine Type</param>
        /// <param name="model">Machine Model</param>
        /// <param name="serial">Machine Serial</param>
        /// <returns>Zipped file containing XML definitions in Peer P2P Communication Language for the machine in the UTF8 format</returns>
        public byte[] GetPeerDefinition(string type, string model, string serial)
        {
            return client.GetPeerDefinition(type, model, serial);
        }

        /// <summary>
        /// The timezone to use as defined by the ClientConfiguration.WorkingTime.Timezone enum, Timezone should be configured during client setup.
        /// </summary>
        public string DefinedTimeZone
        {
            get { return this._DefinedTimeZone; }
            set { this._DefinedTimeZone = value; }
        }

        /// <summary>
        /// Client time zone to use for all timings, given as {UTC, Local and Timezone type}
        /// </summary>
        public Joy.TagDefinition.Client.data.ClientConfiguration.TimeZoneType WorkingTime { get { return _WorkingTime; } set { _WorkingTime = value; } }
        private string _DefinedTimeZone;

        /// <summary>
        /// Private function to update date depending on client date preference
        /// </summary>
        /// <param name="from">DateTime reference of from date to update according to time preference</param>
        /// <param name="to">DateTime reference of to date to update according to time preference</param>
        protected void UpdateAccordingFromTimeZone(ref DateTime from, ref DateTime to)
        {
            switch (this.WorkingTime)
            {
                case ClientConfiguration.TimeZoneType.Local:
                    from = TimeZoneInfo.ConvertTimeFromUtc(from, TimeZoneInfo.Local);
                    to = TimeZoneInfo.ConvertTimeFromUtc(to, TimeZoneInfo.Local);
                    break;
                case ClientConfiguration.TimeZoneType.Other:
                    if (!string.IsNullOrEmpty(this.DefinedTimeZone))
                    {
                        TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById(this.DefinedTimeZone);

                        if (tz != null)
                        {
                            try
                            {
                                from = from.Add(tz.GetUtcOffset(from));
                                from = new DateTime(from.Ticks, DateTimeKind.Local);

                                to = to.Add(tz.GetUtcOffset(to));
                                to = new DateTime(to.Ticks, DateTimeKind.Local);
                            }
                            catch (System.ArgumentException)
                            {
                                Console.WriteLine("Could not convert to specified timezone");

                            }
                        }
                        else
                        {
                            Console.WriteLine("Using UTC");
                        }
                    }
                    break;
                case ClientConfiguration.TimeZoneType.UTC:
                    //do nothing, already utc

                    break;
            }
        }

        /// <summary>
        /// Private function to update date depending on client date preference
        /// </summary>
        /// <param name="from">DateTime reference of from date to update according to time preference</param>
        /// <param name="to">DateTime reference of to date to update according to time preference</param>
        protected void UpdateAccordingToTimeZone(ref DateTime from, ref DateTime to)
        {
            switch (this.WorkingTime)
            {
                case ClientConfiguration.TimeZoneType.Local:
                    from = TimeZoneInfo.ConvertTimeToUtc(from);
                    to = TimeZoneInfo.ConvertTimeToUtc(to);

                    break;
                case ClientConfiguration.TimeZoneType.Other:
                    if (!string.IsNullOrEmpty(this.DefinedTimeZone))
                    {
                        TimeZoneInfo tz = TimeZoneInfo.FindSystemTimeZoneById(this.DefinedTimeZone);

                        if (tz != null)
                        {
                            try
                            {
                                from = from.Subtract(tz.GetUtcOffset(from));
                                from = new DateTime(from.Ticks, DateTimeKind.Utc);

                                to = to.Subtract(tz.GetUtcOffset(to));
                                to = new DateTime(to.Ticks, DateTimeKind.Utc);
                            }
                            catch (System.ArgumentException)
                            {
                                Console.WriteLine("Could not convert to specified timezone");

                            }
                        }
                        else
                        {
                            Console.WriteLine("Using UTC");
                        }
                    }
                    break;
                case ClientConfiguration.TimeZoneType.UTC:
                    //do nothing, already utc
                    break;
            }
        }

        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machien model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="tags">TagDetails received from GetTagDetails</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, List<TagDetails> tags, uint milliseconds)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            int hash = 0;
            hash += from.GetHashCode();
            hash += to.GetHashCode();
            hash += type.GetHashCode();
            hash += model.GetHashCode();
            hash += serial.GetHashCode();
            hash += milliseconds.GetHashCode();

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                hash += t.GetHashCode();
                arrayTags[count++] = t.TagName;
            }

            if (_LastReadCountHash == hash)
            {
                return _LastReadCount;
            }

            try
            {
                _LastReadCount = client.GetTagDataIntervalledCount(from, to, type, model, serial, arrayTags, milliseconds);
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "REP_MACHINE_DEF_LOAD_FAULT")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }

            _LastReadCountHash = hash;
            return _LastReadCount;
        }
        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="m">Machine object</param>
        /// <param name="tags">TagDetails received from GetTagDetails</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataIntervalledCount(DateTime from, DateTime to, Machine m, List<TagDetails> tags, uint milliseconds)
        {
            return this.GetTagDataIntervalledCount(from, to, m.Type, m.Model, m.Serial, tags, milliseconds);
        }
        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machien model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="stags">Array of TAGS</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, string[] stags, uint milliseconds)
        {
            if (stags == null)
                throw new NullReferenceException("Tag array cannot be null");

            UpdateAccordingToTimeZone(ref from, ref to);

            int hash = 0;
            hash += from.GetHashCode();
            hash += to.GetHashCode();
            hash += type.GetHashCode();
            hash += model.GetHashCode();
            hash += serial.GetHashCode();
            hash += milliseconds.GetHashCode();

            foreach (string s in stags)
            {
                hash += s.GetHashCode();
            }

            if (_LastReadCountHash == hash)
            {
                return _LastReadCount;
            }

            try
            {
                _LastReadCount = client.GetTagDataIntervalledCount(from, to, type, model, serial, stags, milliseconds);
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "REP_MACHINE_DEF_LOAD_FAULT")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }
            _LastReadCountHash = hash;
            return _LastReadCount;
        }
        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="m">Machine object</param>
        /// <param name="tags">Array of TAGS</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataIntervalledCount(DateTime from, DateTime to, Machine m, string[] tags, uint milliseconds)
        {
            return this.GetTagDataIntervalledCount(from, to, m.Type, m.Model, m.Serial, tags, milliseconds);
        }

        /// <summary>
        /// Get tag data to disk at the specified intervals
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">Array of TAGS</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <returns>List of tagdata records</returns>
        public List<TagVariable> GetTagDataIntervalled(DateTime from, DateTime to, Machine machine, string[] tags, uint milliseconds, int startindex, int limit)
        {
            return GetTagDataIntervalled(from, to, machine, tags, milliseconds, startindex, limit, null);
        }
        public List<TagVariable> GetTagDataIntervalled(DateTime from, DateTime to, Machine machine, string[] tags, uint milliseconds, int startindex, int limit, string langid)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagDataIntervalled(from, to, type, model, serial, tags, milliseconds, startindex, limit, langid);//100,000
        }


        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machien model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="tags">OnChange tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataOnChangeIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, string[] tags, uint milliseconds)
        {
            if (tags == null)
                throw new NullReferenceException("Tag array cannot be null");

            UpdateAccordingToTimeZone(ref from, ref to);

            int hash = 0;
            hash += from.GetHashCode();
            hash += to.GetHashCode();
            hash += type.GetHashCode();
            hash += model.GetHashCode();
            hash += serial.GetHashCode();
            hash += milliseconds.GetHashCode();

            foreach (string s in tags)
            {
                hash += s.GetHashCode();
            }

            if (_LastOnChangeIntervalReadCountHash == hash)
            {
                return _LastOnChangeIntervalReadCount;
            }

            try
            {
                _LastOnChangeIntervalReadCount = client.GetTagDataOnChangeIntervalledCount(from, to, type, model, serial, tags, milliseconds);
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "REP_MACHINE_DEF_LOAD_FAULT")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }
            _LastOnChangeIntervalReadCountHash = hash;
            return _LastOnChangeIntervalReadCount;
        }
        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="m">Machine object</param>
        /// <param name="tags">OnChange tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataOnChangeIntervalledCount(DateTime from, DateTime to, Machine m, string[] tags, uint milliseconds)
        {
            return this.GetTagDataOnChangeIntervalledCount(from, to, m.Type, m.Model, m.Serial, tags, milliseconds);
        }
        /// <summary>
        /// Gets OnChange tag data to disk at the specified intervals
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">OnChange tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <returns>List of tagdata records</returns>
        public List<TagVariable> GetTagDataOnChangeIntervalled(DateTime from, DateTime to, Machine machine, string[] tags, uint milliseconds, int startindex, int limit)
        {
            return GetTagDataOnChangeIntervalled(from, to, machine, tags, milliseconds, startindex, limit, null);
        }
        /// <summary>
        /// Gets OnChange tag data to disk at the specified intervals
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">OnChange tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <param name="langid">language id to use</param>
        /// <returns>List of tagdata records</returns>
        public List<TagVariable> GetTagDataOnChangeIntervalled(DateTime from, DateTime to, Machine machine, string[] tags, uint milliseconds, int startindex, int limit, string langid)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagDataOnChangeIntervalled(from, to, type, model, serial, tags, milliseconds, startindex, limit, langid);//100,000
        }

        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machien model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="tags">TagDetails obtained from GetTagDetails</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataOnChangeIntervalledCount(DateTime from, DateTime to, string type, string model, string serial, List<TagDetails> tags, uint milliseconds)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            int hash = 0;
            hash += from.GetHashCode();
            hash += to.GetHashCode();
            hash += type.GetHashCode();
            hash += model.GetHashCode();
            hash += serial.GetHashCode();
            hash += milliseconds.GetHashCode();

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                hash += t.GetHashCode();
                arrayTags[count++] = t.TagName;
            }

            if (_LastOnChangeIntervalReadCountHash == hash)
            {
                return _LastOnChangeIntervalReadCount;
            }

            try
            {
                _LastOnChangeIntervalReadCount = client.GetTagDataOnChangeIntervalledCount(from, to, type, model, serial, arrayTags, milliseconds);
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "REP_MACHINE_DEF_LOAD_FAULT")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }
            _LastOnChangeIntervalReadCountHash = hash;
            return _LastOnChangeIntervalReadCount;
        }
        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="m">Machine object</param>
        /// <param name="tags">TagDetails received from GetTagDetails</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataOnChangeIntervalledCount(DateTime from, DateTime to, Machine m, List<TagDetails> tags, uint milliseconds)
        {
            return this.GetTagDataOnChangeIntervalledCount(from, to, m.Type, m.Model, m.Serial, tags, milliseconds);
        }
        /// <summary>
        /// Gets OnChange tag data to disk at the specified intervals
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">OnChange tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <returns>List of tagdata records</returns>
        public List<TagVariable> GetTagDataOnChangeIntervalled(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, uint milliseconds, int startindex, int limit)
        {
            return GetTagDataOnChangeIntervalled(from, to, machine, tags, milliseconds, startindex, limit, null);
        }
        /// <summary>
        /// Gets OnChange tag data to disk at the specified intervals
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">OnChange tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <param name="langid">language id to use</param>
        /// <returns>List of tagdata records</returns>
        public List<TagVariable> GetTagDataOnChangeIntervalled(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, uint milliseconds, int startindex, int limit, string langid)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                arrayTags[count++] = t.TagName;
            }

            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagDataOnChangeIntervalled(from, to, type, model, serial, arrayTags, milliseconds, startindex, limit, langid);//100,000
        }

        /// <summary>
        /// Gets tag data at the specified intervals in the background and passes it to the callback
        /// a page at a time; the last page passed is empty
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">Standard tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="callback">Callback to handle data</param>
        /// <returns>Always null, data is passed to the callback</returns>
        public List<TagVariable> GetTagDataIntervalledAsync(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, uint milliseconds, HandleTagData callback)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            string[] stags = new string[tags.Count];
            int count = 0;

            foreach (TagDetails t in tags)
            {
                stags[count++] = t.TagName;
            }

            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;
            
            Task.Factory.StartNew(() =>
                {
                    List<TagVariable> list = null;
                    int c = -1;
                    int resultcount = 0;

                    // pages through the results until the server returns an empty page
                    while (c != 0)
                    {
                        list = this.client.GetTagDataIntervalled(from, to, type, model, serial, stags, milliseconds, resultcount, 10000, null);
                        c = list.Count;
                        resultcount += c;

                        callback.Invoke(list);
                    }
                });

            return null;
        }

        /// <summary>
        /// Gets tag data at the specified intervals
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">Standard tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <returns>List of tagdata records</returns>
        public List<TagVariable> GetTagDataIntervalled(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, uint milliseconds, int startindex, int limit)
        {
            return GetTagDataIntervalled(from, to, machine, tags, milliseconds, startindex, limit, null);
        }
        /// <summary>
        /// Gets tag data at the specified intervals
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine obtained from GetMachines via the Machine::Index</param>
        /// <param name="tags">Standard tags</param>
        /// <param name="milliseconds">Millisecond interval</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <param name="langid">language id to use</param>
        /// <returns>List of tagdata records</returns>
        public List<TagVariable> GetTagDataIntervalled(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, uint milliseconds, int startindex, int limit, string langid)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                arrayTags[count++] = t.TagName;
            }

            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagDataIntervalled(from, to, type, model, serial, arrayTags, milliseconds, startindex, limit, langid);//100,000
        }

        public ulong GetTagDataOnChangeCount(DateTime from, DateTime to, Machine machine, List<TagDetails> tags)
        {
            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            UpdateAccordingToTimeZone(ref from, ref to);

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            int hash = 0;

            hash += from.GetHashCode();
            hash += to.GetHashCode();
            hash += type.GetHashCode();
            hash += model.GetHashCode();
            hash += serial.GetHashCode();

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                hash += t.GetHashCode();
                arrayTags[count++] = t.TagName;
            }

            if (_LastGetTagOnChangeCountHash == hash)
            {
                return _LastGetTagOnChangeCount;
            }

            try
            {
                _LastGetTagOnChangeCount = client.GetTagDataOnChangeCount(from, to, type, model, serial, arrayTags);
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "REP_MACHINE_DEF_LOAD_FAULT")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }
            _LastGetTagOnChangeCountHash = hash;
            return _LastGetTagOnChangeCount;
        }
        /// <summary>
        /// This function gets data only when there is a change in value, not when they are held at a constant value
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine to connect to</param>
        /// <param name="tags">Tag details taken from GetTagDefinitions</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <returns>Returns a List of TagVariable</returns>
        public List<TagVariable> GetTagDataOnChange(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, int startindex, int limit)
        {
            return GetTagDataOnChange(from, to, machine, tags, startindex, limit, null);
        }
        /// <summary>
        /// This function gets data only when there is a change in value, not when they are held at a constant value
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine to connect to</param>
        /// <param name="tags">Tag details taken from GetTagDefinitions</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <param name="langid">language id to use</param>
        /// <returns>Returns a List of TagVariable</returns>
        public List<TagVariable> GetTagDataOnChange(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, int startindex, int limit, string langid)
        {
            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            UpdateAccordingToTimeZone(ref from, ref to);

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                arrayTags[count++] = t.TagName;
            }

            return client.GetTagDataOnChange(from, to, type, model, serial, arrayTags, startindex, limit, langid);
        }

        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine to connect to</param>
        /// <param name="tags">Tag details taken from GetTagDefinitions</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataOnChangeCount(DateTime from, DateTime to, Machine machine, string[] tags)
        {
            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            UpdateAccordingToTimeZone(ref from, ref to);

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            int hash = 0;

            hash += from.GetHashCode();
            hash += to.GetHashCode();
            hash += type.GetHashCode();
            hash += model.GetHashCode();
            hash += serial.GetHashCode();

            foreach (string s in tags)
            {
                hash += s.GetHashCode();
            }

            if (_LastGetTagOnChangeCountHash == hash)
            {
                return _LastGetTagOnChangeCount;
            }

            try
            {
                _LastGetTagOnChangeCount = client.GetTagDataOnChangeCount(from, to, type, model, serial, tags);
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "REP_MACHINE_DEF_LOAD_FAULT")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }
            _LastGetTagOnChangeCountHash = hash;
            return _LastGetTagOnChangeCount;
        }
        /// <summary>
        /// This function gets data only when there is a change in value, not when they are held at a constant value
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine to connect to</param>
        /// <param name="tags">Tag details taken from GetTagDefinitions</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <returns>Returns a List of TagVariable</returns>
        public List<TagVariable> GetTagDataOnChange(DateTime from, DateTime to, Machine machine, string[] tags, int startindex, int limit)
        {
            return GetTagDataOnChange(from, to, machine, tags, startindex, limit, null);
        }
        /// <summary>
        /// This function gets data only when there is a change in value, not when they are held at a constant value
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine to connect to</param>
        /// <param name="tags">Tag details taken from GetTagDefinitions</param>
        /// <param name="startindex">Start number of the query</param>
        /// <param name="limit">Limits the number of tag records returned in case of memory exceptions or time out</param>
        /// <param name="langid">language id to use</param>
        /// <returns>Returns a List of TagVariable</returns>
        public List<TagVariable> GetTagDataOnChange(DateTime from, DateTime to, Machine machine, string[] tags, int startindex, int limit, string langid)
        {
            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            UpdateAccordingToTimeZone(ref from, ref to);

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagDataOnChange(from, to, type, model, serial, tags, startindex, limit, langid);
        }

        /// <summary>
        /// Get Only the event tables for the specified machine
        /// </summary>
        /// <param name="machine">Machine</param>
        /// <returns>List of valid event tables</returns>
        public List<EventTable> GetMachineEventTables(Machine machine)
        {
            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            return GetMachineEventTables(machine.Type, machine.Model, machine.Serial);
        }

        /// <summary>
        /// Get Only the event tables for the specified machine
        /// </summary>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="serial">Machine serial</param>
        /// <returns>List of valid event tables</returns>
        public List<EventTable> GetMachineEventTables(string type, string model, string serial)
        {
            return client.GetMachineEventTables(type, model, serial);
        }
        #region Test
        public bool fok()
        {
            return true;
        }
        #endregion
        #region Not_Tested
        /// <summary>
        /// Sets the date of the associated File
        /// </summary>
        /// <param name="ticks">Date to assign to file in ticks</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="Serial">Machine serial</param>
        /// <param name="Sequence">File sequence ID</param>
        /// <returns>true on success</returns>
        public bool SetFileDates(long ticks, string type, string model, string Serial, List<int> Sequence)
        {
            return client.SetFileDates(ticks, type, model, Serial, Sequence);
        }
        /// <summary>
        /// Delete the associated files
        /// </summary>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="Serial">Machine serial</param>
        /// <param name="Sequence">File sequence ID</param>
        /// <returns>true on success</returns>
        public bool DeleteFiles(string type, string model, string Serial, List<int> Sequence)
        {
            return client.DeleteFiles(type, model, Serial, Sequence);
        }
        /// <summary>
        /// Move the associated files to another storage location
        /// </summary>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="Serial">Machine serial</param>
        /// <param name="Sequence">File sequence ID's</param>
        /// <param name="path">Path to move files to</param>
        /// <returns>true on success</returns>
        public bool MoveFiles(string type, string model, string Serial, List<int> Sequence, string path)
        {
            return client.MoveFiles(type, model, Serial, Sequence, path);
        }
        /// <summary>
        /// Delete the machine
        /// </summary>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="Serial">Machine serial</param>
        /// <returns>true on success of the machine deletion</returns>
        public bool DeleteMachine(string type, string model, string Serial)
        {
            return client.DeleteMachine(type, model, Serial);
        }

        /// <summary>
        /// Confirm the service version accepts sending of output tags to the client
        /// </summary>
        /// <param name="m">Machine object to connect to</param>
        /// <param name="TagVars">TagVariables containing the values to set additional parameters and write tags, check wcf specifications</param>
        /// <returns>true if success at sending the machine an output tag</returns>
        public bool SetOutputTag(Machine m, TagVariable TagVars)
        {
            return client.SetOutputTag(m, TagVars);
        }

        /// <summary>
        /// Asks the server to get the output tags
        /// </summary>
        /// <param name="Machine">Machine object</param>
        /// <returns>List of output tags</returns>
        public List<TagDetails> GetOutputTagDefinitions(Machine Machine)
        {
            return client.GetOutputTagDefinitions(Machine);
        }
        #endregion
        /// <summary>
        /// Get only the unique set of log data within the specified time frame.
        /// This also gets the first little bit of data only if it is within the time frame
        /// plus the sequence it is found in
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="m">Machine to use</param>
        /// <returns>List of LogFileDetails</returns>
        public List<LogFileDetails> GetMachineLogFileDetails(DateTime from, DateTime to, Machine m)
        {
            if (m == null)
                throw new NullReferenceException("Machine cannot be null.");

            return GetMachineLogFileDetails(from, to, m.Type, m.Model, m.Serial);
        }

        /// <summary>
        /// Get only the unique set of log data within the specified time frame
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="serial">Machine serial. If this is empty it fetches all unique logfiles and ids for the given date</param>
        /// <returns>List of LogFileDetails</returns>
        public List<LogFileDetails> GetMachineLogFileDetails(DateTime from, DateTime to, string type, string model, string serial)
        {
            return client.GetMachineLogFileDetails(from, to, type, model, serial);
        }

        /// <summary>
        /// Gets various server details. Currently used for getting server time
        /// </summary>
        /// <returns>ServerDetail object</returns>
        public ServerDetail GetServerDetails()
        {
            return client.GetServerDetails();
        }

        /// <summary>
        /// Gets the tag version for the specified machine
        /// </summary>
        /// <param name="Type">Machine type</param>
        /// <param name="Model">Machine model</param>
        /// <param name="Serial">Machine serial</param>
        /// <returns>The tag version for the specified machine, leave blank if not found</returns>
        public string GetTagVersion(string Type, string Model, string Serial)
        {
            return client.GetTagVersion(Type, Model, Serial);
        }

        public void RegisterMachineCallback(Machine m)
        {
            client.RegisterMachineCallback(m);
        }

        public void DeRegisterMachineCallback()
        {
            client.DeRegisterMachineCallback();
        }

        public List<TagVariable> GetTagFromLogFile(string type, string model, string serial, string filename, List<string> tags)
        {
            return client.GetTagFromLogFile(type, model, serial, filename, tags);
        }

        /// <summary>
        /// Gets the configuration file for the specified machine
        /// </summary>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="serial">Machine serial</param>
        /// <returns>The server config file will be deserialized for the client. Null on failure</returns>
        public MachineConfig GetMachineConfigClass(string type, string model, string serial)
        {
            return client.GetMachineConfigClass(type, model, serial);
        }

        /// <summary>
        /// Get list of machines with available log event files
        /// </summary>
        /// <returns>List of event machines</returns>
        public List<Machine> GetEventMachines()
        {
            return client.GetEventMachines();
        }

        /// <summary>
        /// Get a list of event tags from a single log file sequence (event log file has no continuity, unlike other logfiles)
        /// </summary>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="TagPath">TAG of the specific event</param>
        /// <returns>List of event log texts</returns>
        public List<EventLogText> GetMachineEventTags(string type, string model, string serial, string TagPath)
        {
            return client.GetMachineEventTags(type, model, serial, TagPath);
        }

        /// <summary>
        /// Get the list of tagname=Tag that is currently used in client side Event tag filter
        /// </summary>
        /// <returns>List of EventTags</returns>
        public List<EventTag> GetEventTags()
        {
            return client.GetEventTags();
        }
        /// <summary>
        /// Gets the list of all already created Event Tags on a server
        /// </summary>
        /// <returns>List of EventTags</returns>
        public List<EventTag> GetAllEventTags()
        {
            return client.GetAllEventTags();
        }

        /// <summary>
        /// Set the list of tagname=Tag that is used in client side Event tag filter
        /// </summary>
        /// <param name="tags">List of EventTags</param>
        public void SetEventTags(List<EventTag> tags)
        {
            client.SetEventTags(tags);
        }
        /// <summary>
        /// Gets event tag data
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine object</param>
        /// <param name="tags">Tags of interest</param>
        /// <param name="startindex">Optional if known, leave as 0 if not known</param>
        /// <param name="limit">Number of records to pull from the datalogger. Example with limit = 50000. I want the first 100000 records. first query works normally but for the second query use startindex = 50000.</param>
        /// <param name="langid">Language id. Leave as null or empty string for english</param>
        /// <param name="filter">Filter settings to confirm what, how much data to pull</param>
        /// <returns>List of TagVariable</returns>
        public List<TagVariable> GetTagEventData(DateTime from, DateTime to, Machine machine, string[] tags, int startindex, int limit, string langid, FilterTagEvent filter)
        {
            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            UpdateAccordingToTimeZone(ref from, ref to);

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            return client.GetTagEventData(from, to, type, model, serial, tags, startindex, limit, langid, filter); 
        }

        /// <summary>
        /// Gets event tag data, same as previous function just with a list of tags instead of a string array
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="machine">Machine object</param>
        /// <param name="tags">Tags of interest</param>
        /// <param name="startindex">Optional if known, leave as 0 if not known</param>
        /// <param name="limit">Number of records to pull from the datalogger. Example with limit = 50000. I want the first 100000 records. first query works normally but for the second query use startindex = 50000.</param>
        /// <param name="langid">Language id. Leave as null or empty string for english</param>
        /// <param name="filter">Filter settings to confirm what, how much data to pull</param>
        /// <returns>List of TagVariable</returns>
        public List<TagVariable> GetTagEventData(DateTime from, DateTime to, Machine machine, List<TagDetails> tags, int startindex, int limit, string langid, FilterTagEvent filter)
        {
            if (machine == null)
                throw new NullReferenceException("Machine cannot be null.");

            UpdateAccordingToTimeZone(ref from, ref to);

            string serial = machine.Serial;
            string type = machine.Type;
            string model = machine.Model;

            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                arrayTags[count++] = t.TagName;
            }

            return client.GetTagEventData(from, to, type, model, serial, arrayTags, startindex, limit, langid, filter);
        }

        /// <summary>
        /// Gets event tag data, same as the GetTagEventData first function but delcaring machine terms directly as strings so there is no need for a machine object definition.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machine model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="tags">Tags of interest</param>
        /// <param name="startindex">Optional if known, leave as 0 if not known</param>
        /// <param name="limit">Number of records to pull from the datalogger. Example with limit = 50000. I want the first 100000 records. first query works normally but for the second query use startindex = 50000.</param>
        /// <param name="langid">Language id. Leave as null or empty string for english</param>
        /// <param name="filter">Filter settings to confirm what, how much data to pull</param>
        /// <returns>List of TagVariable</returns>
        public List<TagVariable> GetTagEventData(DateTime from, DateTime to, string type, string model, string serial, string[] tags, int startindex, int limit, string langid, FilterTagEvent filter)
        {
            UpdateAccordingToTimeZone(ref from, ref to);

            return client.GetTagEventData(from, to, type, model, serial, tags, startindex, limit, langid, filter);
        }

        /// <summary>
        /// Gets the available list of preconfigured wifi APs from the server, no way to see passwords.
        /// </summary>
        /// <returns>List of preconfigured APs</returns>
        public List<WifiAPClass> GetWifiAPs()
        {
            return client.GetWifiAPs();
        }

        /// <summary>
        /// Gets a specific wifi AP from the server
        /// </summary>
        /// <param name="BaseID">BaseID of the wifi AP</param>
        /// <returns>Returns specific Wifi settings. Null on failure</returns>
        public WifiAPClass GetWifiAP(string BaseID)
        {
            return client.GetWifiAP(BaseID);
        }

        /// <summary>
        /// Add a new AP for the client. Requires check from clientside for preexisting AP then call EditWifiAP if wish to change password.
        /// Has full control on clientside over who can access as long as they have the APs password.
        /// </summary>
        /// <param name="AP">Wifi AP class to be inserted</param>
        /// <returns>True on success</returns>
        public bool AddWifiAP(WifiAPClass AP)
        {
            return client.AddWifiAP(AP);
        }

        /// <summary>
        /// Edit a pre dfined wifi AP
        /// </summary>
        /// <param name="BaseId">BaseID of the wifi class to edit</param>
        /// <param name="AP">Wifi AP class, first obtain the datalogger class, modify it then insert it. Potentially a bit dummy proof but can be done client side without knowing, replicating or comparing BaseID's etc.</param>
        /// <returns>True on success</returns>
        public bool EditWifiAP(string BaseId, WifiAPClass AP)
        {
            return client.EditWifiAP(BaseId, AP);
        }
        /// <summary>
        /// Deletes a pre defined Wifi AP
        /// </summary>
        /// <param name="AP">Wifi AP to delete</param>
        /// <returns>True on successful deletion</returns>
        public bool DeleteWifiAP(WifiAPClass AP)
        {
            return client.DeleteWifiAP(AP);
        }

        /// <summary>
        /// Get a list of preexisting ap types
        /// </summary>
        /// <returns>List of AP types</returns>
        public List<string> GetWifiAPTypes()
        {
            return client.GetWifiAPTypes();
        }

        /// <summary>
        /// Add a new machine wifi connection type
        /// </summary>
        /// <param name="Name">Name of the AP type</param>
        /// <returns>True on success</returns>
        public bool AddWifiAPType(string Name)
        {
            return client.AddWifiAPType(Name);
        }

        /// <summary>
        /// Edit the AP type
        /// </summary>
        /// <param name="Oldname">Old maching wifi connection type</param>
        /// <param name="Newname">Replacement machine wifi connection type</param>
        /// <returns>True on success. Doesnt have to exist</returns>
        public bool EditWifiAPType(string Oldname, string Newname)
        {
            return client.EditWifiAPType(Oldname, Newname);
        }
        /// <summary>
        /// Deletes a AP type.
        /// </summary>
        /// <param name="Name">Name of the AP type to delete.</param>
        /// <returns>True on success deletion, false if name not found.</returns>
        public bool DeleteWifiAPType(string Name)
        {
            return client.DeleteWifiAPType(Name);
        }
        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="type">Machine type</param>
        /// <param name="model">Machien model</param>
        /// <param name="serial">Machine serial</param>
        /// <param name="stags">Event tags</param>
        /// <param name="filter">Filter settings</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataEventCount(DateTime from, DateTime to, string type, string model, string serial, string[] stags, FilterTagEvent filter)
        {
            if (stags == null)
                throw new NullReferenceException("Tag array cannot be null");

            UpdateAccordingToTimeZone(ref from, ref to);

            int hash = 0;
            hash += from.GetHashCode();
            hash += to.GetHashCode();
            hash += type.GetHashCode();
            hash += model.GetHashCode();
            hash += serial.GetHashCode();
            if (filter != null)
                hash += filter.GetHashCode();

            foreach (string s in stags)
            {
                hash += s.GetHashCode();
            }

            if (_LastGetTagEventCountHash == hash)
            {
                return _LastGetTagEventCount;
            }

            try
            {
                _LastGetTagEventCount = client.GetTagEventDataCount(from, to, type, model, serial, stags, filter);
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "REP_MACHINE_DEF_LOAD_FAULT")
                {
                    throw new Exceptions.FileNotFoundException("No definition file found");
                }
                else
                    throw ex;
            }
            _LastGetTagEventCountHash = hash;
            return _LastGetTagEventCount;
        }
        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="m">Machine object</param>
        /// <param name="tags">Event tags</param>
        /// <param name="filter">Filter settings</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataEventCount(DateTime from, DateTime to, Machine m, string[] tags, FilterTagEvent filter)
        {
            return this.GetTagDataEventCount(from, to, m.Type, m.Model, m.Serial, tags, filter);
        }

        /// <summary>
        /// Set the server site configurations
        /// </summary>
        /// <param name="config">Site config class as serialized string</param>
        public void SetSiteConfig(string config)
        {
            client.SetSiteConfig(config);
        }

        /// <summary>
        /// Get the server site configurations
        /// </summary>
        /// <returns>Site configuration class on success, as serialized string</returns>
        public string GetSiteConfig()
        {
            return client.GetSiteConfig();
        }

        /// <summary>
        /// Gets the list of current NTP servers
        /// </summary>
        /// <returns>List of current NTP servers as DNS or IP4 names</returns>
        public List<string> getNTP()
        {
            return client.getNTP();
        }

        /// <summary>
        /// Adds a new NTP server
        /// </summary>
        /// <param name="ip">IP of the NTP server to add. Can be DNS also</param>
        /// <returns>True on success</returns>
        public bool addNTP(string ip)
        {
            return client.addNTP(ip);
        }

        /// <summary>
        /// Removes an NTP server
        /// </summary>
        /// <param name="ip">The IP or DNS or an NTP server to remove</param>
        /// <returns>True on success</returns>
        public bool remNTP(string ip)
        {
            return client.remNTP(ip);
        }

        /// <summary>
        /// Returns the number of tag records will be return for this query.
        /// </summary>
        /// <param name="from">Date and time from</param>
        /// <param name="to">Date and time to</param>
        /// <param name="m">Machine object</param>
        /// <param name="tags">Event tags</param> 
        /// <param name="filter">Filter settings</param>
        /// <returns>This returns the count for the specified query as a long. The long data type cannot be serialized into wcf so it has to be passed as a string</returns>
        public ulong GetTagDataEventCount(DateTime from, DateTime to, Machine m, List<TagDetails> tags, FilterTagEvent filter)
        {
            string[] arrayTags = new string[tags.Count];

            int count = 0;

            foreach (TagDetails t in tags)
            {
                arrayTags[count++] = t.TagName;
            }

            return this.GetTagDataEventCount(from, to, m.Type, m.Model, m.Serial, arrayTags, filter);
        }

        public delegate void HandleTagData(List<TagVariable> tagdata);

        public void Blah()
        {
            
        }
    }
}
