using System.Collections.Generic;
using ElviDex.Common.Attributes;

namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// Objects of any type with their attributes, in order
    /// </summary>
    public interface IPlatformPipelineDataCollectionUntyped : IEnumerable<KeyValuePair<object, ISdObjectAttributes>>
    {
        void Add(object obj, ISdObjectAttributes attributes);
    }
}
