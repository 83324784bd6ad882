using System;
using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ElviDex.Public.Rhino.Baking
{
    /// <summary>
    /// Objects waiting to be baked by the bake command
    /// </summary>
    public interface IBakeRepository
    {
        /// <summary>
        /// The English name of the command that bakes the queued objects
        /// </summary>
        string BakeCommandName { get; set; }

        /// <summary>
        /// The number of queued objects
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Queues the geometry with its attributes
        /// </summary>
        void Add(GeometryBase geometry, ObjectAttributes attributes);

        /// <summary>
        /// Adds the queued objects to the document and empties the queue; gives the ids of the objects added
        /// </summary>
        List<Guid> Bake(RhinoDoc doc);
    }
}
