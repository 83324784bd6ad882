namespace ElviDex.SDK.Stargate
{
    /// <summary>
    /// A failure of a Stargate connection or command
    /// </summary>
    public class StargateException : System.Exception
    {
        public StargateException(string message) : base(message)
        {
        }
    }
}
