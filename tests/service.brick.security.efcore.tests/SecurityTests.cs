/*
 * Integration tests that seed four users, each with one role, claim, login, token, role claim and
 * audit row, plus an extra claim on user 0 and on role 0. The tests then check several behaviours
 * through the API interfaces and the audit repository: reads by string key, filters on names such
 * as UserStorageKey, errors for unknown keys or a null filter, the daily creation report and the
 * complete-user view.
 */
namespace CaldeVex.Security.EntityFrameworkCore.Tests;

using System;
using System.Linq;
using System.Threading.Tasks;
using CaldeVex.Api;
using CaldeVex.Security.Api;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using ServiceQuery;
using Xunit;

public class SecurityTests
{
    private static readonly DateTimeOffset _day = new(2026, 3, 2, 9, 0, 0, TimeSpan.Zero);
    private readonly IServiceProvider _services;
    private readonly string[] _users = new string[4];
    private readonly string[] _roles = new string[4];

    public SecurityTests()
    {
        // xUnit builds a new instance for each test, and the random database name keeps each
        // test's data apart.
        _services = new ServiceCollection()
            .AddCaldeVexSecurityEntityFrameworkCore(options => options.UseInMemoryDatabase(Guid.NewGuid().ToString()))
            .BuildServiceProvider();
        var context = Get<SecurityContext>();
        // Users 0 and 1 are created on the same day at 09:00 and 17:00, user 2 one day later, and
        // user 3 five days later.
        var created = new[] { _day, _day.AddHours(8), _day.AddDays(1), _day.AddDays(5) };
        for (int i = 0; i < 4; i++)
        {
            // The Guid key is set on Add, so the link rows below can point at it before
            // SaveChanges.
            var user = context.Users.Add(new ApplicationUser { UserName = "user" + i, Email = $"user{i}@example.org", CreateDate = created[i] }).Entity.Id;
            var role = context.Roles.Add(new ApplicationRole { Name = "role" + i }).Entity.Id;
            (_users[i], _roles[i]) = (user.ToString(), role.ToString());
            context.UserRoles.Add(new ApplicationUserRole { UserId = user, RoleId = role });
            context.UserClaims.Add(new ApplicationUserClaim { UserId = user, ClaimValue = "team" + i });
            context.UserLogins.Add(new ApplicationUserLogin { UserId = user, LoginProvider = "idp", ProviderKey = "login" + i });
            context.UserTokens.Add(new ApplicationUserToken { UserId = user, LoginProvider = "idp", Name = "refresh", Value = "token" + i });
            context.RoleClaims.Add(new ApplicationRoleClaim { RoleId = role, ClaimValue = "read" + i });
            context.AuditUsers.Add(new AuditUser { Key = i + 1 });
        }
        // These extra rows give user 0 two claims and role 0 two role claims, the counts that the
        // later asserts expect.
        context.UserClaims.Add(new ApplicationUserClaim { UserId = Guid.Parse(_users[0]), ClaimValue = "9" });
        context.RoleClaims.Add(new ApplicationRoleClaim { RoleId = Guid.Parse(_roles[0]), ClaimValue = "write" });
        context.SaveChanges();
    }

    private T Get<T>()
    {
        // Services are resolved from the root provider, so scoped ones such as the context are one
        // shared instance for the whole test.
        return _services.GetRequiredService<T>();
    }

    [Fact]
    public async Task RolesAreReadByStorageKeyAndQueriedByName()
    {
        var roles = Get<IApplicationRoleApiService>();
        var role = (await roles.GetItemAsync(_roles[1])).Item;
        Assert.Equal(("role1", _roles[1]), (role.Name, role.StorageKey));
        // The value "nobody" matches no role, so unmatched values in a set simply drop out of the
        // result.
        var found = await roles.QueryAsync(new QueryBuilder().IsInSet("Name", "role0", "nobody").Build());
        Assert.Equal(new[] { "role0" }, found.List.Select(x => x.Name));
    }

    [Fact]
    public async Task UsersAreReadByStorageKeyAndQueried()
    {
        var users = Get<IApplicationUserApiService>();
        var user = (await users.GetItemAsync(_users[1])).Item;
        Assert.Equal(("user1", "user1@example.org", _users[1]), (user.UserName, user.Email, user.StorageKey));
        // A random Guid key finds nothing, which must surface as an error flag rather than as an
        // exception.
        Assert.True((await users.GetItemAsync(Guid.NewGuid().ToString())).Error);
        var found = await users.QueryAsync(new QueryBuilder().IsEqual("UserName", "user2").Build());
        Assert.Equal(new[] { _users[2] }, found.List.Select(x => x.StorageKey));
        Assert.Equal(4, (await users.QueryAsync(new ServiceQueryRequest())).List.Count);
    }

