using System.IO;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// The value of one model parameter for a request: a string value, or an sdTF asset (its stream
    /// before upload, its asset id after).
    /// </summary>
    public interface IParameterData
    {
        /// <summary>
        /// The parameter id
        /// </summary>
        string Id { get; }

        /// <summary>
        /// The value as sent to the geometry backend
        /// </summary>
        string StringValue { get; }

        /// <summary>
        /// Id of the uploaded sdTF asset, or null
        /// </summary>
        string AssetId { get; set; }

        /// <summary>
        /// sdTF asset to upload, or null
        /// </summary>
        Stream SdtfStream { get; set; }
    }
}
