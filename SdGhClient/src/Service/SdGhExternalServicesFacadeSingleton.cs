/*
 * Gathers the SDK, Grasshopper casting and baking helpers, sdTF reading and conversion utilities,
 * the stored asset pool, the parameter parser, the mapper and the async helper behind one
 * interface, so callers take a single dependency. The constructor resolves an SDK from the
 * container with the pipeline's client id and then resolves a geometry backend context cache bound
 * to that SDK. Every other dependency is stored as injected. All properties are get-only. The
 * three client properties forward to the SDK instead of holding their own reference.
 */
using System.Collections.Generic;

using Castle.Windsor;

using ElviDex.Common.Container;
using ElviDex.SDK;
using ElviDex.SDK.Authentication;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using ElviDex.SDK.Util;
using ElviDex.Public.Pipeline;

using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.Grasshopper.SdDtf.Util;

using ElviDex.Public.SdDtf.Util;
using ElviDex.Public.SdDtf.Reader;

using ElviDex.Public.Pool;
using ElviDex.Public.Model.ParameterValueParsing;
using ElviDex.Common.Mapper;
using ElviDex.Common.Threading;

using SdGhClient.Service.Interfaces;


namespace SdGhClient.Service
{
public class SdGhExternalServicesFacadeSingleton : ISdGhExternalServicesFacade
{
    /// <summary>
    /// Resolution order matters here. The SDK is resolved first because the context cache is
    /// resolved with it as its "sdk" argument. Every other argument is stored unchanged, with no
    /// null checks.
    /// </summary>
    public SdGhExternalServicesFacadeSingleton(IIocContainer container, IPlatformPipeline platformPipeline,
        ISdkEnvironment sdkEnvironment, IGeometryBackendUtil geometryBackendUtil,
        ISdGhParamUtilsExt sdGhParamUtils, IGhCasting ghCasting, IGhBaking ghBaking, 
        IGhStructureToSdDtfAssetConverter ghStructureToSdtfAssetConverter, ISdDtfReader sdDtfReader, ISdtfUtils sdtfUtils,
        IStoredAssetPoolPublic storedAssetPoolPublic, IParameterSdtfArgumentParser parameterSdtfArgumentParser,
        ISdMapper sdMapper, IAsyncHelper asyncHelper)
    {
        // The SDK is resolved with the pipeline's clientId passed as a named constructor argument,
        // so each facade gets an SDK bound to that client.
        var sdkParams = new[] { new KeyValuePair<string, object>("clientId", platformPipeline.ClientId) };
        IElviDexSDK sdk = container.Resolve<IElviDexSDK>(sdkParams);
        // The local sdk is reused below rather than read back through the property, so the cache
        // is handed exactly this instance.
        ElviDexSDK = sdk;
        SdkEnvironment = sdkEnvironment;
        GeometryBackendUtil = geometryBackendUtil;
        // The context cache is resolved with this same SDK instance, so the cache and the exposed
        // clients share one SDK.
        GeometryBackendContextCache = container.Resolve<IGeometryBackendContextCache>(new[] { new KeyValuePair<string, object>("sdk", sdk) });
        SdGhParamUtilsExt = sdGhParamUtils;
        GhCasting = ghCasting;
        GhBaking = ghBaking;
        GhStructureToSdtfAssetConverter = ghStructureToSdtfAssetConverter;
        SdDtfReader = sdDtfReader;
        SdtfUtils = sdtfUtils;
        StoredAssetPoolPublic = storedAssetPoolPublic;
        ParameterSdtfArgumentParser = parameterSdtfArgumentParser;
        SdMapper = sdMapper;
        AsyncHelper = asyncHelper;
    }

    /// <summary>
    /// Assigned once in the constructor. AuthenticationClient, PlatformClient and
    /// GeometryBackendClient all read through this instance, so they come from the SDK resolved for
    /// the pipeline's client id.
    /// </summary>
    public IElviDexSDK ElviDexSDK { get; }
    /// <summary>
    /// These three clients are read from the SDK on every access rather than captured when the
    /// facade is built.
    /// </summary>
    public IAuthenticationClient AuthenticationClient => ElviDexSDK.AuthenticationClient;
    public IPlatformClient PlatformClient => ElviDexSDK.PlatformClient;
    public IGeometryBackendClient GeometryBackendClient => ElviDexSDK.GeometryBackendClient;
    /// <summary>
    /// From here on, each property returns the instance the constructor received, without wrapping
    /// or copying.
    /// </summary>
    public ISdkEnvironment SdkEnvironment { get; }
    public IGeometryBackendUtil GeometryBackendUtil { get; }
    public IGeometryBackendContextCache GeometryBackendContextCache { get; }
    public ISdGhParamUtilsExt SdGhParamUtilsExt { get; }
    public IGhCasting GhCasting { get; }
    public IGhBaking GhBaking { get; }
    public IGhStructureToSdDtfAssetConverter GhStructureToSdtfAssetConverter { get; }
    public ISdDtfReader SdDtfReader { get; }
    public ISdtfUtils SdtfUtils { get; }
    public IStoredAssetPoolPublic StoredAssetPoolPublic { get; }
    public IParameterSdtfArgumentParser ParameterSdtfArgumentParser { get; }
    public ISdMapper SdMapper { get; }
    public IAsyncHelper AsyncHelper { get; }
}

} // end namespace
