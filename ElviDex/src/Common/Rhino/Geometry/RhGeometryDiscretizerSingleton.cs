using Rhino.Geometry;

namespace ElviDex.Common.Rhino.Geometry
{
    /// <inheritdoc/>
    public class RhGeometryDiscretizerSingleton : IRhGeometryDiscretizer
    {
        /// <inheritdoc/>
        public bool TryConvertToMesh(object obj, out Mesh mesh)
        {
            mesh = obj as Mesh;
            return mesh != null;
        }

        /// <inheritdoc/>
        public bool TryConvertToPolyline(object obj, out Polyline polyline)
        {
            polyline = obj as Polyline;
            if (obj is Curve curve && !curve.TryGetPolyline(out polyline))
                polyline = null;
            return polyline != null;
        }

        /// <inheritdoc/>
        public bool TryConvertToPoint(object obj, out Point3d point)
        {
            point = obj is Point pointObject ? pointObject.Location : obj is Point3d location ? location : Point3d.Origin;
            return obj is Point || obj is Point3d;
        }
    }
}
