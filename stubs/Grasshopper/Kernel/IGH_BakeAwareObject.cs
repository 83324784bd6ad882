// Stand-in for the Grasshopper host: an object whose data can be baked into a Rhino document.
using Rhino;
using Rhino.DocObjects;
using System;
using System.Collections.Generic;

namespace Grasshopper.Kernel
{
    public interface IGH_BakeAwareObject
    {
        bool IsBakeCapable { get; }
        void BakeGeometry(RhinoDoc doc, List<Guid> obj_ids);
        void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids);
    }
}
