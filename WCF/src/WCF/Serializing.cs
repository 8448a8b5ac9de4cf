using System;
using System.Linq;

using System.Security.Cryptography;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace WCF
{
    /*
     * Thisclass is used to hold information on the user. The class is serialized
     */
    [Serializable]
    public class localuser : ISerializable
    {
        //The username of the logged in user
        private String _username;
        //The password of the logged in user 
        private String _password;
        /// <summary>
        /// Constructor for the localuser class, this holds the username and password
        /// <param name username";The username of the logged in user</param>
        /// <param name=password"The password of the logged in user</param>        
        /// </summary>        
        public localuser(String username, String password)
        {
            _username = username;
            _password = password;
        }
        // used to hold the username
        public String Username
        {
            get { return _username; }
            set{_username = value;}
        }
        // used to hold thepassword
        public String Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Special constructor for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public localuser(SerializationInfo info, StreamingContext ctxt)
        {
            _username = (String)info.GetValue("username", typeof(String)) ;
            _password = (String)info.GetValue("password", typeof(String)) ;

        }
        /// <summary>
        /// Method used to Fill info for Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("username", _username);
            info.AddValue("password", _password);
        }


    }

    /*
     * A simple class to holda serializable object that contains all the seriializable classes
     */
    [Serializable]
    public class ObjectToSerialize : ISerializable
    {
        //serializable object to hols a localuser 
        private localuser luser;

        //accessor for the serializable object
        public localuser Luser
        {
            set { luser = value; }
            get { return luser; }
        }
        /// <summary>
        /// Constructor for initialization
        /// </summary>
        public ObjectToSerialize()
        {
        }
        /// <summary>
        /// Special constructor for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public ObjectToSerialize(SerializationInfo info, StreamingContext ctxt)
        {
            luser = (localuser)info.GetValue("luser", typeof(localuser));

        }
        /// <summary>
        /// Method used to Fill info for Serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("luser", luser);
        }
    }


    public class Serializer
    {
        // Encription keys
        static readonly byte[] KEY = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
        static readonly byte[] IV = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        // only the stored user types may be read back from a file
        private sealed class StoredUserBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(ObjectToSerialize).FullName)
                    return typeof(ObjectToSerialize);
                if (typeName == typeof(localuser).FullName)
                    return typeof(localuser);
                throw new SerializationException("Unexpected type in stored user file: " + typeName);
            }
        }
        /// <summary>
        ///  /default constructor
        /// </summary>
        public Serializer() { }
        /// <summary>
        /// Encrpyts, serializes and stores the ObjectToSerialize class with the provided filename
        /// </summary>
        /// <param name="filename">the name of the file to hold the serialized fd</param>
        /// <param name="objectToSerialize">the ObjectToSerialize class</param>
        public void SerializeObject(String filename, ObjectToSerialize objectToSerialize)
        {
            //declare an instance of the encrypter and set the KEY and IV
            TripleDESCryptoServiceProvider rdp = new TripleDESCryptoServiceProvider()
            {
                Key = KEY,
                IV = IV
            };
            using (rdp)
            //create/open the file for writing
            using (FileStream fs = File.Open(filename, FileMode.Create))
            //create the encrypter and pass it the filestream and the encrpytor
            using (CryptoStream cs = new CryptoStream(fs,rdp.CreateEncryptor(),CryptoStreamMode.Write))
            {
                //create and instance of the serializer and seserialize to the encypto stream
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(cs, objectToSerialize);
            }
            //no close statements all done automatically in the "using" statements

        }
        /// <summary>
        /// Reads a serialized objectto serialize from a file and returns a deserialized version of it.
        /// </summary>
        /// <param name="filename">the filename pointing to the serialized objecttoserialize</param>
        /// <returns>a deserialized and decrypted version of the objecttoserialize</returns>
        public ObjectToSerialize DeSerializeObject(String filename)
        {
            //the sae as for the serialize processbut in reverse order
            TripleDESCryptoServiceProvider rdp = new TripleDESCryptoServiceProvider()
            {
                Key = KEY,
                IV = IV
            };
            using (rdp)
            using (FileStream fs = File.Open(filename, FileMode.Open))
            using (CryptoStream cs = new CryptoStream(fs, rdp.CreateDecryptor(), CryptoStreamMode.Read))
            using (MemoryStream plain = new MemoryStream())
            {
                // decrypt the whole file first: a refused type stops the formatter part way, and
                // closing a half read CryptoStream would throw a padding error in its place
                cs.CopyTo(plain);
                plain.Position = 0;
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new StoredUserBinder();
                return (ObjectToSerialize)bf.Deserialize(plain);
            }

        }
    }
}
