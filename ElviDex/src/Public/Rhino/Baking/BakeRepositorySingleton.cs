/*
 * Queue of geometry-attribute pairs shared between callers: Add appends, Count reads, and Bake
 * adds the whole queue to a Rhino document and empties it. Add, Count and Bake each lock the queue
 * list, so these calls never interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ElviDex.Public.Rhino.Baking
{
    /// <inheritdoc/>
    public class BakeRepositorySingleton : IBakeRepository
    {
        private readonly List<KeyValuePair<GeometryBase, ObjectAttributes>> queue = new List<KeyValuePair<GeometryBase, ObjectAttributes>>();

        /// <inheritdoc/>
        public string BakeCommandName { get; set; }

        /// <inheritdoc/>
        public int Count
        {
            get
            {
                lock (queue)
                    return queue.Count;
            }
        }

        /// <inheritdoc/>
        public void Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            lock (queue)
                queue.Add(new KeyValuePair<GeometryBase, ObjectAttributes>(geometry, attributes));
        }

        /// <inheritdoc/>
        public List<Guid> Bake(RhinoDoc doc)
        {
            lock (queue)
            {
                // ToList runs the lazy adds before Clear; ids equal to Guid.Empty are dropped, so
                // of three queued objects with one failed add, two ids are returned.
                var ids = queue.Select(o => doc.Objects.Add(o.Key, o.Value)).Where(id => id != Guid.Empty).ToList();
                // The queue is emptied even for objects whose add failed; they are not retried.
                queue.Clear();
                return ids;
            }
        }
    }
}