    [Fact]
    public async Task UserRowsAreQueriedByUserStorageKey()
    {
        var byUser = new QueryBuilder().IsEqual("UserStorageKey", _users[0]);
        var claims = (await Get<IApplicationUserClaimApiService>().QueryAsync(byUser.Build())).List;
        // Sorting makes the check independent of row order; user 0 has "team0" plus the extra "9".
        Assert.Equal(new[] { "9", "team0" }, claims.Select(x => x.ClaimValue).Order());
        var login = Assert.Single((await Get<IApplicationUserLoginApiService>().QueryAsync(byUser.Build())).List);
        Assert.Equal(("login0", _users[0]), (login.ProviderKey, login.UserStorageKey));
        var token = Assert.Single((await Get<IApplicationUserTokenApiService>().QueryAsync(byUser.Build())).List);
        Assert.Equal(("token0", _users[0]), (token.Value, token.UserStorageKey));
        // A filter list that holds null must come back as an error response, not as a thrown
        // exception.
        Assert.True((await Get<IApplicationUserClaimApiService>().QueryAsync(new ServiceQueryRequest { Filters = { null } })).Error);
    }

    [Fact]
    public async Task RoleRowsAreQueriedByRoleStorageKey()
    {
        var byRole = new QueryBuilder().IsEqual("RoleStorageKey", _roles[0]);
        var userRole = Assert.Single((await Get<IApplicationUserRoleApiService>().QueryAsync(byRole.Build())).List);
        Assert.Equal((_users[0], _roles[0]), (userRole.UserStorageKey, userRole.RoleStorageKey));
        var claims = (await Get<IApplicationRoleClaimApiService>().QueryAsync(byRole.Build())).List;
        Assert.Equal(new[] { "read0", "write" }, claims.Select(x => x.ClaimValue).Order());
    }

    [Fact]
    public async Task AuditUsersAreQueriedByStorageKey()
    {
        // The query uses the name StorageKey although the entity's property is Key; keys 1 and 3
        // of the four come back.
        var found = await Get<IDomainRepository<AuditUser>>().QueryAsync(new QueryBuilder().IsInSet("StorageKey", "1", "3").Build());
        Assert.Equal(new long[] { 1, 3 }, found.List.Select(x => x.Key).Order());
    }

    [Fact]
    public async Task DailyReportCountsUsersCreatedPerDay()
    {
        var report = Get<IReportDailyItemCountApiService>();
        // The range runs from 08:00 on the first day to 09:00 two days later. Users 0 and 1 count
        // for day one and user 2 for day two, while user 3 falls outside.
        var days = (await report.GetReportDailyItemCountAsync(_day.AddHours(-1), _day.AddDays(2))).List;
        Assert.Equal(new[] { (_day.Date, "User", 2), (_day.Date.AddDays(1), "User", 1) }, days.Select(x => (x.Date, x.Item, x.Count)));
        // No user was created between day two and day four, so the list is empty rather than
        // holding zero counts.
        Assert.Empty((await report.GetReportDailyItemCountAsync(_day.AddDays(2), _day.AddDays(4))).List);
    }

    [Fact]
    public async Task CompleteUserHoldsTheUserAndTheClaimsOfItsRoles()
    {
        var users = Get<IApplicationUserApiService>();
        var complete = (await users.GetCompleteUserAsync(new ApplicationUserDto { StorageKey = _users[0] })).Item;
        Assert.Equal(("user0", _users[0]), (complete.User.UserName, complete.User.StorageKey));
        Assert.Equal(2, complete.Claims.Count);
        Assert.Equal("login0", Assert.Single(complete.Logins).ProviderKey);
        Assert.Equal("token0", Assert.Single(complete.Tokens).Value);
        Assert.Equal(_roles[0], Assert.Single(complete.UserRoles).RoleStorageKey);
        // These role claims come from user 0's single role, role 0: "read0" and "write".
        Assert.Equal(new[] { "read0", "write" }, complete.RoleClaims.Select(x => x.ClaimValue).Order());
        Assert.True((await users.GetCompleteUserAsync(new ApplicationUserDto { StorageKey = Guid.NewGuid().ToString() })).Error);
    }
}
