// Stand-in for the Rhino host (RhinoCommon): one object of a 3dm model (id, geometry, attributes).
using Rhino.DocObjects;
using Rhino.Geometry;
using System;

namespace Rhino.FileIO
{
    public class File3dmObject
    {
        internal File3dmObject(Guid id, GeometryBase geometry, ObjectAttributes attributes)
        {
            Id = id;
            Geometry = geometry;
            Attributes = attributes;
        }

        public Guid Id { get; private set; }
        public GeometryBase Geometry { get; private set; }
        public ObjectAttributes Attributes { get; private set; }
    }
}
