using System.Collections.Generic;

namespace ElviDex.Public.Grasshopper.Checker
{
    /// <summary>
    /// The built-in components that definitions may not contain
    /// </summary>
    public interface IGhxDisallowedNativeComponents
    {
        IEnumerable<IGhxDisallowedComponent> DisallowedNativeComponents { get; }
    }
}
