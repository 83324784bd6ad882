// Stand-in for the Grasshopper host: the side of a component a parameter is on.
namespace Grasshopper.Kernel
{
    public enum GH_ParameterSide
    {
        Input, Output
    }
}
