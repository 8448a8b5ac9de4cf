using System;

namespace Joy.TagDefinition.Client.data
{
    /// <summary>
    /// Client side settings
    /// </summary>
    public class ClientConfiguration
    {
        /// <summary>
        /// Time zone that the client works in
        /// </summary>
        public enum TimeZoneType
        {
            UTC,
            Local,
            Other
        }
    }
}
