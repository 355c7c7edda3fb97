/*
 * Serves ApplicationUserToken records as ApplicationUserTokenDto through the generic ApiService
 * base. The constructor only passes the mapper, the business-rule service and the user-token
 * repository to that base, and adds nothing else.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Security.Claims;

public class ApplicationUserTokenApiService : ApiService<ApplicationUserToken, CaldeVex.Security.Api.ApplicationUserTokenDto>, CaldeVex.Security.Api.IApplicationUserTokenApiService
{
    public ApplicationUserTokenApiService(IMapper mapper,
        IBusinessRuleService businessRuleService,
        IDomainRepository<ApplicationUserToken> repository)
    : base(mapper, businessRuleService, repository)
    {
    }
}
