using System;

namespace ElviDex.Public.Grasshopper.Checker
{
    /// <summary>
    /// A component that definitions may not contain
    /// </summary>
    public interface IGhxDisallowedComponent
    {
        Guid ComponentId { get; }
        string Name { get; }
        /// <summary>
        /// The plug-in the component comes from; <see cref="Guid.Empty"/> for the host's own components
        /// </summary>
        Guid PluginId { get; }
        /// <summary>
        /// True if the component is checked by other means than its id
        /// </summary>
        bool OmitFromIdList { get; }
    }
}
