using System.Collections.Generic;

namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// Attributes of a chunk, node or item: a typed value per key
    /// </summary>
    public interface ISdDtfAttributes
    {
        IDictionary<string, ISdDtfDataItem> Entries { get; }
    }
}
