// Stand-in for the Grasshopper host: the canvas layout of a document object (pivot and bounds).
using System;
using System.Drawing;

namespace Grasshopper.Kernel
{
    public class GH_Attributes : IGH_Attributes
    {
        private bool layoutExpired = true;

        public GH_Attributes(IGH_DocumentObject owner)
        {
            DocObject = owner;
        }

        public IGH_DocumentObject DocObject { get; private set; }

        public PointF Pivot { get; set; }

        public RectangleF Bounds { get; private set; }

        public void ExpireLayout()
        {
            layoutExpired = true;
        }

        /// <summary>
        /// Centres the bounds on the pivot: 120 wide and 20 per parameter row for components,
        /// 60 by 20 for other objects.
        /// </summary>
        public void PerformLayout()
        {
            if (!layoutExpired)
                return;
            var size = DocObject is GH_Component c
                ? new SizeF(120, 20 * Math.Max(1, Math.Max(c.Params.Input.Count, c.Params.Output.Count)))
                : new SizeF(60, 20);
            Bounds = new RectangleF(Pivot.X - size.Width / 2, Pivot.Y - size.Height / 2, size.Width, size.Height);
            layoutExpired = false;
        }
    }
}
