/*
 * Moves values between Grasshopper goo and plain values or Rhino geometry. Unwrapping strips goo
 * and attribute wrappers down to the value, and geometry casting builds on it. Wrapping creates
 * goo of a parameter's type, and PopulateParamPersistent uses it to replace a parameter's stored
 * tree. Material lookup reads the reserved material and color keys of attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ElviDex.Common.Attributes;
using ElviDex.Public.Grasshopper.Attributes;
using ElviDex.Public.Material;
using ElviDex.Public.Rhino.Material;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Display;
using Rhino.Geometry;

namespace ElviDex.Public.Grasshopper.Utilities
{
    /// <inheritdoc/>
    public class GhCastingSingleton : IGhCasting
    {
        public GhCastingSingleton(IReservedAttributeKeys reservedAttributeKeys, IRhMaterialFactory rhMaterialFactory)
        {
            ReservedAttributeKeys = reservedAttributeKeys;
            RhMaterialFactory = rhMaterialFactory;
        }

        private IReservedAttributeKeys ReservedAttributeKeys { get; set; }

        private IRhMaterialFactory RhMaterialFactory { get; set; }

        /// <inheritdoc/>
        public bool UnwrapObjectFromGrasshopper(object obj, out object unwrapped)
        {
            // ScriptVariable exposes the value inside a goo; anything that is not goo is taken as
            // it is.
            unwrapped = obj is IGH_Goo goo ? goo.ScriptVariable() : obj;
            // The recursion peels off nested wrappers until the value is neither goo nor
            // attributes.
            if (unwrapped is ISdGhObjectAttributes attributes)
                return UnwrapObjectFromGrasshopper(attributes.Object, out unwrapped);
            // False only when the unwrapped value is null.
            return unwrapped != null;
        }

        /// <inheritdoc/>
        public bool TryCastToRhinoGeometry(object obj, out GeometryBase geometry)
        {
            // The result flag is ignored. A null value simply makes the cast below fail.
            UnwrapObjectFromGrasshopper(obj, out var value);
            // Point3d and Polyline are structs rather than GeometryBase, so they are wrapped in
            // Point and PolylineCurve objects. Any other non-geometry value gives null.
            if (value is Point3d point)
                geometry = new global::Rhino.Geometry.Point(point);
            else if (value is Polyline polyline)
                geometry = new PolylineCurve(polyline);
            else
                geometry = value as GeometryBase;
            return geometry != null;
        }

        /// <summary>
        /// Wraps the value into goo of the given type, casting where needed
        /// </summary>
        private bool TryWrapObjectForGrasshopper(object obj, Type gooType, out IGH_Goo goo)
        {
            goo = null;
            if (obj == null)
                return false;
            // There are three cases. A value that already has the goo type is used as is. An
            // abstract or interface type accepts only a GH_ObjectWrapper around the value. A
            // concrete type is created through its parameterless constructor and asked to CastFrom
            // the value.
            if (gooType.IsInstanceOfType(obj))
                goo = (IGH_Goo)obj;
            else if (gooType.IsAbstract || gooType.IsInterface)
                goo = gooType.IsAssignableFrom(typeof(GH_ObjectWrapper)) ? new GH_ObjectWrapper(obj) : null;
            else
            {
                goo = (IGH_Goo)Activator.CreateInstance(gooType);
                if (!goo.CastFrom(obj))
                    goo = null;
            }
            return goo != null;
        }

        /// <inheritdoc/>
        public bool TryExtractHyperAttribute(IGH_Goo goo, out ISdGhObjectAttributes attributes)
        {
            // A goo holding an attribute object returns that object from ScriptVariable; any other
            // goo gives null.
            attributes = goo?.ScriptVariable() as ISdGhObjectAttributes;
            return attributes != null;
        }

        /// <inheritdoc/>
        public bool TryGetMaterialFromAttributes(ISdGhObjectAttributes attributes, out IMaterial material, bool colorFallback)
        {
            material = null;
            // A null material stored under the key counts as no material, so the color fallback
            // still applies.
            if (attributes.TryGetValue(ReservedAttributeKeys.Material, out material) && material != null)
                return true;
            if (!colorFallback || !attributes.TryGetValue(ReservedAttributeKeys.Color, out Color color))
                return false;
            // Alpha maps to transparency: alpha 255 gives 0, alpha 0 gives 1, and alpha 128 gives
            // 1 − 128/255 ≈ 0.498.
            material = RhMaterialFactory.CreateFromRhinoDisplayMaterial(new DisplayMaterial { Diffuse = color, Transparency = 1.0 - color.A / 255.0 });
            return material != null;
        }

        /// <inheritdoc/>
        public bool PopulateParamPersistent(IGH_Param param, GH_Structure<IGH_Goo> structure, bool expireSolution)
        {
            // PersistentData is read by reflection because IGH_Param does not declare it.
            // Parameters without the property return false.
            var persistentData = param.GetType().GetProperty("PersistentData")?.GetValue(param) as IGH_Structure;
            if (persistentData == null || structure == null)
                return false;

            // All items are cast before anything is changed, so one failed cast returns false with
            // the stored data untouched.
            var items = new List<KeyValuePair<GH_Path, IGH_Goo>>();
            foreach (var path in structure.Paths)
            {
                foreach (var item in structure.get_Branch(path))
                {
                    IGH_Goo goo = null;
                    // Null items stay null goo, which keeps each item at its position in the
                    // branch.
                    if (item != null && !TryWrapObjectForGrasshopper(item, param.Type, out goo))
                        return false;
                    items.Add(new KeyValuePair<GH_Path, IGH_Goo>(path, goo));
                }
            }

            // The old data is cleared only after every item has cast.
            persistentData.Clear();
            foreach (var item in items)
                persistentData.Append(item.Value, item.Key);
            if (expireSolution)
                param.ExpireSolution(true);
            return true;
        }

        /// <inheritdoc/>
        public bool PopulateParamPersistent(IGH_Param param, IGH_Goo goo)
        {
            // Wraps the single goo in a one-item tree and does not expire the solution.
            var structure = new GH_Structure<IGH_Goo>();
            structure.Append(goo);
            return PopulateParamPersistent(param, structure, false);
        }
    }
}
