/*
 * Builds the facade from the IoC container. It resolves one SDK keyed by the pipeline's client id,
 * then resolves a context cache bound to that same SDK, and passes the remaining services straight
 * through. The platform and geometry backend client properties are not stored; they are read from
 * the SDK on each access.
 */
using System.Collections.Generic;
using ElviDex.Common.Attributes;
using ElviDex.Common.Container;
using ElviDex.Public.Pipeline;
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.PlatformBackend;
using SdRhinoStargateClient.Service.Interfaces;

namespace SdRhinoStargateClient.Service
{
    /// <inheritdoc/>
    public class SdRhStargateClientServicesFacadeSingleton : ISdRhStargateClientServicesFacade
    {
        public SdRhStargateClientServicesFacadeSingleton(IIocContainer container, IPlatformPipeline platformPipeline,
            ISdtfUtils sdtfUtils, ISdCommonComponentsFactory sdCommonComponentsFactory)
        {
            // One SDK for this client; the context cache works on the same instance, so its sessions use the sign-in.
            ElviDexSDK = container.Resolve<IElviDexSDK>(new[] { new KeyValuePair<string, object>("clientId", platformPipeline.ClientId) });
            // This has to run after ElviDexSDK is assigned, because that instance is passed in as
            // the cache's sdk argument.
            GeometryBackendContextCache = container.Resolve<IGeometryBackendContextCache>(new[] { new KeyValuePair<string, object>("sdk", ElviDexSDK) });
            SdtfUtils = sdtfUtils;
            PlatformPipeline = platformPipeline;
            SdCommonComponentsFactory = sdCommonComponentsFactory;
        }

        public IElviDexSDK ElviDexSDK { get; }
        /// <summary>
        /// Read through the SDK on every access, so these always return whatever clients the SDK
        /// currently holds.
        /// </summary>
        public IPlatformClient PlatformClient => ElviDexSDK.PlatformClient;
        public IGeometryBackendClient GeometryBackendClient => ElviDexSDK.GeometryBackendClient;
        public IGeometryBackendContextCache GeometryBackendContextCache { get; }
        public ISdtfUtils SdtfUtils { get; }
        public IPlatformPipeline PlatformPipeline { get; }
        public ISdCommonComponentsFactory SdCommonComponentsFactory { get; }
    }
}
