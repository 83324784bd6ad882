using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

namespace ElviDex.SDK.Client
{
    /// <summary>
    /// Sends its data as a JSON body.
    /// </summary>
    public class JsonTransmittable<T> : IHttpTransmittable<T>
    {
        public JsonTransmittable(T data)
        {
            Data = data;
        }

        private T Data { get; }

        /// <inheritdoc/>
        public HttpContent CreateContent()
            => new StringContent(JsonConvert.SerializeObject(Data), Encoding.UTF8, "application/json");
    }
}
