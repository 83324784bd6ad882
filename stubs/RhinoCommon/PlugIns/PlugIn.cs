// Stand-in for the Rhino host (RhinoCommon): the base class of a plug-in, which the host constructs when it loads the plug-in.
namespace Rhino.PlugIns
{
    public abstract class PlugIn
    {
    }
}
