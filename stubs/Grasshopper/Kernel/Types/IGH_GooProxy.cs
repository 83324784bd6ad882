// Stand-in for the Grasshopper host: an editable view of a goo (none is made here).
namespace Grasshopper.Kernel.Types
{
    public interface IGH_GooProxy
    {
    }
}
