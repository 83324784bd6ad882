namespace ElviDex.Public.SdDtf
{
    /// <summary>
    /// The type of a value, such as "double", "string", "color" or "rhino.mesh"
    /// </summary>
    public interface ISdDtfTypeHint
    {
        string Name { get; }
    }
}
