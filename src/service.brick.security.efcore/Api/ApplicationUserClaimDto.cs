/*
 * Carries one user claim across the API, with its keys held as strings.
 */
namespace CaldeVex.Security.Api;

public class ApplicationUserClaimDto
{
    public string StorageKey { get; set; }
    public string UserStorageKey { get; set; }
    public string ClaimType { get; set; }
    public string ClaimValue { get; set; }
}
