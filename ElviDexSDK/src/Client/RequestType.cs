namespace ElviDex.SDK.Client
{
    /// <summary>
    /// The HTTP method of a request.
    /// </summary>
    public enum RequestType
    {
        Get,
        Post,
        Put,
        Patch,
        Delete
    }
}
