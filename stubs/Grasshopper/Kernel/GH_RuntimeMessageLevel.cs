// Stand-in for the Grasshopper host: the level of a runtime message.
namespace Grasshopper.Kernel
{
    public enum GH_RuntimeMessageLevel
    {
        Blank, Remark, Warning, Error
    }
}
