/*
 * Serves ApplicationUserRole links as ApplicationUserRoleDto through the generic ApiService base.
 * The constructor only passes the mapper, the business-rule service and the user-role repository
 * to that base, and adds nothing else.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Security.Claims;

public class ApplicationUserRoleApiService : ApiService<ApplicationUserRole, CaldeVex.Security.Api.ApplicationUserRoleDto>, CaldeVex.Security.Api.IApplicationUserRoleApiService
{
    public ApplicationUserRoleApiService(IMapper mapper,
        IBusinessRuleService businessRuleService,
        IDomainRepository<ApplicationUserRole> repository)
    : base(mapper, businessRuleService, repository)
    {
    }
}
