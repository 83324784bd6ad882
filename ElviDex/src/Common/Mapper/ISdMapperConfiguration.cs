namespace ElviDex.Common.Mapper
{
    /// <summary>
    /// A set of maps for <see cref="ISdMapper"/>: implemented by an AutoMapper profile, registered in the container
    /// </summary>
    public interface ISdMapperConfiguration
    {
    }
}
