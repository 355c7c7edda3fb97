/*
 * User API contract, adding one call that returns the user together with its related rows.
 */
namespace CaldeVex.Security.Api;

using System.Threading.Tasks;

public interface IApplicationUserApiService : IApiService<ApplicationUserDto>
{
    Task<IResponseItem<CompleteUserDto>> GetCompleteUserAsync(ApplicationUserDto dto);
}
