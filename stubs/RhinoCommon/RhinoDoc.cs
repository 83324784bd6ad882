// Stand-in for the Rhino host (RhinoCommon): TEMPORARY empty document type, named by the Grasshopper stand-in's bake members.
namespace Rhino
{
    public class RhinoDoc
    {
    }
}
