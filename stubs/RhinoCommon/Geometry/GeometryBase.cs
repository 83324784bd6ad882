// Stand-in for the Rhino host (RhinoCommon): TEMPORARY minimal base of geometry objects (user strings, copy, transform).
using System.Collections.Specialized;

namespace Rhino.Geometry
{
    public abstract class GeometryBase
    {
        private NameValueCollection userStrings = new NameValueCollection();

        public bool SetUserString(string key, string value)
        {
            userStrings[key] = value;
            return true;
        }

        public string GetUserString(string key)
        {
            return userStrings[key];
        }

        public NameValueCollection GetUserStrings()
        {
            return new NameValueCollection(userStrings);
        }

        /// <summary>
        /// A member-wise copy with its own user strings; types holding lists copy them too.
        /// </summary>
        public virtual GeometryBase Duplicate()
        {
            var copy = (GeometryBase)MemberwiseClone();
            copy.userStrings = GetUserStrings();
            return copy;
        }

        public virtual bool Transform(Transform xform)
        {
            return false;
        }

        public virtual BoundingBox GetBoundingBox(bool accurate)
        {
            return BoundingBox.Empty;
        }
    }
}
