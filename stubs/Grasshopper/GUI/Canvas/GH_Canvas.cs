// Stand-in for the Grasshopper host: the canvas that shows a document.
using Grasshopper.Kernel;

namespace Grasshopper.GUI.Canvas
{
    public class GH_Canvas
    {
        public GH_Document Document { get; set; }

        public GH_Viewport Viewport { get; } = new GH_Viewport();

        /// <summary>
        /// Nothing is drawn here, so a redraw has nothing to do.
        /// </summary>
        public void ScheduleRegen(int delay)
        {
        }
    }
}
