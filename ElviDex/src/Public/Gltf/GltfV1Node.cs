/*
 * Immutable glTF node: the constructor stores the name, children, matrix, geometry and material it
 * is given, and the getters return them unchanged.
 */
using System.Collections.Generic;
using ElviDex.Public.Material;

namespace ElviDex.Public.Gltf
{
    /// <inheritdoc/>
    public class GltfV1Node : IGltfV1Node
    {
        public GltfV1Node(string name, IList<IGltfV1Node> children, float[] matrix, object geometry, IMaterial material)
        {
            Name = name;
            // Kept by reference, not copied, as is the matrix array, so the caller's later changes
            // to them show through this node.
            Children = children;
            Matrix = matrix;
            Geometry = geometry;
            Material = material;
        }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public IList<IGltfV1Node> Children { get; }

        /// <inheritdoc/>
        public float[] Matrix { get; }

        /// <inheritdoc/>
        public object Geometry { get; }

        /// <inheritdoc/>
        public IMaterial Material { get; }
    }
}
