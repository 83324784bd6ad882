/*
 * Immutable bake outcome that stores the count of added objects and the message exactly as passed,
 * including a null message.
 */
namespace ElviDex.Public.Pipeline
{
    /// <inheritdoc/>
    public class PlatformPipelineBakeResult : IPlatformPipelineBakeResult
    {
        public PlatformPipelineBakeResult(int numItems, string message)
        {
            NumItems = numItems;
            Message = message;
        }

        /// <inheritdoc/>
        public int NumItems { get; }

        /// <inheritdoc/>
        public string Message { get; }
    }
}
