using Newtonsoft.Json.Linq;

namespace ElviDex.Public.Misc
{
    /// <summary>
    /// An animation of the ElviDex 3D viewer
    /// </summary>
    public interface ISdAnimation
    {
        SdPropertyFactory PropertyFactory { get; }
        JObject ToJObject();
    }
}
