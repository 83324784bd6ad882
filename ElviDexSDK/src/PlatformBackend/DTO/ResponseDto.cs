using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The platform's answer, holding its data
    /// </summary>
    public class ResponseDto<T>
    {
        [JsonProperty("data")] public T Data { get; set; }
    }
}
