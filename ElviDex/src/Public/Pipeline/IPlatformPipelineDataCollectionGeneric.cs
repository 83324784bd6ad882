namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// Objects of type <typeparamref name="T"/> for <see cref="IPlatformPipeline"/>
    /// </summary>
    public interface IPlatformPipelineDataCollectionGeneric<T>
    {
    }
}
