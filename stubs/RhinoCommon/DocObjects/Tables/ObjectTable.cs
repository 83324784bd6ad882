// Stand-in for the Rhino host (RhinoCommon): the objects of a document.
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
