// Stand-in for the Rhino host (RhinoCommon): the base of documented objects, here holding user strings.
using System.Collections.Specialized;

namespace Rhino.Runtime
{
    public abstract class CommonObject
    {
        private NameValueCollection userStrings = new NameValueCollection();

        /// <summary>Sets a user string; a null value removes the key.</summary>
        public bool SetUserString(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
                return false;
            if (value == null)
                userStrings.Remove(key);
            else
                userStrings[key] = value;
            return true;
        }

        public string GetUserString(string key)
        {
            return userStrings[key];
        }

        /// <summary>A copy of all user strings.</summary>
        public NameValueCollection GetUserStrings()
        {
            return new NameValueCollection(userStrings);
        }

        protected void CopyUserStringsFrom(CommonObject other)
        {
            userStrings = new NameValueCollection(other.userStrings);
        }
    }
}
