// Stand-in for the Grasshopper host: the built-in parameter of generic data (values of any type).
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Parameters
{
    public class Param_GenericObject : GH_PersistentParam<IGH_Goo>
    {
        public Param_GenericObject() : base(new GH_InstanceDescription("Data", "Data", "Contains a collection of generic data", "Params", "Primitive"))
        {
        }

        public override Guid ComponentGuid => new Guid("4f5e6d7c-8b9a-4c0d-9e1f-2a3b4c5d6e91");
    }
}
