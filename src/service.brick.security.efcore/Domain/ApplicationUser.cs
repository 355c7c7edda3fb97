/*
 * Identity user keyed by Guid, adding the time the user was created.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity;

public class ApplicationUser : IdentityUser<Guid>, IDomainObject<ApplicationUser>
{
    public DateTimeOffset CreateDate { get; set; }
}
