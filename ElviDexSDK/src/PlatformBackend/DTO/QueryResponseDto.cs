using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElviDex.SDK.PlatformBackend.DTO
{
    /// <summary>
    /// The platform's answer to a query
    /// </summary>
    public class QueryResponseDto<T> : ResponseDto<QueryResultDto<T>>
    {
    }

    /// <summary>
    /// The items that matched a query
    /// </summary>
    public class QueryResultDto<T>
    {
        [JsonProperty("result")] public List<T> Result { get; set; }
    }
}
