using System.Drawing;
using Grasshopper.Kernel;

namespace SdGhClient.Util
{
    public static class GhComponentExtensions
    {
        private const float Gap = 40;

        /// <summary>
        /// The pivot for an object that feeds the input: left of the component, at the input's row.
        /// </summary>
        public static PointF CalculateCenter(this GH_Component component, IGH_DocumentObject obj, int inputIndex)
        {
            var bounds = component.Attributes.Bounds;
            var rowHeight = bounds.Height / System.Math.Max(1, component.Params.Input.Count);
            var width = obj.Attributes?.Bounds.Width ?? 0;
            return new PointF(bounds.Left - Gap - width / 2, bounds.Top + rowHeight * (inputIndex + 0.5f));
        }
    }
}
