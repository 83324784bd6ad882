// Stand-in for the Rhino host (RhinoCommon): the objects of a 3dm model.
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.FileIO
{
    public class File3dmObjectTable : IEnumerable<File3dmObject>
    {
        private readonly List<File3dmObject> objects = new List<File3dmObject>();

        public int Count => objects.Count;

        /// <summary>
        /// Adds the object and gives its new id, or Guid.Empty for geometry the model cannot hold.
        /// </summary>
        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            return Add(geometry, attributes, Guid.NewGuid());
        }

        internal Guid Add(GeometryBase geometry, ObjectAttributes attributes, Guid id)
        {
            if (!File3dm.IsSupported(geometry))
                return Guid.Empty;
            objects.Add(new File3dmObject(id, geometry, attributes ?? new ObjectAttributes()));
            return id;
        }

        public File3dmObject FindId(Guid id)
        {
            return objects.FirstOrDefault(o => o.Id == id);
        }

        public IEnumerator<File3dmObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
