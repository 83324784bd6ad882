/*
 * Drives a model's geometry backend through one session: GetSessionContext asks the platform for
 * the model and a token, opens a session and bundles it all into a context, which every later call
 * reads for base URI, session id, token and default headers. Parameter values go out as a JSON map
 * from parameter id to value, where a parameter with an sdTF stream is uploaded first so that its
 * asset id stands in for the value. Requests go through GenericGeometryBackendRequest. Computation
 * results are kept as returned and searched for output assets by format.
 */
using ElviDex.SDK.Client;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// Client of the ElviDex geometry backend; finds a model's geometry backend and token through the platform.
    /// </summary>
    public class GeometryBackendClient : GeometryBackendClientBase, IGeometryBackendClient
    {
        /// <summary>
        /// Content type sent with each sdTF upload body.
        /// </summary>
        private const string SdtfContentType = "model/vnd.sdtf+json";

        /// <inheritdoc/>
        public async Task<IGeometryBackendContext> GetSessionContext(string platformModelId, IPlatformClient platformClient,
            IEnumerable<ModelTokenScopeEnum> scopes, bool tryGetOwnerScope, HttpHeadersType defaultRequestHeaders)
        {
            // The platform model supplies the geometry backend's URL and the model's id on that
            // backend.
            var model = (await platformClient.ModelApi.Get(platformModelId)).Data;
            var tokenScopes = scopes.ToList();
            string token = null;

            // The owner scope is tried only when asked for and not already present; for example,
            // the scopes [GroupView] with tryGetOwnerScope become [GroupView, GroupOwner] if the
            // platform grants that token.
            if (tryGetOwnerScope && !tokenScopes.Contains(ModelTokenScopeEnum.GroupOwner))
            {
                try
                {
                    var ownerScopes = tokenScopes.Concat(new[] { ModelTokenScopeEnum.GroupOwner }).ToList();
                    token = (await platformClient.TokenApi.Create(platformModelId, ownerScopes)).Data.AccessToken;
                    // The list is switched only after the token call succeeds, so a refused owner
                    // token leaves the scopes as given.
                    tokenScopes = ownerScopes;
                }
                catch (PlatformBackendError)
                {
                    // the user may not own the model: go on with the scopes asked for
                }
            }

            // Here token is non-null only if the owner attempt succeeded; otherwise a token for
            // the requested scopes is created, and a failure of that call is not caught.
            token = token ?? (await platformClient.TokenApi.Create(platformModelId, tokenScopes)).Data.AccessToken;
            var baseUri = GetV2BaseUri(model.GeometryBackendUrl);
            // The returned model data holds the session id, which GetSessionId reads.
            var modelData = await OpenSession(baseUri, model.GeometryBackendId, token, defaultRequestHeaders);

            // Scopes are converted by member name, so each ModelTokenScopeEnum member used must
            // have a TokenScopeEnum member of the same name, or Enum.Parse throws.
            return new GeometryBackendContext(
                platformClient,
                this,
                new GeometryBackendTokenGeneratorPlatform(platformModelId, platformClient, this),
                token,
                null,
                platformModelId,
                model.GeometryBackendId,
                tokenScopes.Select(s => (TokenScopeEnum)Enum.Parse(typeof(TokenScopeEnum), s.ToString())).ToList(),
                baseUri,
                modelData,
                defaultRequestHeaders);
        }

        /// <inheritdoc/>
        public async Task<IComputationResult> ComputeOutputs(IGeometryBackendContext context, IEnumerable<IParameterData> parameters)
        {
            // Uploads come first so that sdTF parameters carry asset ids before Values builds the
            // body; duplicate parameter ids make ToDictionary in Values throw.
            parameters = await UploadSdtfAsset(context, parameters);
            var result = await GenericGeometryBackendRequest<GeometryBackendResultDto, Dictionary<string, string>>(
                $"{context.BaseRequestUri}/session/{context.SessionId}/output", RequestType.Put, context.Token,
                context.DefaultRequestHeaders, Values(parameters));
            return new ComputationResult(result);
        }

        /// <inheritdoc/>
        public IEnumerable<IGeometryBackendAsset> GetAllOutputAssetsForFormat(IGeometryBackendContext context, IComputationResult computationResult, string format)
            => computationResult.ResultDto.Outputs.Values
                .SelectMany(o => (o.Content ?? new List<GeometryBackendOutputContentDto>())
                    .Where(c => c.Format == format)
                    .Select(c => new GeometryBackendAsset(context, c, o.Id)))
                .ToList();

        /// <inheritdoc/>
        public async Task<Stream> GetAsset(IGeometryBackendContext context, string href)
        {
            // The href is used as given, as the full request URL, with the context's token and
            // headers.
            var response = await GenericGeometryBackendRequest<EmptyGeometryBackendRequestDto>(
                href, RequestType.Get, context.Token, context.DefaultRequestHeaders);
            // The body is handed back as a stream for the caller to read.
            return await response.HttpResponseMessage.Content.ReadAsStreamAsync();
        }

        /// <inheritdoc/>
        public async Task<IEnumerable<IParameterData>> UploadSdtfAsset(IGeometryBackendContext context, IEnumerable<IParameterData> parameters)
        {
            // Materialized once so the asset ids set in the loop stay on the same objects that are
            // returned.
            var list = parameters.ToList();
            // Parameters that already have an asset id are skipped, so calling this twice uploads
            // each stream once.
            foreach (var parameter in list.Where(p => p.SdtfStream != null && p.AssetId == null))
            {
                var result = await GenericGeometryBackendRequest<GeometryBackendResultDto, Stream>(
                    $"{context.BaseRequestUri}/session/{context.SessionId}/sdtf", RequestType.Post, context.Token,
                    context.DefaultRequestHeaders, new StreamTransmittable(parameter.SdtfStream, SdtfContentType));
                // The first sdTF asset id in the answer becomes the parameter's asset id; an empty
                // sdtf list makes First throw.
                parameter.AssetId = result.Asset.Sdtf.First().Id;
            }

            return list;
        }

        /// <inheritdoc/>
        public Task SaveParameterDefaultValues(IGeometryBackendContext context, IEnumerable<IParameterData> parameters)
            => GenericGeometryBackendRequest<GeometryBackendResultDto, Dictionary<string, string>>(
                $"{context.BaseRequestUri}/model/{context.GeometryBackendModelId}/parameter", RequestType.Patch, context.Token,
                context.DefaultRequestHeaders, Values(parameters));

        /// <inheritdoc/>
        public Task ValidateParameterValues(IGeometryBackendContext context, IEnumerable<IParameterData> parameters)
            => GenericGeometryBackendRequest<GeometryBackendResultDto, Dictionary<string, string>>(
                $"{context.BaseRequestUri}/session/{context.SessionId}/validate", RequestType.Post, context.Token,
                context.DefaultRequestHeaders, Values(parameters));

        /// <inheritdoc/>
        public Task<GeometryBackendResultDto> RefreshSession(IGeometryBackendContext context)
            => OpenSession(context.BaseRequestUri, context.GeometryBackendModelId, context.Token, context.DefaultRequestHeaders);

        /// <inheritdoc/>
        public Task CloseSessionContext(IGeometryBackendContext context)
            => GenericGeometryBackendRequest<GeometryBackendResultDto, EmptyGeometryBackendRequestDto>(
                $"{context.BaseRequestUri}/session/{context.SessionId}/close", RequestType.Post, context.Token,
                context.DefaultRequestHeaders, Empty);

        /// <inheritdoc/>
        public string GetSessionId(GeometryBackendResultDto modelData) => modelData?.SessionId;

        /// <inheritdoc/>
        public IEnumerable<ModelTokenScopeEnum> ConvertScopes(IEnumerable<TokenScopeEnum> scopes)
            => scopes.Select(s => (ModelTokenScopeEnum)Enum.Parse(typeof(ModelTokenScopeEnum), s.ToString())).ToList();

        /// <summary>
        /// One shared empty JSON body for the POST requests that need no data.
        /// </summary>
        private static readonly JsonTransmittable<EmptyGeometryBackendRequestDto> Empty =
            new JsonTransmittable<EmptyGeometryBackendRequestDto>(new EmptyGeometryBackendRequestDto());

        /// <summary>
        /// POST to the model's session endpoint, used both for the first session and by
        /// RefreshSession.
        /// </summary>
        private Task<GeometryBackendResultDto> OpenSession(string baseUri, string geometryBackendModelId, string token, HttpHeadersType headers)
            => GenericGeometryBackendRequest<GeometryBackendResultDto, EmptyGeometryBackendRequestDto>(
                $"{baseUri}/model/{geometryBackendModelId}/session", RequestType.Post, token, headers, Empty);

        /// <summary>
        /// The request body of parameter values: an uploaded sdTF parameter by its asset id
        /// </summary>
        private static JsonTransmittable<Dictionary<string, string>> Values(IEnumerable<IParameterData> parameters)
            => new JsonTransmittable<Dictionary<string, string>>(parameters.ToDictionary(p => p.Id, p => p.AssetId ?? p.StringValue));
    }
}
