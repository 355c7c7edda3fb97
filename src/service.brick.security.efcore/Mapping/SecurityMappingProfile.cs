/*
 * Defines one-way AutoMapper maps from the Identity entities to their API DTOs.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using AutoMapper;
using CaldeVex.Security.Api;

public class SecurityMappingProfile : Profile
{
    public SecurityMappingProfile()
    {
        // Because Id is read as StorageKey during member matching, Id, UserId and RoleId fill
        // StorageKey, UserStorageKey and RoleStorageKey.
        ReplaceMemberName("Id", "StorageKey");
        CreateMap<ApplicationUser, ApplicationUserDto>();
        CreateMap<ApplicationRole, ApplicationRoleDto>();
        CreateMap<ApplicationUserClaim, ApplicationUserClaimDto>();
        CreateMap<ApplicationUserLogin, ApplicationUserLoginDto>();
        CreateMap<ApplicationUserRole, ApplicationUserRoleDto>();
        CreateMap<ApplicationUserToken, ApplicationUserTokenDto>();
        CreateMap<ApplicationRoleClaim, ApplicationRoleClaimDto>();
    }
}
