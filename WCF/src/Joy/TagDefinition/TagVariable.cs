using System;

namespace Joy.TagDefinition
{
    /// <summary>
    /// One tag value record returned by the datalogger service
    /// </summary>
    public class TagVariable
    {
        public string TagVariableName { get; set; }
    }
}
