using System.Collections.Generic;
using System.Linq;
using AutoMapper;

namespace ElviDex.Common.Mapper
{
    /// <inheritdoc/>
    public class SdMapperSingleton : ISdMapper
    {
        private readonly IMapper mapper;

        public SdMapperSingleton(IEnumerable<ISdMapperConfiguration> configurations)
        {
            mapper = new MapperConfiguration(c => c.AddProfiles(configurations.OfType<Profile>())).CreateMapper();
        }

        /// <inheritdoc/>
        public TDestination Map<TDestination>(object source) => mapper.Map<TDestination>(source);
    }
}
