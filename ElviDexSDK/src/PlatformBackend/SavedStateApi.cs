using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend.DTO;
using ElviDex.SDK.Util;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// The platform's saved states
    /// </summary>
    public class SavedStateApi : PlatformApi
    {
        internal SavedStateApi(PlatformClient client) : base(client)
        {
        }

        /// <summary>
        /// At most <paramref name="limit"/> saved states, skipping <paramref name="offset"/>, matching all
        /// filters (<paramref name="matchAll"/>) or any.
        /// </summary>
        public Task<QueryResponseDto<T>> Query<T>(int limit, bool matchAll, int? offset,
            IEnumerable<IFilterQueryCollection<SavedStateQuery>> filters, IEnumerable<Sorter> sorters,
            IEnumerable<SavedStateQueryEmbeddableFields> embed)
            => client.Request<QueryResponseDto<T>, QueryBodyDto>("/api/saved-states/query", RequestType.Post, QueryBodyDto.Create(
                limit, matchAll, offset, filters, sorters, embed?.Select(e => e.GetEnumMemberValue())));

        /// <summary>
        /// Creates a saved state; gives it as stored.
        /// </summary>
        public Task<ResponseDto<SavedStateDto>> Create(SavedStateCreateDto savedState)
            => client.Request<ResponseDto<SavedStateDto>, SavedStateCreateDto>("/api/saved-states", RequestType.Post, savedState);
    }
}
