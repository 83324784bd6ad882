// Stand-in for the Grasshopper host: the built-in parameter of colour data.
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Colour : GH_PersistentParam<GH_Colour>
    {
        public Param_Colour() : base(new GH_InstanceDescription("Colour", "Col", "Contains a collection of colours", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("5c4b3a29-1807-4f6e-8d5c-4b3a29180751");
    }
}
