// Stand-in for the Grasshopper host: the built-in parameter of boolean data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Boolean : GH_PersistentParam<GH_Boolean>
    {
        public Param_Boolean() : base(new GH_InstanceDescription("Boolean", "Bool", "Contains a collection of boolean values", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("1b2a5d33-6a7e-4c2f-9b3e-0e3f2d5a8c21");
    }
}
