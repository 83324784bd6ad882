// Stand-in for the Grasshopper host: the built-in parameter of text data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_String : GH_PersistentParam<GH_String>
    {
        public Param_String() : base(new GH_InstanceDescription("Text", "Txt", "Contains a collection of text fragments", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("dc6a0ecb-5bda-4d7a-8c1f-2d3c0b1b8d11");
    }
}
