using System.Net.Http;

namespace ElviDex.SDK.Client
{
    /// <summary>
    /// Data that is sent as the body of a request.
    /// </summary>
    public interface IHttpTransmittable<T>
    {
        /// <summary>
        /// Creates the HTTP content holding the data.
        /// </summary>
        HttpContent CreateContent();
    }
}
