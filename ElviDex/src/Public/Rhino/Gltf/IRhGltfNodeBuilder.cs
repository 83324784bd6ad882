using System.Collections.Generic;
using ElviDex.Public.Gltf;
using ElviDex.Public.Material;
using Rhino.Geometry;

namespace ElviDex.Public.Rhino.Gltf
{
    /// <summary>
    /// Collects one named glTF node per item, in the order added
    /// </summary>
    public interface IRhGltfNodeBuilder
    {
        /// <summary>
        /// Adds a node holding nothing, so that the item keeps its place
        /// </summary>
        void AddNullNode(string name);
        /// <summary>
        /// Adds a node of the mesh and material (or none); false, adding nothing, if the mesh has no faces
        /// </summary>
        bool AddMeshToNamedNode(Mesh mesh, string name, IMaterial material);
        /// <summary>
        /// Adds a node of the polyline and material (or none); false, adding nothing, if it has fewer than two points
        /// </summary>
        bool AddPolylineToNamedNode(Polyline polyline, string name, IMaterial material);
        /// <summary>
        /// Adds a node of the point and material (or none); false, adding nothing, if a coordinate is not finite
        /// </summary>
        bool AddPointToNamedNode(Point3d point, string name, IMaterial material);
        /// <summary>
        /// The nodes added, null nodes only with <paramref name="includeNullNodes"/>; the plain nodes are the same
        /// for both glTF versions and keep their own materials
        /// </summary>
        IEnumerable<IGltfV1Node> CreateNodes(bool includeNullNodes, bool gltfV1, IRhGltfNodeBuilderMaterials materials);
    }
}
