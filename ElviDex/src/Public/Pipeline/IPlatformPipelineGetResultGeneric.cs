namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// Objects of type <typeparamref name="T"/> that <see cref="IPlatformPipeline"/> got
    /// </summary>
    public interface IPlatformPipelineGetResultGeneric<T>
    {
    }
}
