/*
 * Carries one role claim across the API, with its keys held as strings.
 */
namespace CaldeVex.Security.Api;

public class ApplicationRoleClaimDto
{
    public string StorageKey { get; set; }
    public string RoleStorageKey { get; set; }
    public string ClaimType { get; set; }
    public string ClaimValue { get; set; }
}
