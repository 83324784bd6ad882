// Stand-in for the Grasshopper host: the goo of a colour.
using System.Drawing;

namespace Grasshopper.Kernel.Types
{
    public class GH_Colour : GH_Goo<Color>
    {
        public GH_Colour()
        {
        }

        public GH_Colour(Color value) : base(value)
        {
        }

        public override bool IsValid => true;

        public override string TypeName => "Colour";

        public override string TypeDescription => "An ARGB colour";

        public override IGH_Goo Duplicate() => new GH_Colour(m_value);

        public override string ToString() => $"{m_value.R},{m_value.G},{m_value.B},{m_value.A}";

        public override bool CastFrom(object source) => GooCast.CastFrom(source, ref m_value);

        public override bool CastTo<Q>(out Q target) => GooCast.CastTo(m_value, out target);
    }
}
