// Stand-in for the Grasshopper host: the host's running instances (the active canvas).
using Grasshopper.GUI.Canvas;

namespace Grasshopper
{
    public static class Instances
    {
        public static GH_Canvas ActiveCanvas { get; set; }
    }
}
