/*
 * Wraps an HttpResponseMessage and reads it in two ways: TryParseJson turns the body into a typed
 * object, and ThrowGenericClientAndServerErrors turns a status of 400 or more into an exception
 * built from the body read as an error object. Statuses below 400, redirects included, pass
 * without effect.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace ElviDex.SDK.Client
{
    /// <inheritdoc/>
    public class HttpResponse : IHttpResponse
    {
        public HttpResponse(HttpResponseMessage httpResponseMessage)
        {
            HttpResponseMessage = httpResponseMessage;
        }

        /// <inheritdoc/>
        public HttpResponseMessage HttpResponseMessage { get; }

        /// <inheritdoc/>
        public async Task<T> TryParseJson<T, TError>(bool throwOnError) where TError : Exception
        {
            var body = await HttpResponseMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
            try
            {
                return JsonConvert.DeserializeObject<T>(body);
            }
            catch (JsonException e)
            {
                if (!throwOnError)
                    return default;
                // TError is built by reflection with a single string argument, so it needs a
                // constructor that takes just a message.
                throw (TError)Activator.CreateInstance(typeof(TError), $"Could not parse response as {typeof(T).Name}: {e.Message}");
            }
        }

        /// <inheritdoc/>
        public async Task ThrowGenericClientAndServerErrors<TClientError, TServerError, TErrorDto>()
            where TClientError : Exception
            where TServerError : Exception
        {
            var status = (int)HttpResponseMessage.StatusCode;
            if (status < 400)
                return;

            // Passing false means an unparsable body gives default here instead of a second
            // exception.
            var dto = await TryParseJson<TErrorDto, JsonException>(false).ConfigureAwait(false);
            // Picked by parameter types: a null body (empty or not JSON) also fits (string, response) constructors.
            var errorType = status < 500 ? typeof(TClientError) : typeof(TServerError);
            // Statuses are compared as numbers: 404 is below 500 and gives TClientError, while 503
            // gives TServerError.
            throw (Exception)errorType.GetConstructor(new[] { typeof(TErrorDto), typeof(HttpResponseMessage) }).Invoke(new object[] { dto, HttpResponseMessage });
        }
    }
}
