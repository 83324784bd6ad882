/*
 * Tests the Grasshopper general exporter, which turns a list of goo, or a parameter's data, into
 * assets with a content type and bytes. Output depends on the export format and on string options
 * such as line ending, encoding, quality and content type. Formats it cannot fill from the input
 * give null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ElviDex.Public.Export;
using ElviDex.Public.Grasshopper.Export;
using ElviDex.Public.Rhino.Export;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Xunit;

namespace ElviDex.Tests.Gh
{
    public class GeneralExporterTests
    {
        private readonly IGhGeneralExporter exporter = GhContainer.Create().Resolve<IGhGeneralExporter>();

        /// <summary>
        /// properties is read as key and value pairs; an odd count reads past the end of the array
        /// and throws.
        /// </summary>
        private static RhObjectExporterOptions Options(ExportFormat format, params string[] properties)
        {
            var dict = new Dictionary<string, string>();
            for (int i = 0; i < properties.Length; i += 2)
                dict[properties[i]] = properties[i + 1];
            return new RhObjectExporterOptions(format, dict);
        }

        /// <summary>
        /// The null row exports CSV with no options, and expects CRLF endings and a preamble.
        /// </summary>
        [Theory]
        [InlineData("LF", "UTF_8_NO_BOM", "a\nb\n", false)]
        [InlineData("CR", "ASCII", "a\rb\r", false)]
        [InlineData("CRLF", "UTF_8", "a\r\nb\r\n", true)]
        [InlineData(null, null, "a\r\nb\r\n", true)]
        public void TextLinesTakeLineEndingAndEncoding(string eol, string encoding, string expected, bool bom)
        {
            var options = eol == null ? Options(ExportFormat.FormatCSV) : Options(ExportFormat.FormatTXT, "EndOfLine", eol, "Encoding", encoding);
            // The null wrapper between the strings is skipped, and every line, the last one
            // included, ends with the line ending.
            var asset = exporter.ExportData(new IGH_Goo[] { new GH_String("a"), new GH_ObjectWrapper(null), new GH_String("b") }, options);

            Assert.Equal(eol == null ? "text/csv" : "text/plain", asset.ContentType);
            // The three preamble bytes are expected only for UTF_8 and for the CSV default.
            var preamble = bom ? new byte[] { 0xEF, 0xBB, 0xBF } : new byte[0];
            Assert.Equal(preamble, asset.Data.Take(preamble.Length));
            Assert.Equal(expected, Encoding.UTF8.GetString(asset.Data, preamble.Length, asset.Data.Length - preamble.Length));
        }

        [Fact]
        public void ImageTakesQualityWithinOneToHundred()
        {
            var bitmap = new Bitmap(32, 32);
            // Noise from a fixed seed keeps the image the same on every run and hard to compress,
            // so the byte count follows the quality.
            var random = new Random(1);
            for (int x = 0; x < 32; x++)
                for (int y = 0; y < 32; y++)
                    bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            // The string entry is skipped, and only the bitmap is encoded.
            var goos = new IGH_Goo[] { new GH_String("no image"), new GH_ObjectWrapper(bitmap) };
            int Size(string quality) => exporter.ExportData(goos, Options(ExportFormat.FormatJPG, "QualityLevel", quality)).Data.Length;

            var asset = exporter.ExportData(goos, Options(ExportFormat.FormatJPG, "QualityLevel", "10"));
            Assert.Equal(("image/jpeg", (byte)0xFF, (byte)0xD8), (asset.ContentType, asset.Data[0], asset.Data[1]));
            Assert.True(asset.Data.Length < Size("100"));
            // Quality 0, which is outside 1 to 100, and text that is not a number both give the
            // same size as 100.
            Assert.Equal(Size("100"), Size("0"));
            Assert.Equal(Size("100"), Size("abc"));
        }

        [Fact]
        public void DocumentAndStreamData()
        {
            var bytes = new byte[] { 1, 2, 3 };
            // The stream's bytes are exported unchanged under the PDF content type.
            var document = exporter.ExportData(new IGH_Goo[] { new GH_ObjectWrapper(new MemoryStream(bytes)) }, Options(ExportFormat.FormatPDF));
            Assert.Equal("application/pdf", document.ContentType);
            Assert.Equal(bytes, document.Data);

            // For BIN, the ContentType option sets the content type, and a string is written as
            // UTF-8 bytes.
            var text = exporter.ExportData(new IGH_Goo[] { new GH_String("hello") }, Options(ExportFormat.FormatBIN, "ContentType", "model/x-test"));
            Assert.Equal(("model/x-test", "hello"), (text.ContentType, Encoding.UTF8.GetString(text.Data)));
        }

        [Fact]
        public void NothingToExport()
        {
            var strings = new IGH_Goo[] { new GH_String("hello") };
            // Strings give no PDF or image, 3DM is not supported, and text input holding nothing
            // but null gives null.
            Assert.Null(exporter.ExportData(strings, Options(ExportFormat.FormatPDF)));
            Assert.Null(exporter.ExportData(strings, Options(ExportFormat.FormatPNG)));
            Assert.Null(exporter.ExportData(strings, Options(ExportFormat.Format3DM)));
            Assert.Null(exporter.ExportData(new IGH_Goo[] { new GH_ObjectWrapper(null) }, Options(ExportFormat.FormatTXT)));
            Assert.False(exporter.IsSupported(ExportFormat.Format3DM));
        }

        [Fact]
        public void ParameterDataByFileType()
        {
            var param = new Param_String();
            param.AddVolatileDataList(new GH_Path(0), new[] { "a", "b" });

            // The file-type overload returns one asset per supported type, ending each line with
            // Environment.NewLine, and returns none for png.
            var asset = Assert.Single(exporter.ExportData(param, "txt"));
            Assert.Equal(("text/plain", "txt", "a" + Environment.NewLine + "b" + Environment.NewLine), (asset.ContentType, asset.FileExtension, Encoding.UTF8.GetString(asset.Data)));
            Assert.Single(exporter.ExportData(param, Options(ExportFormat.FormatTXT)));
            Assert.Empty(exporter.ExportData(param, "png"));
            Assert.Empty(exporter.ExportData(param, Options(ExportFormat.FormatPNG)));
        }
    }
}
