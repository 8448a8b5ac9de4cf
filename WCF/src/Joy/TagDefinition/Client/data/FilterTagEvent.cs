using System;

namespace Joy.TagDefinition.Client.data
{
    /// <summary>
    /// Declares no members, so it carries no fields when serialized.
    /// </summary>
    public class FilterTagEvent
    {
    }
}
