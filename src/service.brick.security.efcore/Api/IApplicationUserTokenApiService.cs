/*
 * User-token API contract, with no members beyond those of IApiService.
 */
namespace CaldeVex.Security.Api;

public interface IApplicationUserTokenApiService : IApiService<ApplicationUserTokenDto>
{
}
