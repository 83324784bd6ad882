// Stand-in for the Grasshopper host: the goo of a boolean.
namespace Grasshopper.Kernel.Types
{
    public class GH_Boolean : GH_Goo<bool>
    {
        public GH_Boolean()
        {
        }

        public GH_Boolean(bool value) : base(value)
        {
        }

        public override bool IsValid => true;

        public override string TypeName => "Boolean";

        public override string TypeDescription => "A true or false value";

        public override IGH_Goo Duplicate() => new GH_Boolean(m_value);

        public override string ToString() => m_value.ToString();

        public override bool CastFrom(object source) => GooCast.CastFrom(source, ref m_value);

        public override bool CastTo<Q>(out Q target) => GooCast.CastTo(m_value, out target);
    }
}
