using ElviDex.SDK.Client;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// The platform's models
    /// </summary>
    public class ModelApi : PlatformApi
    {
        internal ModelApi(PlatformClient client) : base(client)
        {
        }

        /// <summary>
        /// The model of the id
        /// </summary>
        public Task<ResponseDto<ModelDto>> Get(string id)
            => client.Request<ResponseDto<ModelDto>, object>($"/api/models/{id}", RequestType.Get, null);

        /// <summary>
        /// A query of at most <paramref name="limit"/> models, skipping <paramref name="offset"/>, matching all
        /// filters (<paramref name="matchAll"/>) or any.
        /// </summary>
        public QueryBodyDto CreateQueryBody(int limit, bool matchAll, int? offset,
            IEnumerable<IFilterQueryCollection<ModelQuery>> filters, IEnumerable<Sorter> sorters, IEnumerable<string> embed)
            => QueryBodyDto.Create(limit, matchAll, offset, filters, sorters, embed);

        /// <summary>
        /// The models matching the query
        /// </summary>
        public Task<QueryResponseDto<T>> Query<T>(QueryBodyDto query)
            => client.Request<QueryResponseDto<T>, QueryBodyDto>("/api/models/query", RequestType.Post, query);
    }
}
