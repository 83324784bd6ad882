using ElviDex.Public.Grasshopper.Attributes;
using ElviDex.Public.Material;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace ElviDex.Public.Grasshopper.Utilities
{
    /// <summary>
    /// Casts between Grasshopper goo and plain values or Rhino geometry
    /// </summary>
    public interface IGhCasting
    {
        /// <summary>
        /// The plain value or Rhino geometry inside a goo (or the object itself if it is none); false for null
        /// </summary>
        bool UnwrapObjectFromGrasshopper(object obj, out object unwrapped);
        /// <summary>
        /// The value of a goo as Rhino geometry (points and polylines become point and polyline curve objects)
        /// </summary>
        bool TryCastToRhinoGeometry(object obj, out GeometryBase geometry);
        /// <summary>
        /// The attributes the goo carries with its value
        /// </summary>
        bool TryExtractHyperAttribute(IGH_Goo goo, out ISdGhObjectAttributes attributes);
        /// <summary>
        /// The material of the attributes; with <paramref name="colorFallback"/>, a material of their color when they have no material
        /// </summary>
        bool TryGetMaterialFromAttributes(ISdGhObjectAttributes attributes, out IMaterial material, bool colorFallback);
        /// <summary>
        /// Replaces the persistent data of the parameter by the tree, cast to the parameter's type;
        /// false (data unchanged) if the parameter keeps no persistent data or an item does not cast
        /// </summary>
        bool PopulateParamPersistent(IGH_Param param, GH_Structure<IGH_Goo> structure, bool expireSolution);
        /// <summary>
        /// Replaces the persistent data of the parameter by the one item
        /// </summary>
        bool PopulateParamPersistent(IGH_Param param, IGH_Goo goo);
    }
}
