using System.Collections.Generic;

namespace ElviDex.Public.Gltf
{
    /// <summary>
    /// A glTF scene: its root nodes in order
    /// </summary>
    public interface IGltfV1Scene
    {
        string Name { get; }
        IList<IGltfV1Node> Nodes { get; }
    }
}
