/*
 * Creates the pipeline's data objects: each collection call returns a new, empty list-backed
 * collection, and each context call returns a new context.
 */
using System;
using ElviDex.Common.Attributes;
using ElviDex.Public.Model;

namespace ElviDex.Public.Pipeline
{
    /// <inheritdoc/>
    public class PlatformPipelineComponentFactory : IPlatformPipelineComponentFactory
    {
        /// <inheritdoc/>
        public IPlatformPipelineDataCollectionUntyped CreatePlatformPipelineDataCollectionUntyped()
        {
            return new PlatformPipelineDataCollectionUntyped();
        }

        /// <inheritdoc/>
        public IPlatformPipelineDataContext CreateContext(ParamDataStructure structure, IAttributeInclusionSettings inclusionSettings, string name, Guid id, ParamTypeCodes typeCode, Type type)
        {
            // Only the inclusion settings, name and type reach the context; structure, id and type
            // code are not kept.
            return new PlatformPipelineDataContext(inclusionSettings, name, type);
        }
    }
}
