using System.Collections.Generic;
using Grasshopper.Kernel;

namespace SdGhClient.Util
{
    /// <summary>
    /// The outcome of a service call: success, its data and the messages to show on a component.
    /// </summary>
    public class Result<T>
    {
        public bool Success { get; set; }

        public T ResultData { get; set; }

        public List<KeyValuePair<GH_RuntimeMessageLevel, string>> Messages { get; } = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

        public void AddMessage(GH_RuntimeMessageLevel level, string message)
        {
            Messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, message));
        }
    }
}
