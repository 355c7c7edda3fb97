/*
 * Identity external login tied to a Guid user key, marked as IDomainObject.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity;

public class ApplicationUserLogin : IdentityUserLogin<Guid>, IDomainObject<ApplicationUserLogin>
{
}
