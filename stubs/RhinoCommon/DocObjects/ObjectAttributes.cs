// Stand-in for the Rhino host (RhinoCommon): TEMPORARY minimal object attributes (name, user strings).
using System.Collections.Specialized;

namespace Rhino.DocObjects
{
    public class ObjectAttributes
    {
        private readonly NameValueCollection userStrings = new NameValueCollection();

        public string Name { get; set; }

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
    }
}
