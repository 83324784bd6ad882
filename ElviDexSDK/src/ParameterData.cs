/*
 * Stores one parameter value: the id and string value are fixed at construction, while the sdTF
 * fields stay settable.
 */
using System.IO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <inheritdoc/>
    public class ParameterData : IParameterData
    {
        /// <summary>
        /// AssetId and SdtfStream start null and are filled only through their setters.
        /// </summary>
        public ParameterData(string id, string stringValue)
        {
            Id = id;
            StringValue = stringValue;
        }

        /// <inheritdoc/>
        public string Id { get; }

        /// <inheritdoc/>
        public string StringValue { get; }

        /// <inheritdoc/>
        public string AssetId { get; set; }

        /// <inheritdoc/>
        public Stream SdtfStream { get; set; }
    }
}
