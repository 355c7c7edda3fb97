/*
 * Renames filter properties on AuditUser queries before they run, so that a filter naming
 * "StorageKey" ends up naming "Key". RegisterRule binds the rule to the
 * DomainQueryBeforeProcess<AuditUser> event. When the rule runs, it edits each filter's property
 * list in place. Any exception is logged and returned as an error message on the response instead
 * of being thrown.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Logging;
using ServiceQuery;
using CaldeVex.Api;
using System;
using System.Net.Http;
using System.Threading.Tasks;

public class AuditUserQueryRule : BusinessRule
{
    protected readonly ILogger _logger;

    public AuditUserQueryRule(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<AuditUserQueryRule>();

        Priority = 0;
    }

    public static void RegisterRule(IBusinessRuleRegistry registry)
    {
        registry.RegisterItem(typeof(DomainQueryBeforeProcess<AuditUser>), typeof(AuditUserQueryRule));
    }

    public override Task<IResponse> ExecuteRuleAsync(IBusinessRuleContext context)
    {
        var response = new CaldeVex.Api.Response();

        try
        {
            // A context object of any other type leaves dqp null, and the rule returns an empty
            // response without touching anything.
            DomainQueryBeforeProcess<AuditUser> dqp = context.Object as DomainQueryBeforeProcess<AuditUser>;
            if (dqp != null)
            {
                // With no query or no filters there is nothing to rename, so the response goes
                // back with no messages.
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
                            // The match ignores case, so "storagekey" also becomes "Key". The list
                            // entry is overwritten in place, so the caller's query object carries
                            // the new name.
                            if (string.Compare(item.Properties[j], "StorageKey", true) == 0)
                                item.Properties[j] = "Key";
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
