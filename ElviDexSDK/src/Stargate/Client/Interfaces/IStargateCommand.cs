namespace ElviDex.SDK.Stargate.Client.Interfaces
{
    /// <summary>
    /// A kind of Stargate command; <typeparamref name="THandler"/> is the handler interface that answers it.
    /// Its type on the wire is the interface name without the leading "I" and the trailing "Command".
    /// </summary>
    public interface IStargateCommand<THandler>
    {
    }
}
