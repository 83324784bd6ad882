using System;
using ElviDex.Common.Attributes;

namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// What a bake or get is about
    /// </summary>
    public interface IPlatformPipelineDataContext
    {
        /// <summary>
        /// The attributes to take over
        /// </summary>
        IAttributeInclusionSettings InclusionSettings { get; }

        /// <summary>
        /// The name of the parameter or chunk
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The type of the data
        /// </summary>
        Type Type { get; }
    }
}
