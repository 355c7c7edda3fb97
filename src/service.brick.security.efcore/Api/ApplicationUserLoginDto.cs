/*
 * Carries one external login of a user, named by provider and key.
 */
namespace CaldeVex.Security.Api;

public class ApplicationUserLoginDto
{
    public string UserStorageKey { get; set; }
    public string LoginProvider { get; set; }
    public string ProviderKey { get; set; }
}
