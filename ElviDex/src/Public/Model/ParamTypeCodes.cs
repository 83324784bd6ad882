namespace ElviDex.Public.Model
{
    /// <summary>
    /// The type of a parameter's data
    /// </summary>
    public enum ParamTypeCodes
    {
        None
    }
}
