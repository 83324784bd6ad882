// Stand-in for the Rhino host (RhinoCommon): the base of curves.
namespace Rhino.Geometry
{
    public abstract class Curve : GeometryBase
    {
        /// <summary>
        /// Gives the curve's points when it is made of straight segments.
        /// </summary>
        public abstract bool TryGetPolyline(out Polyline polyline);

        public Curve DuplicateCurve()
        {
            return (Curve)Duplicate();
        }
    }
}
