// Stand-in for the Grasshopper host: where an object shows on the toolbar.
namespace Grasshopper.Kernel
{
    public enum GH_Exposure
    {
        primary, hidden
    }
}
