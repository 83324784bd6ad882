using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;

namespace ElviDex.Public.Grasshopper.Utilities
{
    /// <summary>
    /// Bakes Grasshopper data into a Rhino document
    /// </summary>
    public interface IGhBaking
    {
        /// <summary>
        /// Adds the geometry of the goo with the attributes (default ones when null) to the document
        /// and appends the ids of the new objects; goo without geometry is skipped
        /// </summary>
        void BakeGeometry(IEnumerable<IGH_Goo> goos, RhinoDoc doc, ObjectAttributes att, List<Guid> objectIds);
        /// <summary>
        /// Bakes the data of the parameter; with a <paramref name="layerName"/>, onto that layer (added when missing)
        /// </summary>
        void BakeGeometry(IGH_Param param, RhinoDoc doc, ObjectAttributes att, List<Guid> objectIds, string layerName);
    }
}
