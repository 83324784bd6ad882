// Stand-in for the Grasshopper host: a data item ("goo") that wraps a value and casts it.
using GH_IO;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo : GH_ISerializable
    {
        bool IsValid { get; }
        string IsValidWhyNot { get; }
        string TypeName { get; }
        string TypeDescription { get; }
        bool CastFrom(object source);
        bool CastTo<Q>(out Q target);
        IGH_Goo Duplicate();
        IGH_GooProxy EmitProxy();
        object ScriptVariable();
        string ToString();
    }
}
