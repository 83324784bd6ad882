// Stand-in for the Grasshopper host: where a document object sits on the canvas.
using System.Drawing;

namespace Grasshopper.Kernel
{
    public interface IGH_Attributes
    {
        PointF Pivot { get; set; }
        RectangleF Bounds { get; }
        void ExpireLayout();
        void PerformLayout();
    }
}
