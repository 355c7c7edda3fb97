/*
 * Carries a user's string key, user name and email across the API.
 */
namespace CaldeVex.Security.Api;

public class ApplicationUserDto
{
    public string StorageKey { get; set; }
    public string UserName { get; set; }
    public string Email { get; set; }
}
