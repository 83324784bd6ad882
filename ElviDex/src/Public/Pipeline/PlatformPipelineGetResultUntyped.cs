/*
 * Get outcome wrapping the collection it is given; Data returns that same collection, not a copy.
 */
namespace ElviDex.Public.Pipeline
{
    /// <inheritdoc/>
    public class PlatformPipelineGetResultUntyped : IPlatformPipelineGetResultUntyped
    {
        public PlatformPipelineGetResultUntyped(IPlatformPipelineDataCollectionUntyped data)
        {
            Data = data;
        }

        /// <inheritdoc/>
        public IPlatformPipelineDataCollectionUntyped Data { get; }
    }
}
