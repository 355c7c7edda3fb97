/*
 * Identity role keyed by Guid, also marked as IDomainObject of itself.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity;

public class ApplicationRole : IdentityRole<Guid>, IDomainObject<ApplicationRole>
{
}
