/*
 * Ordered list of object-attribute pairs that keeps insertion order and accepts duplicates and
 * nulls, since Add only appends a pair.
 */
using System.Collections;
using System.Collections.Generic;
using ElviDex.Common.Attributes;

namespace ElviDex.Public.Pipeline
{
    /// <inheritdoc/>
    public class PlatformPipelineDataCollectionUntyped : IPlatformPipelineDataCollectionUntyped
    {
        private readonly List<KeyValuePair<object, ISdObjectAttributes>> items = new List<KeyValuePair<object, ISdObjectAttributes>>();

        /// <inheritdoc/>
        public void Add(object obj, ISdObjectAttributes attributes)
        {
            items.Add(new KeyValuePair<object, ISdObjectAttributes>(obj, attributes));
        }

        /// <summary>
        /// Enumerates the underlying list directly, so calling Add during enumeration makes the
        /// enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<object, ISdObjectAttributes>> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
