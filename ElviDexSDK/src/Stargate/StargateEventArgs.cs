using System;

namespace ElviDex.SDK.Stargate
{
    /// <summary>
    /// A Stargate client event: a received message, an error or the disconnect
    /// </summary>
    public class StargateEventArgs : EventArgs
    {
        public StargateEventArgs(string message)
        {
            Message = message;
        }

        /// <summary>
        /// The message text
        /// </summary>
        public string Message { get; }

        public override string ToString() => Message;
    }
}
