/*
 * Groups a user with its claims, logins, tokens and role links, plus the claims of its roles, so
 * that one call returns them together.
 */
namespace CaldeVex.Security.Api;

using System.Collections.Generic;

public class CompleteUserDto
{
    public ApplicationUserDto User { get; set; }
    public List<ApplicationUserClaimDto> Claims { get; set; }
    public List<ApplicationUserLoginDto> Logins { get; set; }
    public List<ApplicationUserTokenDto> Tokens { get; set; }
    public List<ApplicationUserRoleDto> UserRoles { get; set; }
    public List<ApplicationRoleClaimDto> RoleClaims { get; set; }
}
