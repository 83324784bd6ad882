// Stand-in for the Grasshopper host: a document object that takes part in solutions and keeps runtime messages.
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel
{
    public abstract class GH_ActiveObject : GH_DocumentObject
    {
        private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

        protected GH_ActiveObject(GH_InstanceDescription tag) : base(tag)
        {
        }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            lock (messages)
                messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
        }

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            lock (messages)
                return messages.Where(m => m.Key == level).Select(m => m.Value).ToList();
        }

        public void ClearRuntimeMessages()
        {
            lock (messages)
                messages.Clear();
        }

        /// <summary>
        /// Solves the object; the document calls it once per solution in which the object is expired.
        /// </summary>
        public abstract void ComputeData();
    }
}
