// Stand-in for the Rhino host (RhinoCommon): the materials of a document.
using System.Collections;
using System.Collections.Generic;

namespace Rhino.DocObjects.Tables
{
    public class MaterialTable : IEnumerable<Material>
    {
        private readonly List<Material> materials = new List<Material>();

        public Material this[int index] => materials[index];

        public int Count => materials.Count;

        /// <summary>Adds the material and returns its index.</summary>
        public int Add(Material material)
        {
            material.Index = materials.Count;
            materials.Add(material);
            return material.Index;
        }

        public IEnumerator<Material> GetEnumerator() => materials.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
