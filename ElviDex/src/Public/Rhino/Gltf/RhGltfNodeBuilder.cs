/*
 * Collects glTF leaf nodes in add order: each Add method tests whether its geometry can be drawn,
 * stores a childless node without a matrix only when it can, and returns that test. Null nodes are
 * always stored with null geometry, and CreateNodes drops them unless includeNullNodes is set,
 * returning a new list.
 */
using System.Collections.Generic;
using System.Linq;
using ElviDex.Public.Gltf;
using ElviDex.Public.Material;
using Rhino.Geometry;

namespace ElviDex.Public.Rhino.Gltf
{
    /// <inheritdoc/>
    public class RhGltfNodeBuilder : IRhGltfNodeBuilder
    {
        private readonly List<IGltfV1Node> nodes = new List<IGltfV1Node>();

        private bool Add(bool drawable, string name, object geometry, IMaterial material)
        {
            if (drawable)
                nodes.Add(new GltfV1Node(name, new List<IGltfV1Node>(), null, geometry, material));
            return drawable;
        }

        /// <inheritdoc/>
        public void AddNullNode(string name) => Add(true, name, null, null);

        /// <inheritdoc/>
        public bool AddMeshToNamedNode(Mesh mesh, string name, IMaterial material) => Add(mesh?.Faces.Count > 0, name, mesh, material);

        /// <inheritdoc/>
        public bool AddPolylineToNamedNode(Polyline polyline, string name, IMaterial material) => Add(polyline?.Count > 1, name, polyline, material);

        /// <inheritdoc/>
        public bool AddPointToNamedNode(Point3d point, string name, IMaterial material)
        {
            // A NaN or infinite coordinate makes the sum NaN or infinite, so one check covers all
            // three coordinates.
            var sum = point.X + point.Y + point.Z;
            return Add(!double.IsNaN(sum) && !double.IsInfinity(sum), name, point, material);
        }

        /// <inheritdoc/>
        public IEnumerable<IGltfV1Node> CreateNodes(bool includeNullNodes, bool gltfV1, IRhGltfNodeBuilderMaterials materials)
            => nodes.Where(n => includeNullNodes || n.Geometry != null).ToList();
    }
}
