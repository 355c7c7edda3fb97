/*
 * Links a user to a role through their two string keys.
 */
namespace CaldeVex.Security.Api;

public class ApplicationUserRoleDto
{
    public string UserStorageKey { get; set; }
    public string RoleStorageKey { get; set; }
}
