/*
 * Names the role API contract; it adds nothing to IApiService.
 */
namespace CaldeVex.Security.Api;

public interface IApplicationRoleApiService : IApiService<ApplicationRoleDto>
{
}
