namespace ElviDex.Public.Logging
{
    /// <summary>
    /// The level of a log message, lowest first
    /// </summary>
    public enum LogMessageLevel
    {
        debug,
        info,
        warn,
        error
    }
}
