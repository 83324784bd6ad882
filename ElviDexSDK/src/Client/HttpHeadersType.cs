using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace ElviDex.SDK.Client
{
    /// <summary>
    /// A set of request and content headers for one request.
    /// </summary>
    public class HttpHeadersType
    {
        private readonly List<(string Name, string Value, HttpHeaderTypeEnum Type)> headers = new List<(string, string, HttpHeaderTypeEnum)>();

        /// <summary>
        /// Adds a header.
        /// </summary>
        public void Add(string name, string value, HttpHeaderTypeEnum type)
            => headers.Add((name, value, type));

        /// <summary>
        /// Adds all headers of another set.
        /// </summary>
        public void Add(HttpHeadersType other)
            => headers.AddRange(other.headers);

        /// <summary>
        /// <c>true</c> if an Authorization request header is set.
        /// </summary>
        public bool ContainsAuthorizationHeader()
            => headers.Any(h => h.Type == HttpHeaderTypeEnum.Request && h.Name.ToLowerInvariant() == "authorization");

        internal void ApplyTo(HttpRequestMessage request)
        {
            foreach (var (name, value, type) in headers)
            {
                if (type == HttpHeaderTypeEnum.Request)
                    request.Headers.TryAddWithoutValidation(name, value);
                else
                    request.Content?.Headers.TryAddWithoutValidation(name, value);
            }
        }
    }
}
