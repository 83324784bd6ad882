namespace ElviDex.Public.Model
{
    /// <summary>
    /// How the data of a parameter is structured
    /// </summary>
    public enum ParamDataStructure
    {
        None
    }
}
