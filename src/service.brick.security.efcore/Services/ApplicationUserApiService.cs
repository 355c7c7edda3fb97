/*
 * Adds two reads on top of the standard user service from ApiService. The first counts users
 * created per day within a date range. The second builds a complete user: the user together with
 * its claims, logins, tokens, role links and the claims of those roles. The daily report queries
 * SecurityContext.Users directly. The complete-user read loads the user through the base
 * GetItemAsync, then queries the child repositories filtered on the user's key. Role claims are
 * fetched only after the role links are known, because their keys supply the role filter.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;
using ServiceQuery;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

public class ApplicationUserApiService : ApiService<ApplicationUser, CaldeVex.Security.Api.ApplicationUserDto>, CaldeVex.Security.Api.IApplicationUserApiService, IReportDailyItemCountApiService
{
    protected readonly SecurityContext _securityContext;
    protected readonly IDomainRepository<ApplicationUser> _repositoryApplicationUser;
    protected readonly IDomainRepository<ApplicationUserClaim> _repositoryApplicationUserClaim;
    protected readonly IDomainRepository<ApplicationUserLogin> _repositoryApplicationUserLogin;
    protected readonly IDomainRepository<ApplicationUserRole> _repositoryApplicationUserRole;
    protected readonly IDomainRepository<ApplicationUserToken> _repositoryApplicationUserToken;
    protected readonly IDomainRepository<ApplicationRole> _repositoryApplicationRole;
    protected readonly IDomainRepository<ApplicationRoleClaim> _repositoryApplicationRoleClaim;

    public ApplicationUserApiService(IMapper mapper,
        IBusinessRuleService businessRuleService,
        IDomainRepository<ApplicationUser> repositoryApplicationUser,
        IDomainRepository<ApplicationUserClaim> repositoryApplicationUserClaim,
        IDomainRepository<ApplicationUserLogin> repositoryApplicationUserLogin,
        IDomainRepository<ApplicationUserRole> repositoryApplicationUserRole,
        IDomainRepository<ApplicationUserToken> repositoryApplicationUserToken,
        IDomainRepository<ApplicationRole> repositoryApplicationRole,
        IDomainRepository<ApplicationRoleClaim> repositoryApplicationRoleClaim,
        SecurityContext securityContext
    ) : base(mapper, businessRuleService, repositoryApplicationUser)
    {
        _repositoryApplicationUserClaim = repositoryApplicationUserClaim;
        _repositoryApplicationUserLogin = repositoryApplicationUserLogin;
        _repositoryApplicationUserRole = repositoryApplicationUserRole;
        _repositoryApplicationUserToken = repositoryApplicationUserToken;
        _repositoryApplicationRole = repositoryApplicationRole;
        _repositoryApplicationRoleClaim = repositoryApplicationRoleClaim;
        // The SecurityContext is kept for the report query, which goes around the repositories and
        // reads the Users set directly.
        _securityContext = securityContext;
    }

    public async Task<IResponseList<ReportDailyItemCountDto>> GetReportDailyItemCountAsync(DateTimeOffset startDate, DateTimeOffset endDate)
    {
        var response = new ResponseList<ReportDailyItemCountDto>();

        // Both bounds are inclusive. Grouping on CreateDate.Date drops the time of day, so two
        // users created at 09:00 and 17:30 on the same date form one row with Count 2. Each row is
        // labelled "User".
        var items = _securityContext.Users
            .Where(x => x.CreateDate >= startDate && x.CreateDate <= endDate)
            .GroupBy(x => new { x.CreateDate.Date })
            .Select(x => new ReportDailyItemCountDto() { Date = x.Key.Date, Item = "User", Count = x.Count() });

        // Days are returned in ascending order. A day on which no users were created produces no
        // row at all, not a row with a zero count.
        response.List = await items.OrderBy(x => x.Date).AsNoTracking().ToListAsync();

        return response;
    }

    /// <summary>
    /// Only StorageKey is read from the incoming dto; every other field is ignored, and the user is
    /// reloaded.
    /// </summary>
    public async Task<IResponseItem<CaldeVex.Security.Api.CompleteUserDto>> GetCompleteUserAsync(CaldeVex.Security.Api.ApplicationUserDto dto)
    {
        IResponseItem<CaldeVex.Security.Api.CompleteUserDto> response = new ResponseItem<CaldeVex.Security.Api.CompleteUserDto>(new CaldeVex.Security.Api.CompleteUserDto());

        var responseUserDto = await GetItemAsync(dto.StorageKey);
        // When the lookup fails, its messages are copied onto the result, and the mostly empty
        // CompleteUserDto is returned without any child queries.
        if (responseUserDto.Error)
        {
            response.CopyFrom(responseUserDto);
            return response;
        }

        response.Item.User = responseUserDto.Item;

        var userStorageKey = response.Item.User.StorageKey;

        var queryBuilder = new QueryBuilder();
        // One builder serves the four child queries, and each Build() produces the same "UserId"
        // equals filter. "UserId" is also the name that UserAndRoleStorageKeyQueryRule rewrites
        // "UserStorageKey" to.
        queryBuilder.IsEqual("UserId", userStorageKey);

        var responseClaims = await _repositoryApplicationUserClaim.QueryAsync(queryBuilder.Build());
        response.Item.Claims = _mapper.Map<List<CaldeVex.Security.Api.ApplicationUserClaimDto>>(responseClaims.List);

        var responseLogins = await _repositoryApplicationUserLogin.QueryAsync(queryBuilder.Build());
        response.Item.Logins = _mapper.Map<List<CaldeVex.Security.Api.ApplicationUserLoginDto>>(responseLogins.List);

        var responseTokens = await _repositoryApplicationUserToken.QueryAsync(queryBuilder.Build());
        response.Item.Tokens = _mapper.Map<List<CaldeVex.Security.Api.ApplicationUserTokenDto>>(responseTokens.List);

        var responseUserRoles = await _repositoryApplicationUserRole.QueryAsync(queryBuilder.Build());
        response.Item.UserRoles = _mapper.Map<List<CaldeVex.Security.Api.ApplicationUserRoleDto>>(responseUserRoles.List);

        // A user with no role links skips the role-claim query, and RoleClaims is never assigned.
        if (response.Item.UserRoles != null && response.Item.UserRoles.Count > 0)
        {
            // Role keys are turned into strings for the set filter. A user linked to two roles
            // yields a two-element set, which matches the claims of either role.
            var roles = response.Item.UserRoles.Select(x => x.RoleStorageKey.ToString()).ToArray();

            // A fresh builder keeps the earlier UserId filter out of the role-claim query.
            queryBuilder = new QueryBuilder();
            queryBuilder.IsInSet("RoleId", roles);

            var responseRoleClaims = await _repositoryApplicationRoleClaim.QueryAsync(queryBuilder.Build());
            response.Item.RoleClaims = _mapper.Map<List<CaldeVex.Security.Api.ApplicationRoleClaimDto>>(responseRoleClaims.List);
        }

        return response;
    }
}
