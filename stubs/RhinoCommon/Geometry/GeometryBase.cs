// Stand-in for the Rhino host (RhinoCommon): the base of all geometry, with user strings.
using Rhino.Runtime;

namespace Rhino.Geometry
{
    public abstract class GeometryBase : CommonObject
    {
        /// <summary>A copy of this geometry with its user strings; types holding lists copy them too.</summary>
        public virtual GeometryBase Duplicate()
        {
            var copy = (GeometryBase)MemberwiseClone();
            copy.CopyUserStringsFrom(this);
            return copy;
        }
    }
}
