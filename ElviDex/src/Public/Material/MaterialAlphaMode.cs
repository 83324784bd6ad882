namespace ElviDex.Public.Material
{
    /// <summary>
    /// How the alpha of a material is used (as in glTF 2)
    /// </summary>
    public enum MaterialAlphaMode
    {
        Opaque,
        Mask,
        Blend
    }
}
