using System.Collections.Generic;
using ElviDex.Public.Assets;
using ElviDex.Public.Export;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ElviDex.Public.Grasshopper.Export
{
    /// <summary>
    /// Exports text, image, document and stream data of parameters and goo as assets
    /// </summary>
    public interface IGhGeneralExporter
    {
        IEnumerable<IAsset> ExportData(IGH_Param param, string fileType);
        IEnumerable<IAsset> ExportData(IGH_Param param, IExportOptions options);
        /// <summary>
        /// The asset, or null when nothing fits the format
        /// </summary>
        IAsset ExportData(IEnumerable<IGH_Goo> goos, IExportOptions options);
        bool IsSupported(ExportFormat format);
    }
}
