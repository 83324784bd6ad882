using System.Net.Http;
using ElviDex.SDK.GeometryBackend.DTO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// A server error (5xx) of the geometry backend
    /// </summary>
    public class GeometryBackendServerError : GeometryBackendError
    {
        public GeometryBackendServerError(GeometryBackendErrorResponseDto response, HttpResponseMessage httpResponseMessage) : base(response, httpResponseMessage)
        {
        }
    }
}
