// Stand-in for the Rhino host (RhinoCommon): a view of a document; it counts its redraws.
namespace Rhino.Display
{
    public class RhinoView
    {
        public int RedrawCount { get; private set; }

        public void Redraw()
        {
            RedrawCount++;
        }
    }
}
