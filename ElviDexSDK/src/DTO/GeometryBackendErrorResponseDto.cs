/*
 * Holds an error reply's three text fields and joins them into one line.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class GeometryBackendErrorResponseDto
    {
        [JsonProperty("error")] public string Error { get; set; }
        [JsonProperty("desc")] public string Description { get; set; }
        [JsonProperty("message")] public string Message { get; set; }
        /// <summary>
        /// Description "A", Error "B" and Message "C" give "A (B), C"; a null Message drops the
        /// tail, and a null Description or Error prints as empty.
        /// </summary>
        public override string ToString()
        {
            string s = Description + " (" + Error + ")";
            if (Message != null)
                s += ", " + Message;
            return s;
        }
    }
}
