using System.Net.Http;
using System.Threading.Tasks;

namespace ElviDex.SDK.Client
{
    /// <summary>
    /// The answer to a request sent by a <see cref="BaseHttpClient"/>.
    /// </summary>
    public interface IHttpResponse
    {
        /// <summary>
        /// The underlying response
        /// </summary>
        HttpResponseMessage HttpResponseMessage { get; }

        /// <summary>
        /// Reads the body as JSON of type <typeparamref name="T"/>. A body that does not parse throws
        /// <typeparamref name="TError"/> if <paramref name="throwOnError"/> is set, else gives default.
        /// </summary>
        Task<T> TryParseJson<T, TError>(bool throwOnError) where TError : System.Exception;

        /// <summary>
        /// Throws <typeparamref name="TClientError"/> for a 4xx and <typeparamref name="TServerError"/> for a 5xx
        /// status, built from the body read as <typeparamref name="TErrorDto"/> and the response.
        /// </summary>
        Task ThrowGenericClientAndServerErrors<TClientError, TServerError, TErrorDto>()
            where TClientError : System.Exception
            where TServerError : System.Exception;
    }
}
