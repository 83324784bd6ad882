using System.Collections.Generic;
using ElviDex.Public.Material;

namespace ElviDex.Public.Gltf
{
    /// <summary>
    /// A node of a glTF scene: a group of child nodes, or a leaf holding its geometry and material
    /// </summary>
    public interface IGltfV1Node
    {
        string Name { get; }
        IList<IGltfV1Node> Children { get; }
        /// <summary>
        /// The node's 4x4 transform, column after column, or null
        /// </summary>
        float[] Matrix { get; }
        /// <summary>
        /// A mesh, polyline or point (Point3d), or null for a null node or a group
        /// </summary>
        object Geometry { get; }
        IMaterial Material { get; }
    }
}
