using Newtonsoft.Json.Linq;

namespace ElviDex.Public.Misc
{
    /// <summary>
    /// An event of the ElviDex 3D viewer that starts animations
    /// </summary>
    public interface ISdAnimationEvent
    {
        SdPropertyFactory PropertyFactory { get; }
        JObject ToJObject();
    }
}
