using ElviDex.Public.Logging;
using Rhino;

namespace ElviDex.Common.Rhino.Logging
{
    /// <inheritdoc/>
    public class LogMessageReporterRhinoConsolePublicSingleton : ILogMessageReporterRhinoConsolePublic
    {
        /// <inheritdoc/>
        public LogMessageLevel MinLevel { get; set; } = LogMessageLevel.info;

        /// <inheritdoc/>
        public void Report(LogMessageLevel level, string message)
        {
            if (level >= MinLevel)
                RhinoApp.WriteLine($"[{level}] {message}");
        }
    }
}
