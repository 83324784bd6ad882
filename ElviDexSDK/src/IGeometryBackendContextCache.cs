using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// Keeps one geometry backend context per model and scope mode; emptied when the sign-in changes.
    /// </summary>
    public interface IGeometryBackendContextCache
    {
        /// <summary>
        /// Closes and forgets all contexts.
        /// </summary>
        void Flush();

        /// <summary>
        /// The cached context of the model, opened on first use.
        /// </summary>
        Task<IGeometryBackendContext> GetContextAsync(string platformModelId, bool tryGetOwnerScope);
    }
}
