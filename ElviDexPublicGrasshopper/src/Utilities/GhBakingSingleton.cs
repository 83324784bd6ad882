/*
 * Bakes Grasshopper data into a Rhino document. Each goo is cast to Rhino geometry through
 * IGhCasting, added with the given attributes, and the new object's id is appended to the caller's
 * list. The parameter overload first resolves the target layer into the attributes and then
 * delegates to the goo overload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;

namespace ElviDex.Public.Grasshopper.Utilities
{
    /// <inheritdoc/>
    public class GhBakingSingleton : IGhBaking
    {
        public GhBakingSingleton(IGhCasting ghCasting)
        {
            GhCasting = ghCasting;
        }

        private IGhCasting GhCasting { get; set; }

        /// <inheritdoc/>
        public void BakeGeometry(IEnumerable<IGH_Goo> goos, RhinoDoc doc, ObjectAttributes att, List<Guid> objectIds)
        {
            foreach (var goo in goos)
            {
                if (!GhCasting.TryCastToRhinoGeometry(goo, out var geometry))
                    continue;
                // Each object gets its own copy of the attributes so none share an instance. Null
                // attributes are passed through to the document as they are.
                var id = doc.Objects.Add(geometry, att?.Duplicate());
                // An empty GUID means the document did not add the object, so it is left out of
                // the list.
                if (id != Guid.Empty)
                    objectIds.Add(id);
            }
        }

        /// <inheritdoc/>
        public void BakeGeometry(IGH_Param param, RhinoDoc doc, ObjectAttributes att, List<Guid> objectIds, string layerName)
        {
            if (!string.IsNullOrEmpty(layerName))
            {
                var layer = doc.Layers.FindName(layerName, -1);
                // The caller's attributes are copied before the layer is changed. When there are
                // none, the document's default attributes are used.
                att = att?.Duplicate() ?? doc.CreateDefaultAttributes();
                // An existing layer is reused; otherwise a new black layer is added and its index
                // is used.
                att.LayerIndex = layer?.Index ?? doc.Layers.Add(layerName, Color.Black);
            }
            // AllData(true) walks every branch and skips null items.
            BakeGeometry(param.VolatileData.AllData(true), doc, att, objectIds);
        }
    }
}
