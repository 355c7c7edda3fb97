/*
 * API contract for user-to-role links, declaring nothing beyond IApiService.
 */
namespace CaldeVex.Security.Api;

public interface IApplicationUserRoleApiService : IApiService<ApplicationUserRoleDto>
{
}
