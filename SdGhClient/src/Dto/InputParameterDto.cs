/*
 * Groups a geometry backend parameter definition with its value, which is held both as a string
 * and as a chunk wrapper, plus the IsSdtfType flag.
 */
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK.GeometryBackend.DTO;

namespace SdGhClient.Dto
{
    public class InputParameterDto
    {
        public IChunkWrapper ChunkWrapper { get; set; }

        public GeometryBackendParameterDto ParameterDefinition { get; set; }

        public bool IsSdtfType { get; set; }

        public string Value { get; set; }
    }
}
