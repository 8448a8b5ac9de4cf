using System;

namespace Joy.TagDefinition.Client.data
{
    /// <summary>
    /// Definition of one tag of a machine
    /// </summary>
    public class TagDetails
    {
        public string TagName { get; set; }
    }
}
