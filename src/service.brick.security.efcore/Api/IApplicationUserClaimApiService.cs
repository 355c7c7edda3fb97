/*
 * User-claim API contract with no members beyond IApiService.
 */
namespace CaldeVex.Security.Api;

public interface IApplicationUserClaimApiService : IApiService<ApplicationUserClaimDto>
{
}
