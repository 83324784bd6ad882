/*
 * Immutable context of a bake or get that keeps the attribute inclusion settings, the parameter or
 * chunk name and the data type exactly as given to the constructor.
 */
using System;
using ElviDex.Common.Attributes;

namespace ElviDex.Public.Pipeline
{
    /// <inheritdoc/>
    public class PlatformPipelineDataContext : IPlatformPipelineDataContext
    {
        public PlatformPipelineDataContext(IAttributeInclusionSettings inclusionSettings, string name, Type type)
        {
            InclusionSettings = inclusionSettings;
            Name = name;
            Type = type;
        }

        /// <inheritdoc/>
        public IAttributeInclusionSettings InclusionSettings { get; }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public Type Type { get; }
    }
}
