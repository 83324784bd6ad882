using System.Net.Http;
using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// The geometry backend rejected parameter values; the error response's message names the parameter.
    /// </summary>
    public class GeometryBackendSdParameterValidationError : GeometryBackendClientError
    {
        /// <summary>
        /// The error code the geometry backend sends for invalid parameter values
        /// </summary>
        public const string ErrorCode = "SdParameterValidationError";

        public GeometryBackendSdParameterValidationError(GeometryBackendErrorResponseDto response, HttpResponseMessage httpResponseMessage) : base(response, httpResponseMessage)
        {
        }
    }
}
