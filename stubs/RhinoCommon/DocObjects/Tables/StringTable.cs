// Stand-in for the Rhino host (RhinoCommon): the document strings, by section and entry.
using System.Collections.Generic;

namespace Rhino.DocObjects.Tables
{
    public class StringTable
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        /// <summary>Sets the value and returns the previous one (null when there was none).</summary>
        public string SetString(string section, string entry, string value)
        {
            var previous = GetValue(section, entry);
            strings[section + "\\" + entry] = value;
            return previous;
        }

        public string GetValue(string section, string entry)
        {
            return strings.TryGetValue(section + "\\" + entry, out var value) ? value : null;
        }
    }
}
