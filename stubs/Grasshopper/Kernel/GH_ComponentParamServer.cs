// Stand-in for the Grasshopper host: the input and output parameters of a component.
using System.Collections.Generic;

namespace Grasshopper.Kernel
{
    public class GH_ComponentParamServer
    {
        private readonly GH_Component owner;

        internal GH_ComponentParamServer(GH_Component owner)
        {
            this.owner = owner;
        }

        public List<IGH_Param> Input { get; } = new List<IGH_Param>();

        public List<IGH_Param> Output { get; } = new List<IGH_Param>();

        public bool RegisterInputParam(IGH_Param new_param)
        {
            return Register(Input, new_param);
        }

        public bool RegisterOutputParam(IGH_Param new_param)
        {
            return Register(Output, new_param);
        }

        private bool Register(List<IGH_Param> side, IGH_Param param)
        {
            if (param == null || Input.Contains(param) || Output.Contains(param))
                return false;
            side.Add(param);
            return true;
        }

        /// <summary>
        /// The index among the inputs, else among the outputs, else -1.
        /// </summary>
        public int IndexOf(IGH_Param param)
        {
            var index = Input.IndexOf(param);
            return index >= 0 ? index : Output.IndexOf(param);
        }

        public void OnParametersChanged()
        {
            owner.Attributes?.ExpireLayout();
            owner.Attributes?.PerformLayout();
        }
    }
}
