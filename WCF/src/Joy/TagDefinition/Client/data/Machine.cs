using System;

namespace Joy.TagDefinition.Client.data
{
    /// <summary>
    /// A machine known to the datalogger service, named by type, model and serial
    /// </summary>
    public class Machine
    {
        public string Type { get; set; }
        public string Model { get; set; }
        public string Serial { get; set; }
    }
}
