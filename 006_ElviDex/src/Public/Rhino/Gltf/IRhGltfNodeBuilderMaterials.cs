namespace ElviDex.Public.Rhino.Gltf
{
    /// <summary>
    /// Materials that the node builders of one asset share
    /// </summary>
    public interface IRhGltfNodeBuilderMaterials
    {
    }
}
