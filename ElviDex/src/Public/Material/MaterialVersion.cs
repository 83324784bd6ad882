namespace ElviDex.Public.Material
{
    /// <summary>
    /// Version of an ElviDex material: V1 the material families, V2 the metallic-roughness (glTF 2) materials
    /// </summary>
    public enum MaterialVersion
    {
        V1,
        V2
    }
}
