namespace ElviDex.Public.Material
{
    /// <summary>
    /// The texture slots of a material
    /// </summary>
    public enum TextureType
    {
        Color,
        Bump,
        Transparency
    }
}
