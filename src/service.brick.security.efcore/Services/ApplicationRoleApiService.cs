/*
 * Serves ApplicationRole records as ApplicationRoleDto through the generic ApiService base. The
 * constructor only passes the mapper, the business-rule service and the role repository on to that
 * base.
 */
namespace CaldeVex.Security.EntityFrameworkCore;

using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Security.Claims;

public class ApplicationRoleApiService : ApiService<ApplicationRole, CaldeVex.Security.Api.ApplicationRoleDto>, CaldeVex.Security.Api.IApplicationRoleApiService
{
    public ApplicationRoleApiService(IMapper mapper,
        IBusinessRuleService businessRuleService,
        IDomainRepository<ApplicationRole> repository)
    : base(mapper, businessRuleService, repository)
    {
    }
}
