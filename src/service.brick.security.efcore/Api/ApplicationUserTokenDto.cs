/*
 * Carries one named token value that a login provider holds for a user.
 */
namespace CaldeVex.Security.Api;

public class ApplicationUserTokenDto
{
    public string UserStorageKey { get; set; }
    public string LoginProvider { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
}
