/*
 * Wraps an ElviDexSavedState in Grasshopper goo so that saved states can pass through parameters
 * such as ElviDexSavedStateParameter. The state is kept in the inherited m_value field, which the
 * constructors or CastFrom set. IsValid, ToString and ScriptVariable all read that same field.
 * Duplicate sends the value through the ISdMapper taken from SdGhClientContainer, so that
 * container must be ready before any copy is made.
 */
using Rhino.Geometry;
using SdGhClient.Models;
using Grasshopper.Kernel;
using ElviDex.Common.Mapper;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;

namespace SdGhClient.Goo
{
    public class ElviDexSavedStateGoo : GH_Goo<ElviDexSavedState>
    {
        public ElviDexSavedStateGoo(ElviDexSavedState value)
        {
            m_value = value;
        }

        public ElviDexSavedStateGoo() { }

        public override bool IsValid => m_value != null;
        public override string IsValidWhyNot => IsValid ? string.Empty : "Value is not set.";

        public override string TypeName => "ElviDexSavedState";

        public override string TypeDescription => "The Grasshopper representation of a ElviDex saved state exposed by ElviDex platform.";

        public override bool CastFrom(object source)
        {
            // Requires the exact runtime type ElviDexSavedState; for any other source, m_value is
            // kept and the result is false.
            if (source.GetType() == typeof(ElviDexSavedState))
            {
                m_value = source as ElviDexSavedState;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Succeeds only for ElviDexSavedState, and returns true even when the value is null.
        /// </summary>
        public bool CastTo<T>(out T target)
        {
            target = default(T);
            if (typeof(T) == typeof(ElviDexSavedState))
            {
                // The cast goes through object because T is unconstrained, and C# will not convert
                // an ElviDexSavedState straight to T.
                target = (T)(object)m_value;
                return true;
            }

            return false;
        }

        public bool CastTo(out ElviDexSavedState target)
        {
            // Unlike the generic overload, this overload reports false when no state is wrapped.
            target = m_value;
            return target != null;
        }

        public override IGH_Goo Duplicate()
        {
            // Builds the copy with the container's mapper and wraps it in a new goo.
            return new ElviDexSavedStateGoo(SdGhClientContainer.Container.Resolve<ISdMapper>().Map<ElviDexSavedState>(m_value));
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
            return m_value?.ToString() ?? "No value.";
        }

        public override bool Write(GH_IWriter writer)
        {
            return true;
        }
    }
}
