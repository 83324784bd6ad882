using System.Collections.Generic;

namespace ElviDex.Public.SdDtf.Util
{
    /// <summary>
    /// A chunk of a read sdTF asset, giving the objects of its items
    /// </summary>
    public interface IChunkWrapper
    {
        /// <summary>
        /// The chunk's id (the chunk name of the asset)
        /// </summary>
        string Id { get; }
        /// <summary>
        /// The chunk's "name" attribute, else its id
        /// </summary>
        string Name { get; }
        ISdDtfChunk Chunk { get; }
        /// <summary>
        /// The items' objects that are a <typeparamref name="T"/>, with their attributes, in tree order (the chunk's items,
        /// then those of its nodes); <c>true</c> if every item's object is one
        /// </summary>
        bool TryGetValues<T>(out IEnumerable<IHyperObject> values);
    }
}
