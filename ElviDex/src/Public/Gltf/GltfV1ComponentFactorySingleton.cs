using System.Collections.Generic;
using System.Linq;

namespace ElviDex.Public.Gltf
{
    /// <inheritdoc/>
    public class GltfV1ComponentFactorySingleton : IGltfV1ComponentFactory
    {
        /// <inheritdoc/>
        public IGltfV1Node GltfV1Node(IEnumerable<IGltfV1Node> children, string name, float[] matrix = null)
            => new GltfV1Node(name, children.ToList(), matrix, null, null);

        /// <inheritdoc/>
        public IGltfV1Scene GltfV1Scene(IEnumerable<IGltfV1Node> nodes, string name) => new GltfV1Scene(name, nodes.ToList());

        /// <inheritdoc/>
        public IGltfV1Asset GltfV1Asset(IEnumerable<IGltfV1Scene> scenes) => new GltfV1Asset(scenes.ToList());
    }
}
