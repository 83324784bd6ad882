using System.Net.Http;
using System.Threading.Tasks;

namespace ElviDex.SDK.Client
{
    /// <summary>
    /// Base class of the SDK's HTTP clients; all share one <see cref="HttpClient"/>.
    /// </summary>
    public abstract class BaseHttpClient
    {
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Sends a request with optional headers and body and gives its response, whatever its status.
        /// </summary>
        protected async Task<IHttpResponse> ApiRequest<T>(string url, RequestType type, HttpHeadersType headers = null, IHttpTransmittable<T> data = null)
        {
            var request = new HttpRequestMessage(new HttpMethod(type.ToString().ToUpperInvariant()), url);
            if (data != null)
            {
                request.Content = data.CreateContent();
            }
            headers?.ApplyTo(request);

            var response = await httpClient.SendAsync(request).ConfigureAwait(false);
            return new HttpResponse(response);
        }
    }
}
