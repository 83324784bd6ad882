/*
 * Export options holding a format and a string property map. The constructor copies the map, so
 * the caller's later changes do not reach it, and a null map gives no properties. The copy
 * constructor takes properties only from another RhObjectExporterOptions; other implementations
 * pass just their format. The file extension is the format name after its first six characters,
 * lowercased: Format3DM gives 3dm. GetOptionsString joins entries as _Key=Value with spaces, so
 * Version=7 gives _Version=7 and an empty map gives an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using ElviDex.Public.Export;

namespace ElviDex.Public.Rhino.Export
{
    /// <inheritdoc/>
    public class RhObjectExporterOptions : IRhObjectExporterOptions
    {
        private readonly ExportFormat format;
        private readonly Dictionary<string, string> properties;

        public RhObjectExporterOptions(ExportFormat format, IDictionary<string, string> properties = null)
        {
            this.format = format;
            this.properties = new Dictionary<string, string>(properties ?? new Dictionary<string, string>());
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public RhObjectExporterOptions(IRhObjectExporterOptions options)
            : this(options.GetExportFormat(), (options as RhObjectExporterOptions)?.properties)
        {
        }

        /// <inheritdoc/>
        public ExportFormat GetExportFormat() => format;

        /// <inheritdoc/>
        public string GetFileExtension() => format.ToString().Substring(6).ToLowerInvariant();

        /// <inheritdoc/>
        public bool HasProperty(string name) => properties.ContainsKey(name);

        /// <inheritdoc/>
        public string GetPropertyValueAsString(string name) => properties.TryGetValue(name, out var value) ? value : null;

        /// <inheritdoc/>
        public string GetOptionsString() => string.Join(" ", properties.Select(p => $"_{p.Key}={p.Value}"));
    }
}
