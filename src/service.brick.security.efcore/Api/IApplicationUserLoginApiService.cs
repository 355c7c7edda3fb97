/*
 * External-login API contract; all of its members come from IApiService.
 */
namespace CaldeVex.Security.Api;

public interface IApplicationUserLoginApiService : IApiService<ApplicationUserLoginDto>
{
}
