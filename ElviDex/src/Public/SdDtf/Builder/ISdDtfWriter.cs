using System.IO;
using ElviDex.Common.Attributes;

namespace ElviDex.Public.SdDtf.Builder
{
    /// <summary>
    /// Builds one sdTF asset of chunks, nodes and items with their attributes, and writes it
    /// </summary>
    public interface ISdDtfWriter
    {
        /// <summary>
        /// Adds a chunk (a data tree) named by the chunk or parameter id
        /// </summary>
        ISdDtfChunk AddChunk(string name, ISdObjectAttributes attributes);
        /// <summary>
        /// Adds a node (a branch, named by its path) below the chunk or node
        /// </summary>
        ISdDtfNode AddNode(ISdDtfNode parent, string name, ISdObjectAttributes attributes);
        /// <summary>
        /// Adds an item of the object to the chunk or node, made by the highest-priority builder that supports the object;
        /// throws <see cref="System.ArgumentException"/> if none does
        /// </summary>
        ISdDtfDataItem AddItem(ISdDtfNode parent, object obj, ISdObjectAttributes attributes);
        /// <summary>
        /// The asset as an sdTF JSON document (UTF-8), with its buffers embedded
        /// </summary>
        Stream Write();
    }
}
