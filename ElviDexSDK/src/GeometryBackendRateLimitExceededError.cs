/*
 * Represents the client error for an exceeded rate limit. It adds no members: its four
 * constructors only forward a message or an error response DTO, with or without the
 * HttpResponseMessage, to GeometryBackendClientError.
 */
using System.Net.Http;
using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// The rate limit (429) exceeded error
    /// </summary>
    public class GeometryBackendRateLimitExceededError : GeometryBackendClientError
    {
        public GeometryBackendRateLimitExceededError(string message) : base(message)
        {
        }

        public GeometryBackendRateLimitExceededError(string message, HttpResponseMessage httpResponseMessage) : base(message, httpResponseMessage)
        {
        }

        public GeometryBackendRateLimitExceededError(GeometryBackendErrorResponseDto response) : base(response)
        {
        }

        public GeometryBackendRateLimitExceededError(GeometryBackendErrorResponseDto response, HttpResponseMessage httpResponseMessage) : base(response, httpResponseMessage)
        {
        }
    }
}
