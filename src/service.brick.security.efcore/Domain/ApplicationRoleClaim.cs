/*
 * Identity role claim whose RoleId is a Guid, marked as IDomainObject.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity;

public class ApplicationRoleClaim : IdentityRoleClaim<Guid>, IDomainObject<ApplicationRoleClaim>
{
}
