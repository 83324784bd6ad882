// Stand-in for the Rhino host (RhinoCommon): numeric constants.
namespace Rhino
{
    public static class RhinoMath
    {
        public const int UnsetIntIndex = -2147483647;
    }
}
