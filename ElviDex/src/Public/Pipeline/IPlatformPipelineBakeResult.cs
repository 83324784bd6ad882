namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// The outcome of <see cref="IPlatformPipeline.Bake"/>
    /// </summary>
    public interface IPlatformPipelineBakeResult
    {
        /// <summary>
        /// The number of objects added
        /// </summary>
        int NumItems { get; }

        /// <summary>
        /// What went wrong with the others, or null
        /// </summary>
        string Message { get; }
    }
}
