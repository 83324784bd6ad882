using System.Collections.Generic;

namespace ElviDex.Public.SdDtf
{
    /// <inheritdoc/>
    public class SdDtfAttributes : ISdDtfAttributes
    {
        /// <inheritdoc/>
        public IDictionary<string, ISdDtfDataItem> Entries { get; } = new Dictionary<string, ISdDtfDataItem>();
    }
}
