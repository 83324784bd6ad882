using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace ElviDex.SDK.Client
{
    /// <summary>
    /// Sends a stream as the body, with the given content type.
    /// </summary>
    public class StreamTransmittable : IHttpTransmittable<Stream>
    {
        private readonly string contentType;

        public StreamTransmittable(Stream data, string contentType)
        {
            Data = data;
            this.contentType = contentType;
        }

        private Stream Data { get; }

        /// <inheritdoc/>
        public HttpContent CreateContent()
        {
            var content = new StreamContent(Data);
            content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            return content;
        }
    }
}
