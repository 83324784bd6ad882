// Stand-in for the Grasshopper host: the built-in parameter of curve data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Curve : GH_PersistentParam<GH_Curve>
    {
        public Param_Curve() : base(new GH_InstanceDescription("Curve", "Crv", "Contains a collection of generic curves", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("8e7f6a5b-4c3d-4e2f-8a1b-0c9d8e7f6a81");
    }
}
