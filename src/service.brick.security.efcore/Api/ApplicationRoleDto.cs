/*
 * Carries a role's key, as a string, and its name across the API.
 */
namespace CaldeVex.Security.Api;

public class ApplicationRoleDto
{
    public string StorageKey { get; set; }
    public string Name { get; set; }
}
