/*
 * Caches one geometry backend session context per platform model id and owner-scope flag. Each
 * context is created on first request through the SDK's geometry backend client with the GroupView
 * scope. Flush disposes every cached context and empties the map. SetSDK moves an authentication
 * status listener from the previous SDK to the new one, and that listener flushes the cache on any
 * change, so contexts built under old credentials are not reused.
 */
using ElviDex.SDK.Authentication;
using ElviDex.SDK.PlatformBackend.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <inheritdoc />
    public class GeometryBackendContextCache : IGeometryBackendContextCache
    {
        /// <summary>
        /// Pairs the model id with the owner-scope flag, so the same model requested with and
        /// without owner scope gets two separate contexts.
        /// </summary>
        internal struct CacheKey : IEqualityComparer<CacheKey>
        {
            private readonly string ModelId;
            private readonly bool OwnerScope;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="modelId"></param>
            /// <param name="ownerScope">The mode of operation</param>
            public CacheKey(string modelId, bool ownerScope)
            {
                ModelId = modelId;
                OwnerScope = ownerScope;
            }

            public static CacheKey Create(string modelId, bool ownerScope)
            {
                return new CacheKey(modelId, ownerScope);
            }

            public bool Equals(CacheKey x, CacheKey y)
            {
                return x.ModelId == y.ModelId && x.OwnerScope == y.OwnerScope;
            }

            public int GetHashCode(CacheKey obj)
            {
                return ModelId.GetHashCode() ^ OwnerScope.GetHashCode();
            }
        }

        private Dictionary<CacheKey, IGeometryBackendContext> contextMap = new Dictionary<CacheKey, IGeometryBackendContext>();
        private IElviDexSDK sdk;
        private AuthStatusChangedEventHandler authStatusChangedHandler;

        public GeometryBackendContextCache(IElviDexSDK sdk)
        {
            SetSDK(sdk);
        }

        /// <inheritdoc />
        public void Flush()
        {
            foreach (var context in contextMap.Values)
            {
                context.Dispose();
            }

            contextMap.Clear();
        }

        public void SetSDK(IElviDexSDK sdk)
        {
            // remove listener from old sdk
            if (this.sdk != null && authStatusChangedHandler != null)
            {
                this.sdk.AuthenticationClient.AuthenticationStatusChanged -= authStatusChangedHandler;
            }

            // Contexts created through the previous SDK are disposed before it is replaced. On the
            // first call, from the constructor, the map is empty and the old SDK is null.
            Flush();

            this.sdk = sdk;

            // add listener for new sdk
            authStatusChangedHandler = (s, e) => Flush();
            sdk.AuthenticationClient.AuthenticationStatusChanged += authStatusChangedHandler;
        }

        /// <inheritdoc />
        public async Task<IGeometryBackendContext> GetContextAsync(string platformModelId, bool tryGetOwnerScope)
        {
            var key = CacheKey.Create(platformModelId, tryGetOwnerScope);

            // create context if not cached yet
            if (!contextMap.ContainsKey(key))
            {
                // Every context is requested with only the GroupView scope; tryGetOwnerScope is
                // passed on to the client.
                contextMap[key] = await sdk.GeometryBackendClient.GetSessionContext(
                    platformModelId,
                    sdk.PlatformClient,
                    new[] { ModelTokenScopeEnum.GroupView },
                    tryGetOwnerScope,
                    null);
            }

            return contextMap[key];
        }
    }
}
