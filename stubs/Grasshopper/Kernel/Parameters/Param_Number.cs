// Stand-in for the Grasshopper host: the built-in parameter of number data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Number : GH_PersistentParam<GH_Number>
    {
        public Param_Number() : base(new GH_InstanceDescription("Number", "Num", "Contains a collection of floating point numbers", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("3e9d8c7b-6a5f-4e3d-b2c1-a0b9c8d7e641");
    }
}
