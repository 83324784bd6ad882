namespace ElviDex.Public.Rhino.Gltf
{
    /// <summary>
    /// Materials that the node builders of one asset share; the callers pass none, so it has no member
    /// </summary>
    public interface IRhGltfNodeBuilderMaterials
    {
    }
}
