/*
 * Registers the security services over an in-memory database and stores one user with one claim
 * through the context. It then reads that user back with GetCompleteUserAsync and prints its name
 * and first claim.
 */
#:project ../src/service.brick.security.efcore/service.brick.security.efcore.csproj
#:package Microsoft.EntityFrameworkCore.InMemory@10.0.15
#:property PublishAot=false

using CaldeVex.Security.Api;
using CaldeVex.Security.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

var services = new ServiceCollection()
    .AddCaldeVexSecurityEntityFrameworkCore(options => options.UseInMemoryDatabase("example"))
    .BuildServiceProvider();

var context = services.GetRequiredService<SecurityContext>();
// EF Core sets the Guid Id when the user is added, so the claim on the next line can use it before
// SaveChanges.
var user = context.Users.Add(new ApplicationUser { UserName = "ada" }).Entity;
context.UserClaims.Add(new ApplicationUserClaim { UserId = user.Id, ClaimType = "role", ClaimValue = "admin" });
context.SaveChanges();

var response = await services.GetRequiredService<IApplicationUserApiService>().GetCompleteUserAsync(new ApplicationUserDto { StorageKey = user.Id.ToString() });
var claim = response.Item.Claims[0];
Console.WriteLine($"{response.Item.User.UserName}: {claim.ClaimType} = {claim.ClaimValue}");
