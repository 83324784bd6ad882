// Stand-in for the Rhino host (RhinoCommon): the layers of a document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Rhino.DocObjects.Tables
{
    public class LayerTable : IEnumerable<Layer>
    {
        private readonly RhinoDoc doc;
        private readonly List<Layer> layers = new List<Layer>();

        internal LayerTable(RhinoDoc doc)
        {
            this.doc = doc;
        }

        public int Count => layers.Count;

        public Layer this[int index] => layers[index];

        /// <summary>
        /// Adds a copy of the layer (with an id of its own when it has none), as Rhino does: the given layer stays
        /// outside the table. Returns the index, or -1 for an invalid name.
        /// </summary>
        public int Add(Layer layer)
        {
            if (!Layer.IsValidName(layer.Name))
                return -1;
            var added = layer.Duplicate();
            if (added.Id == Guid.Empty)
                added.Id = Guid.NewGuid();
            added.Index = layers.Count;
            added.Document = doc;
            layers.Add(added);
            return added.Index;
        }

        public int Add(string layerName, Color layerColor)
        {
            return Add(new Layer { Name = layerName, Color = layerColor });
        }

        public Layer FindIndex(int index)
        {
            return index >= 0 && index < layers.Count ? layers[index] : null;
        }

        /// <summary>The first layer after startIndex (from the start for an unset index) with that name, ignoring case.</summary>
        public Layer FindName(string layerName, int startIndex)
        {
            for (int i = startIndex < 0 ? 0 : startIndex + 1; i < layers.Count; i++)
                if (string.Equals(layers[i].Name, layerName, StringComparison.OrdinalIgnoreCase))
                    return layers[i];
            return null;
        }

        public IEnumerator<Layer> GetEnumerator() => layers.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
