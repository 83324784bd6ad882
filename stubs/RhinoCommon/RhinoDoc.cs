// Stand-in for the Rhino host (RhinoCommon): a document with its object, layer, material, render material and string tables.
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Render;

namespace Rhino
{
    public class RhinoDoc
    {
        public RhinoDoc()
        {
            Objects = new ObjectTable(this);
            Layers = new LayerTable(this);
            Layers.Add("Default", System.Drawing.Color.Black);
        }

        /// <summary>The document the host works on; the host (an example, a test) sets it.</summary>
        public static RhinoDoc ActiveDoc { get; set; }

        public ObjectTable Objects { get; }
        public LayerTable Layers { get; }
        public MaterialTable Materials { get; } = new MaterialTable();
        public RenderMaterialTable RenderMaterials { get; } = new RenderMaterialTable();
        public StringTable Strings { get; } = new StringTable();
        public ViewTable Views { get; } = new ViewTable();

        public ObjectAttributes CreateDefaultAttributes()
        {
            return new ObjectAttributes();
        }
    }
}
