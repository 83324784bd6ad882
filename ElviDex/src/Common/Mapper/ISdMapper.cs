namespace ElviDex.Common.Mapper
{
    /// <summary>
    /// Maps objects by the maps of every registered <see cref="ISdMapperConfiguration"/>
    /// </summary>
    public interface ISdMapper
    {
        /// <summary>
        /// A new <typeparamref name="TDestination"/> mapped from the source
        /// </summary>
        TDestination Map<TDestination>(object source);
    }
}
