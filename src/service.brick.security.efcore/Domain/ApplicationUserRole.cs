/*
 * Identity link from a Guid user key to a Guid role key, marked as IDomainObject.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity;

public class ApplicationUserRole : IdentityUserRole<Guid>, IDomainObject<ApplicationUserRole>
{
}
