// Stand-in for the Grasshopper host: the goo of text.
namespace Grasshopper.Kernel.Types
{
    public class GH_String : GH_Goo<string>
    {
        public GH_String()
        {
        }

        public GH_String(string value) : base(value)
        {
        }

        public override bool IsValid => m_value != null;

        public override string TypeName => "Text";

        public override string TypeDescription => "A text value";

        public override IGH_Goo Duplicate() => new GH_String(m_value);

        public override string ToString() => m_value ?? string.Empty;

        public override bool CastFrom(object source) => GooCast.CastFrom(source, ref m_value);

        public override bool CastTo<Q>(out Q target) => GooCast.CastTo(m_value, out target);
    }
}
