/*
 * EF Core context for the ASP.NET Core Identity schema, using Guid keys and the custom user, role
 * and link entity types, plus an AuditUsers table.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

public class SecurityContext : IdentityDbContext<ApplicationUser, ApplicationRole, Guid, ApplicationUserClaim, ApplicationUserRole, ApplicationUserLogin, ApplicationRoleClaim, ApplicationUserToken>
{
    public SecurityContext(DbContextOptions<SecurityContext> options) : base(options)
    {
    }

    public DbSet<AuditUser> AuditUsers { get; set; }
}
