using Rhino.UI;
using ElviDex.Public.Export;
using ElviDex.Public.Rhino.Export;
using System;
using GH_IO.Serialization;
using System.Runtime.InteropServices;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Expressions;
using Grasshopper.Kernel.Types;
using System.Windows.Forms;

namespace ElviDex.Public.Grasshopper.Goos
{
    /// <summary>
    /// Implements IGH_Goo by hand instead of deriving from GH_Goo, so every interface member is
    /// spelled out here.
    /// </summary>
    public class ExportOptionsGoo : IGH_Goo, GH_IO.GH_ISerializable
    {
        /// <summary>
        /// Export options held by this goo.
        /// </summary>
        private IRhObjectExporterOptions ExportOptions { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ExportOptionsGoo()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExportOptionsGoo(IRhObjectExporterOptions options)
        {
            ExportOptions = options;
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public string IsValidWhyNot { get { return ExportOptions == null ? "Export options not set" : string.Empty; } }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public bool IsValid { get { return IsValidWhyNot == string.Empty; } }

        /// <summary>
        /// The export options.
        /// </summary>
        public IRhObjectExporterOptions Value
        {
            get { return ExportOptions; }
            set { ExportOptions = value; }
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public string TypeName
        {
            get { return "ElviDex Export Options"; }
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public string TypeDescription
        {
            get { return "Grasshopper type for ElviDex Export Options"; }
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public bool CastFrom(object source)
        {
            // Only exporter options are accepted; any other source leaves the held value
            // unchanged.
            if (source is IRhObjectExporterOptions)
            {
                ExportOptions = source as IRhObjectExporterOptions;
                return true;
            }

            return false;
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public bool CastTo<Q>(out Q target)
        {
            // A failed cast is caught and reported as false, with target set to default(Q),
            // instead of throwing.
            var b = false;
            try
            {
                object x = ExportOptions;
                target = (Q)x;
                b = true;
            }
            catch
            {
                target = default(Q);
            }
            return b;
        }

        /// <summary>
        /// Cast to the export options.
        /// </summary>
        public bool CastTo(out IRhObjectExporterOptions target)
        {
            // Always reports success, even when no options are held and target is null.
            target = ExportOptions;
            return true;
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public IGH_Goo Duplicate()
        {
            // Copies through the options copy constructor so the duplicate does not share the
            // options object with the original.
            return new ExportOptionsGoo(new RhObjectExporterOptions(ExportOptions));
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public IGH_GooProxy EmitProxy()
        {
            return null;
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public object ScriptVariable()
        {
            return ExportOptions;
        }

        /// <summary>
        /// Description of the export format and options.
        /// </summary>
        public override string ToString()
        {
            if (IsValid)
            {
                // Drops the first six characters of the enum name and lowercases the rest, so the
                // format reads as a plain extension name.
                var s = "Export format: " + ExportOptions.GetExportFormat().ToString().Substring(6).ToLowerInvariant();

                var options = ExportOptions.GetOptionsString();
                // Underscores are removed and each space starts a new line, giving one option per
                // line.
                if (options != null && options.Length > 0)
                    s += "\nExport options:\n" + options
                        .Replace("_", "")
                        .Replace(" ", System.Environment.NewLine);

                return s;
            }

            return "Invalid RhObjectExporterOptions: " + IsValidWhyNot;
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public bool Write(GH_IWriter writer)
        {
            // Nothing is written, so these options are not kept when the definition is saved.
            return false;
        }

        /// <summary>
        /// IGH_Goo interface member.
        /// </summary>
        public bool Read(GH_IReader reader)
        {
            return false;
        }
    }
}
