using System;
using ElviDex.Common.Attributes;
using ElviDex.Public.Model;

namespace ElviDex.Public.Pipeline
{
    /// <summary>
    /// Creates the data collections and contexts of a <see cref="IPlatformPipeline"/>
    /// </summary>
    public interface IPlatformPipelineComponentFactory
    {
        IPlatformPipelineDataCollectionUntyped CreatePlatformPipelineDataCollectionUntyped();

        /// <summary>
        /// The context of the data of one parameter or chunk: its name, id, structure, type and the attributes to take over
        /// </summary>
        IPlatformPipelineDataContext CreateContext(ParamDataStructure structure, IAttributeInclusionSettings inclusionSettings, string name, Guid id, ParamTypeCodes typeCode, Type type);
    }
}
