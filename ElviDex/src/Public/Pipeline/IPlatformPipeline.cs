namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// The data pipeline between the ElviDex platform and a host application: bakes data into the host and gets data from it
    /// </summary>
    public interface IPlatformPipeline
    {
        /// <summary>
        /// Fixed identifier of this client
        /// </summary>
        string ClientId { get; }

        IPlatformPipelineComponentFactory ComponentFactory { get; }

        /// <summary>
        /// Adds the objects of the collection to the host; gives how many were added
        /// </summary>
        IPlatformPipelineBakeResult Bake(IPlatformPipelineDataCollectionUntyped untypedCollection, IPlatformPipelineDataContext context);

        /// <summary>
        /// The objects the host gives for the context (e.g. the selected ones), with their attributes
        /// </summary>
        IPlatformPipelineGetResultUntyped Get(IPlatformPipelineDataContext context);

        bool IsTypeSupportedForBake(IPlatformPipelineDataContext context);

        bool IsTypeSupportedForGet(IPlatformPipelineDataContext context);

        /// <summary>
        /// <c>false</c> with the reason if the host cannot bake or get now
        /// </summary>
        bool IsPipelineClientReadyForGetAndBake(out string message);
    }
}
