// Stand-in for the Rhino host (RhinoCommon): the objects of a document and their selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.DocObjects.Tables
{
    public class ObjectTable : IEnumerable<RhinoObject>
    {
        private readonly RhinoDoc doc;
        private readonly List<RhinoObject> objects = new List<RhinoObject>();

        internal ObjectTable(RhinoDoc doc)
        {
            this.doc = doc;
        }

        public int Count => objects.Count;

        /// <summary>Adds a copy of the geometry with the attributes (default ones when null) and returns the new object's id.</summary>
        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            if (geometry == null)
                return Guid.Empty;
            var obj = new RhinoObject(doc, geometry.Duplicate(), attributes ?? doc.CreateDefaultAttributes());
            objects.Add(obj);
            return obj.Id;
        }

        public RhinoObject FindId(Guid id)
        {
            return objects.FirstOrDefault(o => o.Id == id);
        }

        /// <summary>Selects the object; false if there is none with that id.</summary>
        public bool Select(Guid objectId)
        {
            var obj = FindId(objectId);
            if (obj != null)
                obj.Selected = true;
            return obj != null;
        }

        public IEnumerable<RhinoObject> GetSelectedObjects(bool includeLights, bool includeGrips)
        {
            return objects.Where(o => o.Selected).ToList();
        }

        /// <summary>Deletes the objects with the given ids and returns how many were deleted.</summary>
        public int Delete(IEnumerable<Guid> objectIds, bool quiet)
        {
            var ids = new HashSet<Guid>(objectIds);
            return objects.RemoveAll(o => ids.Contains(o.Id));
        }

        public IEnumerator<RhinoObject> GetEnumerator() => objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
