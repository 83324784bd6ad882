using System;

namespace ElviDex.Public.Grasshopper.Checker
{
    /// <summary>
    /// Creates disallowed components (a Windsor typed factory)
    /// </summary>
    public interface IGhxDisallowedComponentTypedFactory
    {
        IGhxDisallowedComponent CreateGhxDisallowedComponent(Guid componentId, string name, Guid pluginId, bool omitFromIdList = false);
    }
}
