// Stand-in for the Grasshopper host: the goo of any value of no goo type.
namespace Grasshopper.Kernel.Types
{
    public class GH_ObjectWrapper : GH_Goo<object>
    {
        public GH_ObjectWrapper()
        {
        }

        public GH_ObjectWrapper(object value) : base(value)
        {
        }

        public override bool IsValid => m_value != null;

        public override string TypeName => "Generic data";

        public override string TypeDescription => "Any value";

        public override IGH_Goo Duplicate() => new GH_ObjectWrapper(m_value);

        public override string ToString() => m_value?.ToString() ?? "Null";

        public override bool CastFrom(object source)
        {
            m_value = GooCast.Unwrap(source);
            return m_value != null;
        }
    }
}
