// Stand-in for the Grasshopper host: a button, a boolean source that is false until pressed.
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System;

namespace Grasshopper.Kernel.Special
{
    public class GH_ButtonObject : GH_Param<GH_Boolean>
    {
        private bool buttonDown;

        public GH_ButtonObject() : base(new GH_InstanceDescription("Button", "Button", "Button object with two values", "Params", "Input"))
        {
        }

        public override Guid ComponentGuid => new Guid("a8b97322-2d53-47cd-905e-b932c3ccd74e");

        /// <summary>
        /// Pressing (true) or releasing (false) the button solves its targets again.
        /// </summary>
        public bool ButtonDown
        {
            get { return buttonDown; }
            set
            {
                buttonDown = value;
                ExpireSolution(true);
            }
        }

        protected override void CollectLocalData()
        {
            AddVolatileData(new GH_Path(0), new GH_Boolean(buttonDown));
        }
    }
}
