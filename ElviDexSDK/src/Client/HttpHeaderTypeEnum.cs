namespace ElviDex.SDK.Client
{
    /// <summary>
    /// Whether a header belongs to the request or to its content.
    /// </summary>
    public enum HttpHeaderTypeEnum
    {
        Request,
        Content
    }
}
