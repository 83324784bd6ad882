/*
 * Sends every platform call: each API object built in the constructor holds this client and calls
 * Request. Request prefixes relative paths with the platform address, adds the bearer token and
 * turns error statuses into PlatformBackendError. The configuration is fetched without a token,
 * and its task is kept so later callers share it. GetPlatformFrontendUrl blocks on that task.
 */
using ElviDex.SDK.Authentication;
using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Threading.Tasks;

namespace ElviDex.SDK.PlatformBackend
{
    /// <inheritdoc cref="IPlatformClient"/>
    public class PlatformClient : BaseHttpClient, IPlatformClient
    {
        private readonly string platformUrl;
        private Task<PlatformConfigDto> config;

        public PlatformClient(ISdkEnvironment sdkEnvironment, string clientId)
        {
            // Trimmed so a relative path, which starts with "/", joins with one slash: a platform
            // url ending in "/" plus "/api/config" gives one slash.
            platformUrl = sdkEnvironment.PlatformUrl.TrimEnd('/');
            AuthenticationClient = new AuthenticationClient(this, clientId);
            // PlatformApi's constructor only stores this instance, so building the API objects
            // sends no request.
            ModelApi = new ModelApi(this);
            SavedStateApi = new SavedStateApi(this);
            TokenApi = new TokenApi(this);
            UserApi = new UserApi(this);
            StargateApi = new StargateApi(this);
        }

        /// <inheritdoc/>
        public IAuthenticationClient AuthenticationClient { get; }

        /// <inheritdoc/>
        public ModelApi ModelApi { get; }

        /// <inheritdoc/>
        public SavedStateApi SavedStateApi { get; }

        /// <inheritdoc/>
        public TokenApi TokenApi { get; }

        /// <inheritdoc/>
        public UserApi UserApi { get; }

        /// <inheritdoc/>
        public StargateApi StargateApi { get; }

        /// <inheritdoc/>
        public string GetPlatformFrontendUrl() => GetConfig().GetAwaiter().GetResult().FrontendUrl;

        /// <summary>
        /// The platform's configuration, read once
        /// </summary>
        internal Task<PlatformConfigDto> GetConfig()
        {
            // A pending or finished task is reused; a faulted one is replaced, so a failed fetch
            // is tried again on the next call.
            if (config == null || config.IsFaulted)
                config = Request<PlatformConfigDto, object>("/api/config", RequestType.Get, null, false);
            return config;
        }

        /// <summary>
        /// Sends a request to the platform (or, for an absolute url, to that address), with the
        /// sign-in's access token if <paramref name="authorize"/> is set; throws
        /// <see cref="PlatformBackendError"/> for an error status.
        /// </summary>
        internal async Task<TResponse> Request<TResponse, TRequest>(string url, RequestType type, TRequest body, bool authorize = true)
        {
            HttpHeadersType headers = null;
            // With no access token the request goes out without the header instead of failing
            // here.
            if (authorize && AuthenticationClient.AccessToken != null)
            {
                headers = new HttpHeadersType();
                headers.Add("Authorization", $"Bearer {AuthenticationClient.AccessToken}", HttpHeaderTypeEnum.Request);
            }

            // Absolute urls pass through unchanged; a null body sends no content.
            var response = await ApiRequest(url.StartsWith("/") ? platformUrl + url : url, type, headers,
                body == null ? null : new JsonTransmittable<TRequest>(body)).ConfigureAwait(false);
            // Checked before parsing, so an error body becomes a PlatformBackendError with status,
            // reason and message.
            await response.ThrowGenericClientAndServerErrors<PlatformBackendError, PlatformBackendError, ErrorResponseDto>().ConfigureAwait(false);
            return await response.TryParseJson<TResponse, PlatformBackendError>(true).ConfigureAwait(false);
        }
    }
}
