/*
 * Identity token stored for a Guid user key, marked as IDomainObject.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity;

public class ApplicationUserToken : IdentityUserToken<Guid>, IDomainObject<ApplicationUserToken>
{
}
