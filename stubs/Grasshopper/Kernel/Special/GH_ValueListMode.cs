// Stand-in for the Grasshopper host: how a value list shows and selects its items.
namespace Grasshopper.Kernel.Special
{
    public enum GH_ValueListMode
    {
        CheckList, DropDown, Sequence, Cycle
    }
}
