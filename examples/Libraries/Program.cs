/*
 * Resolves each ElviDex service from a single container and exercises it once with small inline
 * data, writing the result to the console. One unit-square quad mesh and the point (1, 2, 3) are
 * reused by the glTF, geometry export and material steps. One 8×8 bitmap serves the general
 * exporter, the file utilities and both materials. The file-utility block queues entries on
 * Dialogs.Answers right before each save or open call, so the order of the Enqueue calls is tied
 * to the order of those calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ElviDex.Common.Container;
using ElviDex.OS;
using ElviDex.Public.Export;
using ElviDex.Public.Gltf;
using ElviDex.Public.Grasshopper.Attributes;
using ElviDex.Public.Grasshopper.Checker;
using ElviDex.Public.Grasshopper.Export;
using ElviDex.Public.Grasshopper.Goos;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using ElviDex.Public.Material;
using ElviDex.Public.Misc;
using ElviDex.Public.Rhino.Export;
using ElviDex.Public.Rhino.Material;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Newtonsoft.Json.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.FileIO;
using Rhino.Geometry;
using Rhino.UI;

namespace Libraries
{
    /// <summary>
    /// A caller of the ElviDex libraries: builds the container as the plug-ins do and runs each library job on data of its own.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var container = Initializer.InitializeContainer(typeof(Program).Assembly, new List<string>
                { "ElviDex", "ElviDexPublicRhinoSdDtfBuilder", "ElviDexSDK", "ElviDexPublicGrasshopper", "ElviDexPublicGrasshopperSdDtf" }, null, null, true);
            var mesh = new Mesh();
            // Four corners of the unit square in the XY plane, joined in order into one quad face
            // by indices 0 to 3.
            mesh.Vertices.Add(0, 0, 0); mesh.Vertices.Add(1, 0, 0); mesh.Vertices.Add(1, 1, 0); mesh.Vertices.Add(0, 1, 0);
            mesh.Faces.AddFace(0, 1, 2, 3);
            var point = new Point3d(1, 2, 3);

            Console.WriteLine("Grasshopper trees to a glTF asset:");
            var tree = new GH_Structure<IGH_Goo>();
            // Two branches of mixed content: {0} holds the attributed mesh and a three-point
            // polyline, and {1;2} holds a point and a string. The converter therefore gets
            // geometry and plain values in one chunk input.
            tree.Append(new GH_ObjectWrapper(new SdGhObjectAttributes(mesh, new Dictionary<string, object> { { "color", Color.Orange } })), new GH_Path(0));
            tree.Append(new GH_Curve(new PolylineCurve(new[] { Point3d.Origin, new Point3d(1, 0, 0), new Point3d(1, 1, 0) })), new GH_Path(0));
            tree.Append(new GH_Point(point), new GH_Path(1, 2));
            tree.Append(new GH_String("text"), new GH_Path(1, 2));
            var gltf = container.Resolve<IGhStructureToSdtfGltfAssetConverter>().CreateAssetFromChunkInputs(new[] { new GhSdDtfChunkData(tree, "table", null) });
            // Nodes of all scenes are flattened and printed recursively, starting at an indent of
            // two spaces.
            foreach (var node in gltf.Scenes.SelectMany(s => s.Nodes))
                PrintNode(node, "  ");

            Console.WriteLine("Disallowed native components:");
            var disallowed = container.Resolve<IGhxDisallowedNativeComponents>().DisallowedNativeComponents.ToList();
            Console.WriteLine($"  {disallowed.Count} components, {disallowed.Count(c => c.OmitFromIdList)} omitted from the id list");
            // Prints the first three entries, then the first two with OmitFromIdList set. An entry
            // among the first three that is also omitted is printed twice.
            foreach (var c in disallowed.Take(3).Concat(disallowed.Where(c => c.OmitFromIdList).Take(2)))
                Console.WriteLine($"  {c.ComponentId} {c.Name}, plug-in {c.PluginId}, omit {c.OmitFromIdList}");

            Console.WriteLine("General exporter:");
            var general = container.Resolve<IGhGeneralExporter>();
            var bitmap = new Bitmap(8, 8);
            using (var g = Graphics.FromImage(bitmap))
                g.Clear(Color.SteelBlue);
            var param = new Param_GenericObject();
            // One branch with four items: two strings, the bitmap, and a stream whose bytes start
            // with the PDF header "%PDF-1.4".
            param.AddVolatileDataList(new GH_Path(0), new object[] { "first line", "second line", bitmap, new MemoryStream(Encoding.ASCII.GetBytes("%PDF-1.4")) });
            // TXT export options with LF line ends and UTF-8 without a byte-order mark.
            var options = new RhObjectExporterOptions(ExportFormat.FormatTXT, new Dictionary<string, string> { { "EndOfLine", "LF" }, { "Encoding", "UTF_8_NO_BOM" } });
            // Concatenates three exports of the same parameter: one using the options object, and
            // one each for the format strings "png" and "pdf". Text assets are decoded as UTF-8
            // and printed as a JSON string literal, so a line break shows as \n and stays on one
            // console line.
            foreach (var asset in general.ExportData(param, options).Concat(general.ExportData(param, "png")).Concat(general.ExportData(param, "pdf")))
                Console.WriteLine($"  {asset.ContentType} .{asset.FileExtension}: {asset.Data.Length} bytes"
                    + (asset.ContentType.StartsWith("text/") ? $", text {JToken.FromObject(Encoding.UTF8.GetString(asset.Data)).ToString(Newtonsoft.Json.Formatting.None)}" : ""));

            Console.WriteLine("Geometry exporter:");
            var doc = new RhinoDoc();
            var goos = new IGH_Goo[] { new GH_Mesh(mesh), new GH_Point(point), new GH_String("text") };
            // Each returned asset's bytes are parsed again with File3dm.FromByteArray to list the
            // type and the name of every object inside, which lets the attribute name "part" be
            // checked.
            foreach (var asset in container.Resolve<IGhGeometryExporter>().BakeAndExportGeometry(goos, doc, new ObjectAttributes { Name = "part" }, new RhObjectExporterOptions(ExportFormat.Format3DM)))
                Console.WriteLine($"  {asset.ContentType} .{asset.FileExtension}: {asset.Data.Length} bytes, objects "
                    + string.Join(", ", File3dm.FromByteArray(asset.Data).Objects.Select(o => $"{o.Geometry.GetType().Name} \"{o.Attributes.Name}\"")));
            // The document count is printed after export, so the output shows how many baked
            // objects remain in the document.
            Console.WriteLine($"  document objects: {doc.Objects.Count}");

            Console.WriteLine("Goos:");
            var json = JObject.Parse("{\"trigger\":\"click\",\"animations\":[{\"duration\":2,\"translation\":[1,0,0]}]}");
            var properties = new SdPropertyFactory().PropertyList(json);
            // Splitting with a null separator and RemoveEmptyEntries breaks on any whitespace, and
            // the join puts single spaces back. For example, "a\n  b" prints as "a b".
            foreach (var goo in new IGH_Goo[] { new ExportOptionsGoo(options), new SdAnimationGoo(new SdAnimation(properties)), new SdAnimationEventGoo(new SdAnimationEvent(properties)) })
                Console.WriteLine($"  {goo.GetType().Name} duplicate: {string.Join(" ", goo.Duplicate().ToString().Split((char[])null, StringSplitOptions.RemoveEmptyEntries))}");

            Console.WriteLine("Filesystem utilities:");
            var utils = container.Resolve<IFilesystemUtils>();
            // A randomly named folder under the temp path, deleted recursively at the end of the
            // block.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var text = Path.Combine(folder, "note.txt");
            Dialogs.Answers.Enqueue(text);
            utils.SaveTextToFile("first");
            Dialogs.Answers.Enqueue(text);
            // The second save to the same path also queues No. The printed file content shows
            // which of the two texts the file kept.
            Dialogs.Answers.Enqueue(ShowMessageResult.No);
            utils.SaveTextToFile("second");
            Console.WriteLine($"  {text} holds \"{File.ReadAllText(text)}\"");
            var png = Path.Combine(folder, "blue.png");
            Dialogs.Answers.Enqueue(png);
            utils.SaveBitmapToFile(bitmap);
            Dialogs.Answers.Enqueue(png);
            // The using block disposes the bitmap that was read before the folder holding its file
            // is deleted.
            using (var read = utils.GetBitmapFromFile())
                Console.WriteLine($"  read {read.Width}x{read.Height}, pixel {read.GetPixel(0, 0).Name}");
            Directory.Delete(folder, true);

            Console.WriteLine("Materials to Rhino display materials:");
            var converter = container.Resolve<ISdToRhMaterialConverter>();
            // The first material leaves Version at its default enum value and sets TypeFamily 3
            // and transparency 0.2. The second is V2, with a colour whose alpha is 128, metalness
            // 0.4 and blend alpha mode. Both carry the bitmap as a colour texture.
            foreach (var mat in new[] { new Material { TypeFamily = 3, Color = Color.Orange, Transparency = 0.2, Texture = bitmap },
                new Material { Version = MaterialVersion.V2, Color = Color.FromArgb(128, Color.Orange), Metalness = 0.4, AlphaMode = MaterialAlphaMode.Blend, Texture = bitmap } })
            {
                // The true argument and the messages out parameter are passed straight through.
                // Only the count of messages is printed.
                var display = converter.DisplayMaterialFromElviDexMaterial(mat, true, out var messages);
                Console.WriteLine($"  {mat.Version}: diffuse {display.Diffuse.Name}, specular {display.Specular.Name}, shine {display.Shine}, transparency {display.Transparency}, "
                    + $"texture {display.GetBitmapTexture(true)?.FileName}, transparency texture {display.GetTransparencyTexture(true)?.FileName}, messages {messages.Count()}");
            }
        }

        /// <summary>
        /// Recursive, with the indent growing by two spaces per level. Missing Geometry prints "-",
        /// and null Children count as none.
        /// </summary>
        private static void PrintNode(IGltfV1Node node, string indent)
        {
            Console.WriteLine($"{indent}{node.Name}: {node.Geometry?.GetType().Name ?? "-"}{(node.Material != null ? ", material " + node.Material.Color.Name : "")}");
            foreach (var child in node.Children ?? new List<IGltfV1Node>())
                PrintNode(child, indent + "  ");
        }

        /// <summary>A caller's material with an optional bitmap colour texture.</summary>
        private class Material : IMaterial, ITexture
        {
            public MaterialVersion Version { get; set; }
            public Color Color { get; set; }
            public double Metalness { get; set; }
            public double Transparency { get; set; }
            public MaterialAlphaMode AlphaMode { get; set; }
            /// <summary>
            /// The cutoff is fixed at 0.5 whatever AlphaMode is.
            /// </summary>
            public double AlphaCutoff => 0.5;
            public int TypeFamily { get; set; }
            public Bitmap Texture { get; set; }
            /// <summary>
            /// Only the Color texture type is reported, and only while a bitmap is set. GetTexture
            /// returns the material itself, so one object serves as both material and texture.
            /// </summary>
            public bool HasTexture(TextureType type) => type == TextureType.Color && Texture != null;
            public ITexture GetTexture(TextureType type) => HasTexture(type) ? this : null;
            /// <summary>
            /// No URI is ever offered, so a consumer can only use the Bitmap path.
            /// </summary>
            bool ITexture.HasValidUri => false;
            Uri ITexture.Uri => null;
            bool ITexture.HasValidBitmap => Texture != null;
            Bitmap ITexture.Bitmap => Texture;
        }
    }
}
