namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// A part of the platform's API, sending its requests through the platform client
    /// </summary>
    public abstract class PlatformApi
    {
        private protected readonly PlatformClient client;

        private protected PlatformApi(PlatformClient client)
        {
            this.client = client;
        }
    }
}
