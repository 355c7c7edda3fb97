/*
 * Serves ApplicationUserClaim records as ApplicationUserClaimDto through the generic ApiService
 * base. The constructor only passes the mapper, the business-rule service and the user-claim
 * repository to that base, and adds nothing else.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Security.Claims;

public class ApplicationUserClaimApiService : ApiService<ApplicationUserClaim, CaldeVex.Security.Api.ApplicationUserClaimDto>, CaldeVex.Security.Api.IApplicationUserClaimApiService
{
    public ApplicationUserClaimApiService(IMapper mapper,
        IBusinessRuleService businessRuleService,
        IDomainRepository<ApplicationUserClaim> repository)
    : base(mapper, businessRuleService, repository)
    {
    }
}
