// Stand-in for the Grasshopper host: conversions of values to goo.
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public static class GH_Convert
    {
        /// <summary>
        /// The built-in goo for a value; values of no built-in type are wrapped as they are.
        /// </summary>
        public static IGH_Goo ToGoo(object data) => GooCast.ToGoo(data);
    }
}
