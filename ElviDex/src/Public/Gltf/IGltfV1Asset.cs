using System.Collections.Generic;

namespace ElviDex.Public.Gltf
{
    /// <summary>
    /// A glTF asset: its scenes
    /// </summary>
    public interface IGltfV1Asset
    {
        IList<IGltfV1Scene> Scenes { get; }
    }
}
