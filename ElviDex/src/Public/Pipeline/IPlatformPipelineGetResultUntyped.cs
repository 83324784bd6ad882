namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// The outcome of <see cref="IPlatformPipeline.Get"/>
    /// </summary>
    public interface IPlatformPipelineGetResultUntyped
    {
        /// <summary>
        /// The objects with their attributes
        /// </summary>
        IPlatformPipelineDataCollectionUntyped Data { get; }
    }
}
