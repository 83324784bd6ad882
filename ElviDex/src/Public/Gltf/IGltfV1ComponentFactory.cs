using System.Collections.Generic;

namespace ElviDex.Public.Gltf
{
    /// <summary>
    /// Creates glTF nodes, scenes and assets
    /// </summary>
    public interface IGltfV1ComponentFactory
    {
        /// <summary>
        /// A group node of the children, with the transform <paramref name="matrix"/> (column after column) or none
        /// </summary>
        IGltfV1Node GltfV1Node(IEnumerable<IGltfV1Node> children, string name, float[] matrix = null);
        IGltfV1Scene GltfV1Scene(IEnumerable<IGltfV1Node> nodes, string name);
        IGltfV1Asset GltfV1Asset(IEnumerable<IGltfV1Scene> scenes);
    }
}
