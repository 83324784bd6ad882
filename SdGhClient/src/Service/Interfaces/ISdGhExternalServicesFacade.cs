/*
 * Gathers the SDK, its clients and the Grasshopper, sdTF and mapping helpers behind one interface,
 * so a component or service can take this single dependency instead of each service on its own.
 */
using ElviDex.Common.Mapper;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.Util;

namespace SdGhClient.Service.Interfaces
{
    /// <summary>
    /// The SDK and the library services that the plug-in's components and services use.
    /// </summary>
    public interface ISdGhExternalServicesFacade
    {
        /// <summary>
        /// Unlike the other members, IElviDexSDK also carries the sign-in and the logged-in user.
        /// </summary>
        IElviDexSDK ElviDexSDK { get; }
        IPlatformClient PlatformClient { get; }
        IGeometryBackendClient GeometryBackendClient { get; }
        IGeometryBackendUtil GeometryBackendUtil { get; }
        IGeometryBackendContextCache GeometryBackendContextCache { get; }
        ISdGhParamUtilsExt SdGhParamUtilsExt { get; }
        IGhCasting GhCasting { get; }
        IGhBaking GhBaking { get; }
        IGhStructureToSdDtfAssetConverter GhStructureToSdtfAssetConverter { get; }
        ISdtfUtils SdtfUtils { get; }
        ISdMapper SdMapper { get; }
    }
}
