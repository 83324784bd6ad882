/*
 * Describes one downloadable asset of a geometry backend model and fetches its bytes. One
 * constructor takes output content and records ContentType and OutputId. The other takes export
 * content plus a filename and records ExportId and Filename. Both copy the fields first and then
 * reject content without an Href, because GetStream hands that private Href, together with the
 * stored context, to the context's geometry backend client.
 */
using System.IO;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// Exposes information and download for an asset from a ElviDex 3.0 geometry backend
    /// </summary>
    public class GeometryBackendAsset : IGeometryBackendAsset
    {
        public GeometryBackendAsset(IGeometryBackendContext context, DTO.GeometryBackendOutputContentDto outputContentDto, string outputId)
        {
            Context = context;
            Size = outputContentDto.Size;
            Format = outputContentDto.Format;
            ContentType = outputContentDto.ContentType;
            Href = outputContentDto.Href;
            OutputId = outputId;

            if (string.IsNullOrEmpty(Href))
            {
                throw new System.ArgumentException($"For constructing a GeometryBackendAsset use output or export content which contains an Href");
            }
        }

        /// <summary>
        /// Export content carries no content type, so ContentType stays null for assets built here.
        /// </summary>
        public GeometryBackendAsset(IGeometryBackendContext context, DTO.GeometryBackendExportContentDto exportContentDto, string exportId, string filename)
        {
            Context = context;
            Size = exportContentDto.Size;
            Format = exportContentDto.Format;
            Href = exportContentDto.Href;
            ExportId = exportId;
            Filename = filename;

            if (string.IsNullOrEmpty(Href))
            {
                throw new System.ArgumentException($"For constructing a GeometryBackendAsset use output or export content which contains an Href");
            }
        }

        /// <inheritdoc/>
        public int Size { get; private set; }

        /// <inheritdoc/>
        public string Format { get; private set; }

        /// <inheritdoc/>
        public string ContentType { get; private set; }

        /// <inheritdoc/>
        public string Filename { get; private set; }

        /// <inheritdoc/>
        public string OutputId { get; private set; }

        /// <inheritdoc/>
        public string ExportId { get; private set; }


        /// <summary>
        /// Kept so GetStream passes the same context that created the asset back to the client.
        /// </summary>
        private IGeometryBackendContext Context { get; set; }

        private string Href { get; set; }


        /// <inheritdoc/>
        public Task<Stream> GetStream()
            => Context.GeometryBackendClient.GetAsset(Context, Href);
    }
}
