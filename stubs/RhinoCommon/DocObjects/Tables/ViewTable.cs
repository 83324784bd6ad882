// Stand-in for the Rhino host (RhinoCommon): the views of a document.
using Rhino.Display;

namespace Rhino.DocObjects.Tables
{
    public class ViewTable
    {
        public RhinoView ActiveView { get; } = new RhinoView();
    }
}
