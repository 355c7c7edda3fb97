/*
 * Identity user claim whose UserId is a Guid, marked as IDomainObject.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using Microsoft.AspNetCore.Identity;

public class ApplicationUserClaim : IdentityUserClaim<Guid>, IDomainObject<ApplicationUserClaim>
{
}
