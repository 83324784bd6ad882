/*
 * Immutable glTF scene holding a name and its root nodes; the constructor keeps the caller's node
 * list by reference, so later changes to that list show through.
 */
using System.Collections.Generic;

namespace ElviDex.Public.Gltf
{
    /// <inheritdoc/>
    public class GltfV1Scene : IGltfV1Scene
    {
        public GltfV1Scene(string name, IList<IGltfV1Node> nodes)
        {
            Name = name;
            Nodes = nodes;
        }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public IList<IGltfV1Node> Nodes { get; }
    }
}
