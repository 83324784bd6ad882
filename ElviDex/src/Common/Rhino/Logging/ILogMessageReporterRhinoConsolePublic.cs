using ElviDex.Public.Logging;

namespace ElviDex.Common.Rhino.Logging
{
    /// <summary>
    /// Writes log messages to the Rhino command line
    /// </summary>
    public interface ILogMessageReporterRhinoConsolePublic
    {
        /// <summary>
        /// Messages below this level are left out
        /// </summary>
        LogMessageLevel MinLevel { get; set; }

        void Report(LogMessageLevel level, string message);
    }
}
