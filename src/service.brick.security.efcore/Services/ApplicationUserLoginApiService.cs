/*
 * Serves ApplicationUserLogin records as ApplicationUserLoginDto through the generic ApiService
 * base. The constructor only passes the mapper, the business-rule service and the user-login
 * repository to that base, and adds nothing else.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Security.Claims;

public class ApplicationUserLoginApiService : ApiService<ApplicationUserLogin, CaldeVex.Security.Api.ApplicationUserLoginDto>, CaldeVex.Security.Api.IApplicationUserLoginApiService
{
    public ApplicationUserLoginApiService(IMapper mapper,
        IBusinessRuleService businessRuleService,
        IDomainRepository<ApplicationUserLogin> repository)
    : base(mapper, businessRuleService, repository)
    {
    }
}
