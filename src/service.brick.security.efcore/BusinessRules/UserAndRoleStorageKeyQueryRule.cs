/*
 * Renames "UserStorageKey" to "UserId" and "RoleStorageKey" to "RoleId" in the filters of a query
 * on any TDomainObject, before that query runs. Because the class is generic, RegisterRule has to
 * be called once for each closed type that should get the rewrite. Each call ties that type's
 * DomainQueryBeforeProcess event to the matching rule type. Exceptions are logged and reported as
 * an error message on the response.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Logging;
using ServiceQuery;
using CaldeVex.Api;
using System;
using System.Net.Http;
using System.Threading.Tasks;

public class UserAndRoleStorageKeyQueryRule<TDomainObject> : BusinessRule
    where TDomainObject : IDomainObject<TDomainObject>
{
    protected readonly ILogger _logger;

    public UserAndRoleStorageKeyQueryRule(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<UserAndRoleStorageKeyQueryRule<TDomainObject>>();

        Priority = 0;
    }

    public static void RegisterRule(IBusinessRuleRegistry registry)
    {
        registry.RegisterItem(typeof(DomainQueryBeforeProcess<TDomainObject>), typeof(UserAndRoleStorageKeyQueryRule<TDomainObject>));
    }

    public override Task<IResponse> ExecuteRuleAsync(IBusinessRuleContext context)
    {
        var response = new CaldeVex.Api.Response();

        try
        {
            DomainQueryBeforeProcess<TDomainObject> dqp = context.Object as DomainQueryBeforeProcess<TDomainObject>;
            if (dqp != null)
            {
                // A missing query or filter list means there is nothing to rewrite, so an empty
                // response is returned.
                if (dqp.Query == null || dqp.Query.Filters == null)
                {
                    return Task.FromResult<IResponse>(response);
                }

                foreach (var item in dqp.Query.Filters)
                {
                    if (item.Properties != null && item.Properties.Count > 0)
                    {
                        for (int j = 0; j < item.Properties.Count; j++)
                        {
                            // Both comparisons ignore case and run one after the other on the same
                            // entry. A rewritten "UserId" cannot match the second test, so the
                            // order does not matter. For example, ["userstoragekey",
                            // "RoleStorageKey", "Name"] becomes ["UserId", "RoleId", "Name"].
                            if (string.Compare(item.Properties[j], "UserStorageKey", true) == 0)
                                item.Properties[j] = "UserId";
                            if (string.Compare(item.Properties[j], "RoleStorageKey", true) == 0)
                                item.Properties[j] = "RoleId";
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            response.AddMessage(ResponseMessage.CreateError("System error with business rules"));
        }

        return Task.FromResult<IResponse>(response);
    }
}
