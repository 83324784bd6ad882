using System;

namespace ElviDex.Public.Logging
{
    /// <summary>
    /// Creates log messages
    /// </summary>
    public interface ILogMessageCreator
    {
        /// <summary>
        /// A debug message of the name and data, reported when it is disposed
        /// </summary>
        IDisposable Create(string name, object data);
    }
}
