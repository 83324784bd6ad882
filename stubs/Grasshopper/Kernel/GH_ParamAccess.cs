// Stand-in for the Grasshopper host: how a parameter hands its data to a component.
namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess
    {
        item, list, tree
    }
}
