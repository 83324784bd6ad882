using ElviDex.SDK.Client;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend;

/// <summary>
/// Base class for ElviDex 3.0 geometry backend clients
/// </summary>
public abstract class GeometryBackendClientBase : BaseHttpClient
{
    /// <summary>
    /// Ensure that, after trimming trailing slashes, the base Uri ends with "api/v2"
    /// </summary>
    /// <param name="modelViewUri"></param>
    /// <returns></returns>
    protected string GetV2BaseUri(string modelViewUri)
    {
        // remove trailing slashes
        modelViewUri = modelViewUri.EndsWith("/") ? modelViewUri.Substring(0, modelViewUri.Length - 1) : modelViewUri;

        // check if the api version is part of the url
        modelViewUri = modelViewUri.EndsWith("api/v2") ? modelViewUri : modelViewUri + "/api/v2";

        return modelViewUri;
    }

    /// <summary>
    /// Helper method for sending requests to the ElviDex geometry backend api.
    /// </summary>
    protected async Task<Tresponse> GenericGeometryBackendRequest<Tresponse, Trequest>(
        string url, RequestType type, string token,
        HttpHeadersType? headers = null, IHttpTransmittable<Trequest>? requestData = null)
    {
        var response = await GenericGeometryBackendRequest(url, type, token, headers, requestData);
        // The response is parsed as Tresponse; GeometryBackendError is the error type given for a
        // body that does not parse.
        return await response.TryParseJson<Tresponse, GeometryBackendError>(true);
    }

    /// <summary>
    /// Helper method for sending requests (with payload) to the ElviDex geometry backend api.
    /// </summary>
    protected async Task<IHttpResponse> GenericGeometryBackendRequest<T>(
        string url, RequestType type, string token,
        HttpHeadersType? headers = null, IHttpTransmittable<T>? data = null)
    {
        // add bearer token
        if (token != null)
        {
            // must not add twice!
            if (headers == null || !headers.ContainsAuthorizationHeader())
            {
                // A new header set is built so the caller's headers are not changed; the caller's
                // entries are copied in before the bearer token is added.
                var h = new HttpHeadersType();

                if (headers != null)
                {
                    h.Add(headers);
                }

                h.Add("Authorization", $"Bearer {token}", HttpHeaderTypeEnum.Request);
                headers = h;
            }
        }

        var response = await ApiRequest(url, type, headers, data);

        try
        {
            // Throws for client and server error status codes, with the error body read as
            // GeometryBackendErrorResponseDto.
            await response.ThrowGenericClientAndServerErrors<
                GeometryBackendClientError,
                GeometryBackendServerError,
                DTO.GeometryBackendErrorResponseDto>();

        }
        catch (GeometryBackendClientError e)
        {
            // A client error is swapped for a more specific subtype when MapToSpecificType returns
            // one; otherwise a plain rethrow keeps the original stack trace.
            var newEx = e.MapToSpecificType(response);

            if (newEx != e)
            {
                throw newEx;
            }
            else
            {
                throw;
            }
        }
        catch
        {
            throw;
        }

        return response;
    }
}
