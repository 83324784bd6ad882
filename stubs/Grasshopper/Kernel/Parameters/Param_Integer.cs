// Stand-in for the Grasshopper host: the built-in parameter of integer data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Integer : GH_PersistentParam<GH_Integer>
    {
        public Param_Integer() : base(new GH_InstanceDescription("Integer", "Int", "Contains a collection of integer numbers", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("7f4e2c11-8d3b-4a5e-a1c2-3b4d5e6f7a31");
    }
}
