// Stand-in for the Grasshopper host: the visible part of the canvas.
using System.Drawing;

namespace Grasshopper.GUI.Canvas
{
    public class GH_Viewport
    {
        public PointF MidPoint { get; set; }
    }
}
