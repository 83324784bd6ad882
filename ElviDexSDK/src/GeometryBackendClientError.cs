/*
 * Client errors of the geometry backend, built from the error body, a message, or either of these
 * with the response, and narrowed by MapToSpecificType to a rate-limit or parameter-validation
 * error.
 */
using System.Net.Http;
using ElviDex.SDK.Client;
using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// A client error (4xx) of the geometry backend
    /// </summary>
    public class GeometryBackendClientError : GeometryBackendError
    {
        public GeometryBackendClientError(string message) : base(message)
        {
        }

        public GeometryBackendClientError(string message, HttpResponseMessage httpResponseMessage) : base(message, httpResponseMessage)
        {
        }

        public GeometryBackendClientError(GeometryBackendErrorResponseDto response) : base(response)
        {
        }

        public GeometryBackendClientError(GeometryBackendErrorResponseDto response, HttpResponseMessage httpResponseMessage) : base(response, httpResponseMessage)
        {
        }

        /// <summary>
        /// Gives the specific error for the response's status and error code, or this error.
        /// </summary>
        public GeometryBackendClientError MapToSpecificType(IHttpResponse response)
        {
            // Status 429 is checked before the error code, so a 429 that carries the validation
            // code still gives the rate-limit error.
            if ((int)response.HttpResponseMessage.StatusCode == 429)
            {
                return new GeometryBackendRateLimitExceededError(ErrorResponse, response.HttpResponseMessage);
            }

            // ErrorResponse is null when no error body was parsed; the check then fails and this
            // error is returned.
            if (ErrorResponse?.Error == GeometryBackendSdParameterValidationError.ErrorCode)
            {
                return new GeometryBackendSdParameterValidationError(ErrorResponse, response.HttpResponseMessage);
            }

            // Anything else keeps this instance unchanged.
            return this;
        }
    }
}
