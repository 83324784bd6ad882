/*
 * Reads sdTF assets into chunk wrappers and formats branch paths as node names, for example {0;1}
 * as "[0,1]". The reader and the value converter are set as properties; every wrapper shares the
 * same converter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElviDex.Public.SdDtf.Reader;

namespace ElviDex.Public.SdDtf.Util
{
    /// <inheritdoc/>
    public class SdtfUtilsSingleton : ISdtfUtils
    {
        public ISdDtfReader SdDtfReader { private get; set; }

        public ISdDtfValueConverter ValueConverter { private get; set; }

        /// <inheritdoc/>
        public string StringifyIntArray(int[] indices) => "[" + string.Join(",", indices) + "]";

        /// <inheritdoc/>
        public IEnumerable<IChunkWrapper> CreateChunkWrappers(IEnumerable<Stream> streams)
        {
            // ToList reads every stream now, in stream order and then chunk order, so the streams
            // must still be readable when this is called.
            return streams.SelectMany(s => SdDtfReader.Read(s).Chunks).Select(c => new ChunkWrapper(c, ValueConverter)).ToList();
        }
    }
}
