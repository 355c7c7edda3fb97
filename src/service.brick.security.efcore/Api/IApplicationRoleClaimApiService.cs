/*
 * Role-claim API contract, inheriting every member from IApiService unchanged.
 */
namespace CaldeVex.Security.Api;

public interface IApplicationRoleClaimApiService : IApiService<ApplicationRoleClaimDto>
{
}
