/*
 * Wraps an ElviDexModel in Grasshopper's goo type so that models can travel through the parameters
 * and wires of a definition. The model is kept in the inherited m_value field, which either
 * constructor or CastFrom sets. Validity, the display text and the script variable are all read
 * from that field. Duplicate depends on the ISdMapper registered in SdGhClientContainer, so that
 * container has to be set up before any copy is made.
 */
using Rhino.Geometry;
using SdGhClient.Models;
using Grasshopper.Kernel;
using ElviDex.Common.Mapper;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;

namespace SdGhClient.Goo
{
    public class ElviDexModelGoo : GH_Goo<ElviDexModel>
    {
        public ElviDexModelGoo(ElviDexModel value)
        {
            m_value = value;
        }

        public ElviDexModelGoo() { }

        public override bool IsValid => m_value != null;
        public override string IsValidWhyNot => IsValid ? string.Empty : "Value is not set.";

        public override string TypeName => "ElviDexModel";

        public override string TypeDescription => "The Grasshopper representation of a ElviDex model exposed by ElviDex platform.";

        public override bool CastFrom(object source)
        {
            // Compares the exact runtime type, so only an ElviDexModel instance is accepted; any
            // other source leaves m_value untouched and returns false.
            if (source.GetType() == typeof(ElviDexModel))
            {
                m_value = source as ElviDexModel;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Declines every generic request, whatever T is: target is set to default(T) and the
        /// result is false.
        /// </summary>
        public bool CastTo<T>(out T target)
        {
            target = default(T);
            return false;
        }

        /// <summary>
        /// Returns the wrapped model, and returns false with a null target when no model is set.
        /// </summary>
        public bool CastTo(out ElviDexModel target)
        {
            target = m_value;
            return target != null;
        }

        public override IGH_Goo Duplicate()
        {
            // Passes the current value through the mapper resolved from the container and wraps
            // the mapper's result in a new goo.
            return new ElviDexModelGoo(SdGhClientContainer.Container.Resolve<ISdMapper>().Map<ElviDexModel>(m_value));
        }

        public override IGH_GooProxy EmitProxy()
        {
            return null;
        }

        public override bool Read(GH_IReader reader)
        {
            return true;
        }

        public override object ScriptVariable()
        {
            return m_value;
        }

        public override string ToString()
        {
            // Uses "No value." when nothing is wrapped; otherwise it uses ElviDexModel.ToString.
            return m_value?.ToString() ?? "No value.";
        }

        public override bool Write(GH_IWriter writer)
        {
            return true;
        }
    }
}
