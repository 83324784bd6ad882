// Stand-in for the Rhino host (RhinoCommon): a layer of a document, nested under its parent layer.
using System;
using System.Drawing;
using System.Linq;
using Rhino.Render;

namespace Rhino.DocObjects
{
    public class Layer
    {
        private static readonly char[] InvalidNameChars = { '{', '}', '[', ']', ';', ':', '"' };

        /// <summary>Empty until the layer is added to a document.</summary>
        public Guid Id { get; internal set; }
        public int Index { get; internal set; } = -1;
        internal RhinoDoc Document { get; set; }
        public string Name { get; set; }
        public Guid ParentLayerId { get; set; }
        public Color Color { get; set; } = Color.Black;
        public Color PlotColor { get; set; } = Color.Black;
        public double PlotWeight { get; set; }
        public RenderMaterial RenderMaterial { get; set; }
        public int RenderMaterialIndex { get; set; } = -1;

        /// <summary>The names from the top-level layer down to this one, joined with "::".</summary>
        public string FullPath
        {
            get
            {
                var parent = ParentLayerId == Guid.Empty ? null : Document?.Layers.FirstOrDefault(l => l.Id == ParentLayerId);
                return parent == null ? Name : parent.FullPath + "::" + Name;
            }
        }

        /// <summary>The direct children of this layer, or null when it has none.</summary>
        public Layer[] GetChildren()
        {
            var children = Document?.Layers.Where(l => Id != Guid.Empty && l.ParentLayerId == Id).ToArray();
            return children == null || children.Length == 0 ? null : children;
        }

        internal Layer Duplicate()
        {
            return (Layer)MemberwiseClone();
        }

        public static bool IsValidName(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                && !char.IsWhiteSpace(name[0]) && !char.IsWhiteSpace(name[name.Length - 1])
                && name.IndexOfAny(InvalidNameChars) < 0 && !name.Any(char.IsControl);
        }
    }
}
