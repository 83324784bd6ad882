// Stand-in for the Grasshopper host: the goo of a number.
using System.Globalization;

namespace Grasshopper.Kernel.Types
{
    public class GH_Number : GH_Goo<double>
    {
        public GH_Number()
        {
        }

        public GH_Number(double value) : base(value)
        {
        }

        public override bool IsValid => !double.IsNaN(m_value);

        public override string TypeName => "Number";

        public override string TypeDescription => "A double precision number";

        public override IGH_Goo Duplicate() => new GH_Number(m_value);

        public override string ToString() => m_value.ToString(CultureInfo.InvariantCulture);

        public override bool CastFrom(object source) => GooCast.CastFrom(source, ref m_value);

        public override bool CastTo<Q>(out Q target) => GooCast.CastTo(m_value, out target);
    }
}
