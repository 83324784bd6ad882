/*
 * Describes one disallowed component. The ids, name and flag are fixed in the constructor and only
 * exposed as read-only properties. IGhxDisallowedComponentTypedFactory takes the same arguments,
 * with omitFromIdList defaulting to false.
 */
using System;

namespace ElviDex.Public.Grasshopper.Checker
{
    /// <inheritdoc/>
    public class GhxDisallowedComponent : IGhxDisallowedComponent
    {
        public GhxDisallowedComponent(Guid componentId, string name, Guid pluginId, bool omitFromIdList)
        {
            ComponentId = componentId;
            Name = name;
            PluginId = pluginId;
            OmitFromIdList = omitFromIdList;
        }

        /// <inheritdoc/>
        public Guid ComponentId { get; }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public Guid PluginId { get; }

        /// <inheritdoc/>
        public bool OmitFromIdList { get; }
    }
}
