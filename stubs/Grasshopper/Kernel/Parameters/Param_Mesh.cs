// Stand-in for the Grasshopper host: the built-in parameter of mesh data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Mesh : GH_PersistentParam<GH_Mesh>
    {
        public Param_Mesh() : base(new GH_InstanceDescription("Mesh", "Mesh", "Contains a collection of polygon meshes", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("2d3c4b5a-6978-4e8f-b0a1-c2d3e4f5a671");
    }
}
