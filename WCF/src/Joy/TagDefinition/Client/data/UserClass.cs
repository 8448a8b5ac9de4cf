using System;

namespace Joy.TagDefinition.Client.data
{
    /// <summary>
    /// A user of the datalogger service
    /// </summary>
    public class UserClass
    {
        /// <summary>
        /// User rights, from full admin rights '0' down; a higher value has fewer rights
        /// </summary>
        public enum UserTypes
        {
            Administrator = 0,
            Editor = 1,
            Writer = 2,
            NoAccess = 3
        }
    }
}
