/*
 * Serves ApplicationRoleClaim records as ApplicationRoleClaimDto through the generic ApiService
 * base. The constructor only passes the mapper, the business-rule service and the role-claim
 * repository to that base, and adds nothing else.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Security.Claims;

public class ApplicationRoleClaimApiService : ApiService<ApplicationRoleClaim, CaldeVex.Security.Api.ApplicationRoleClaimDto>, CaldeVex.Security.Api.IApplicationRoleClaimApiService
{
    public ApplicationRoleClaimApiService(IMapper mapper,
        IBusinessRuleService businessRuleService,
        IDomainRepository<ApplicationRoleClaim> repository)
    : base(mapper, businessRuleService, repository)
    {
    }
}
