using Rhino.Geometry;

namespace ElviDex.Common.Rhino.Geometry
{
    /// <summary>
    /// Gives Rhino geometry in the forms that can be drawn: meshes, polylines and points
    /// </summary>
    public interface IRhGeometryDiscretizer
    {
        /// <summary>
        /// A mesh stays a mesh
        /// </summary>
        bool TryConvertToMesh(object obj, out Mesh mesh);
        /// <summary>
        /// A polyline, or the points of a curve made of straight segments
        /// </summary>
        bool TryConvertToPolyline(object obj, out Polyline polyline);
        /// <summary>
        /// A point, or the location of a point object
        /// </summary>
        bool TryConvertToPoint(object obj, out Point3d point);
    }
}
