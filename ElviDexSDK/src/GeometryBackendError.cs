using System.Net.Http;
using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// An error of the ElviDex geometry backend or of its client
    /// </summary>
    public class GeometryBackendError : System.Exception
    {
        public GeometryBackendError(string message) : base(message)
        {
        }

        public GeometryBackendError(string message, HttpResponseMessage httpResponseMessage) : base(message)
        {
            HttpResponseMessage = httpResponseMessage;
        }

        public GeometryBackendError(GeometryBackendErrorResponseDto response) : this(response, null)
        {
        }

        public GeometryBackendError(GeometryBackendErrorResponseDto response, HttpResponseMessage httpResponseMessage)
            : base(response?.ToString() ?? httpResponseMessage?.ReasonPhrase)
        {
            ErrorResponse = response;
            HttpResponseMessage = httpResponseMessage;
        }

        /// <summary>
        /// The error body sent by the geometry backend, if any
        /// </summary>
        public GeometryBackendErrorResponseDto ErrorResponse { get; }

        /// <summary>
        /// The HTTP response, if any
        /// </summary>
        public HttpResponseMessage HttpResponseMessage { get; }
    }
}
