/*
 * Wires the security layer into dependency injection. It fills a business rule registry with query
 * rules for audit users and the five Identity link entities. It then registers the mapper profile,
 * the SecurityContext, the rule service, a generic repository and one scoped API service per
 * contract. Callers supply only the database provider setup.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using System;
using CaldeVex.Security.Api;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddCaldeVexSecurityEntityFrameworkCore(this IServiceCollection services, Action<DbContextOptionsBuilder> optionsAction)
    {
        // The registry is filled before it is added as a singleton, so every scope shares this one
        // instance.
        var registry = new BusinessRuleRegistry();
        AuditUserQueryRule.RegisterRule(registry);
        UserAndRoleStorageKeyQueryRule<ApplicationUserClaim>.RegisterRule(registry);
        UserAndRoleStorageKeyQueryRule<ApplicationUserLogin>.RegisterRule(registry);
        UserAndRoleStorageKeyQueryRule<ApplicationUserRole>.RegisterRule(registry);
        UserAndRoleStorageKeyQueryRule<ApplicationUserToken>.RegisterRule(registry);
        UserAndRoleStorageKeyQueryRule<ApplicationRoleClaim>.RegisterRule(registry);

        services.AddLogging();
        services.AddAutoMapper(config => config.AddProfile<SecurityMappingProfile>());
        services.AddDbContext<SecurityContext>(optionsAction);
        // Any service that asks for DbContext gets the same scoped SecurityContext that was
        // resolved in its scope.
        services.AddScoped<DbContext>(x => x.GetRequiredService<SecurityContext>());
        services.AddSingleton(registry);
        services.AddScoped<IBusinessRuleService, BusinessRuleService>();
        services.AddScoped(typeof(IDomainRepository<>), typeof(DomainRepository<>));
        services.AddScoped<IApplicationRoleApiService, ApplicationRoleApiService>();
        services.AddScoped<IApplicationRoleClaimApiService, ApplicationRoleClaimApiService>();
        services.AddScoped<IApplicationUserApiService, ApplicationUserApiService>();
        services.AddScoped<IApplicationUserClaimApiService, ApplicationUserClaimApiService>();
        services.AddScoped<IApplicationUserLoginApiService, ApplicationUserLoginApiService>();
        services.AddScoped<IApplicationUserRoleApiService, ApplicationUserRoleApiService>();
        services.AddScoped<IApplicationUserTokenApiService, ApplicationUserTokenApiService>();
        // This is a separate registration, so the report contract gets its own
        // ApplicationUserApiService instance rather than the one behind
        // IApplicationUserApiService.
        services.AddScoped<IReportDailyItemCountApiService, ApplicationUserApiService>();
        return services;
    }
}
