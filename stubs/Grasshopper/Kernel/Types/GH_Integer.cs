// Stand-in for the Grasshopper host: the goo of an integer.
using System.Globalization;

namespace Grasshopper.Kernel.Types
{
    public class GH_Integer : GH_Goo<int>
    {
        public GH_Integer()
        {
        }

        public GH_Integer(int value) : base(value)
        {
        }

        public override bool IsValid => true;

        public override string TypeName => "Integer";

        public override string TypeDescription => "A whole number";

        public override IGH_Goo Duplicate() => new GH_Integer(m_value);

        public override string ToString() => m_value.ToString(CultureInfo.InvariantCulture);

        public override bool CastFrom(object source) => GooCast.CastFrom(source, ref m_value);

        public override bool CastTo<Q>(out Q target) => GooCast.CastTo(m_value, out target);
    }
}
