/*
 * A memberless type; Newtonsoft.Json serializes an instance as an empty JSON object.
 */
namespace ElviDex.SDK.GeometryBackend.DTO
{
    public class EmptyGeometryBackendRequestDto
    {
        
    }
}
