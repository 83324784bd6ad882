/*
 * AutoMapper profile whose constructor registers conversions from the platform backend model and
 * saved-state DTOs into the client's ElviDexModel and ElviDexSavedState types. The public DTO
 * variants rely on AutoMapper's matching by member name. The full DTOs spell out each member,
 * renaming the IDs and converting timestamps with ToDateTime.
 */
using SdGhClient.Models;
using ElviDex.Common.Mapper;
using ElviDex.SDK.PlatformBackend.DTO;

namespace SdGhClient.Mappings
{
    public class SdMapperConfigurationSingleton : AutoMapper.Profile, ISdMapperConfiguration
    {
        public SdMapperConfigurationSingleton()
        {
            CreateMap<ModelPublicDto, ElviDexModel>();
            // Id becomes PlatformBackendModelId and GeometryBackendId becomes
            // GeometryBackendModelId, the same pair the properties component shows as ID and GUID.
            CreateMap<ModelDto, ElviDexModel>()
                .ForMember(d => d.PlatformBackendModelId, m => m.MapFrom(s => s.Id))
                .ForMember(d => d.Title, m => m.MapFrom(s => s.Title))
                .ForMember(d => d.Description, m => m.MapFrom(s => s.Description))
                .ForMember(d => d.Slug, m => m.MapFrom(s => s.Slug))
                .ForMember(d => d.GeometryBackendModelId, m => m.MapFrom(s => s.GeometryBackendId))
                .ForMember(d => d.CreatedAt, m => m.MapFrom(s => s.CreatedAt.ToDateTime()))
                .ForMember(d => d.UpdatedAt, m => m.MapFrom(s => s.UpdatedAt.ToDateTime()))
                .ForMember(d => d.Visibility, m => m.MapFrom(s => s.Visibility));

            CreateMap<SavedStatePublicDto, ElviDexSavedState>();
            CreateMap<SavedStateDto, ElviDexSavedState>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.Id))
                .ForMember(d => d.PlatformBackendModelId, m => m.MapFrom(s => s.ModelId))
                .ForMember(d => d.GeometryBackendModelId, m => m.MapFrom(s => s.Model.GeometryBackendId))
                .ForMember(d => d.ModelSlug, m => m.MapFrom(s => s.Model.Slug))
                .ForMember(d => d.Name, m => m.MapFrom(s => s.Name))
                .ForMember(d => d.Description, m => m.MapFrom(s => s.Description))
                .ForMember(d => d.CreatedAt, m => m.MapFrom(s => s.CreatedAt.ToDateTime()))
                .ForMember(d => d.UpdatedAt, m => m.MapFrom(s => s.UpdatedAt.ToDateTime()))
                .ForMember(d => d.Visibility, m => m.MapFrom(s => s.Visibility));
        }
    }
}
