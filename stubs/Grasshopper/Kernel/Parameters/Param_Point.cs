// Stand-in for the Grasshopper host: the built-in parameter of point data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Point : GH_PersistentParam<GH_Point>
    {
        public Param_Point() : base(new GH_InstanceDescription("Point", "Pt", "Contains a collection of points", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("9a8b7c6d-5e4f-4a3b-9c2d-1e0f9a8b7c61");
    }
}
