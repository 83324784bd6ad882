using System.Collections.Generic;

namespace ElviDex.Public.Gltf
{
    /// <inheritdoc/>
    public class GltfV1Asset : IGltfV1Asset
    {
        public GltfV1Asset(IList<IGltfV1Scene> scenes)
        {
            Scenes = scenes;
        }

        /// <inheritdoc/>
        public IList<IGltfV1Scene> Scenes { get; }
    }
}
