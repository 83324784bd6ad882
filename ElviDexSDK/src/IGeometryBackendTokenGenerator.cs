using ElviDex.SDK.GeometryBackend.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// Creates geometry backend tokens
    /// </summary>
    public interface IGeometryBackendTokenGenerator
    {
        /// <summary>
        /// A token for the subject with the given scopes
        /// </summary>
        Task<string> CreateToken(string subject, IEnumerable<TokenScopeEnum> scopes);
    }
}
