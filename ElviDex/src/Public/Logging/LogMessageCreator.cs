/*
 * Builds deferred debug log messages: Create returns a disposable that, when disposed, serializes
 * the data to JSON and sends "name: json" to the injected reporter at debug level.
 */
using System;
using ElviDex.Common.Rhino.Logging;
using Newtonsoft.Json;

namespace ElviDex.Public.Logging
{
    /// <inheritdoc/>
    public class LogMessageCreator : ILogMessageCreator
    {
        private readonly ILogMessageReporterRhinoConsolePublic reporter;

        public LogMessageCreator(ILogMessageReporterRhinoConsolePublic reporter)
        {
            this.reporter = reporter;
        }

        /// <inheritdoc/>
        public IDisposable Create(string name, object data)
        {
            // Serialization runs at Dispose, not here, so the message shows the data's state at
            // that moment.
            return new LogMessage(() => reporter.Report(LogMessageLevel.debug, $"{name}: {JsonConvert.SerializeObject(data)}"));
        }

        private class LogMessage : IDisposable
        {
            private Action report;

            public LogMessage(Action report)
            {
                this.report = report;
            }

            public void Dispose()
            {
                report?.Invoke();
                // Clearing the action makes a second Dispose report nothing.
                report = null;
            }
        }
    }
}
