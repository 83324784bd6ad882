/*
 * Pairs a geometry backend output chunk description with the chunk wrapper that holds its data.
 */
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK.GeometryBackend.DTO;

namespace SdGhClient.Dto
{
    public class OutputChunkDto
    {
        public GeometryBackendOutputChunkDto ChunkDto { get; set; }

        public IChunkWrapper ChunkWrapper { get; set; }
    }
}
