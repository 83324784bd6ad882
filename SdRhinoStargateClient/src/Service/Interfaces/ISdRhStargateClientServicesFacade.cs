/*
 * Groups the SDK, its platform and geometry backend clients, the context cache, the sdTF
 * utilities, the Rhino pipeline and the common components factory behind one dependency, which the
 * login service and the Stargate command handlers take.
 */
using ElviDex.Common.Attributes;
using ElviDex.Public.Pipeline;
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.PlatformBackend;

namespace SdRhinoStargateClient.Service.Interfaces
{
    /// <summary>
    /// The services of the plug-in, over one SDK instance
    /// </summary>
    public interface ISdRhStargateClientServicesFacade
    {
        IElviDexSDK ElviDexSDK { get; }
        IPlatformClient PlatformClient { get; }
        IGeometryBackendClient GeometryBackendClient { get; }
        IGeometryBackendContextCache GeometryBackendContextCache { get; }
        ISdtfUtils SdtfUtils { get; }
        IPlatformPipeline PlatformPipeline { get; }
        ISdCommonComponentsFactory SdCommonComponentsFactory { get; }
    }
}
