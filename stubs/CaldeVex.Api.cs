// Stand-in for the CaldeVex.Api core framework, written from its callers in this project.
namespace CaldeVex.Api;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using ServiceQuery;

public class ResponseMessage
{
    public string Message { get; set; }
    public bool Error { get; set; }

    public static ResponseMessage CreateError(string message)
    {
        return new ResponseMessage { Message = message, Error = true };
    }
}

public interface IResponse
{
    bool Error { get; }
    List<ResponseMessage> Messages { get; }
    void AddMessage(ResponseMessage message);
    void CopyFrom(IResponse response);
}

public class Response : IResponse
{
    public bool Error => Messages.Any(x => x.Error);
    public List<ResponseMessage> Messages { get; } = new();

    public void AddMessage(ResponseMessage message)
    {
        Messages.Add(message);
    }

    public void CopyFrom(IResponse response)
    {
        Messages.AddRange(response.Messages);
    }
}

public interface IResponseItem<T> : IResponse
{
    T Item { get; }
}

public class ResponseItem<T> : Response, IResponseItem<T>
{
    public ResponseItem()
    {
    }

    public ResponseItem(T item)
    {
        Item = item;
    }

    public T Item { get; set; }
}

public interface IResponseList<T> : IResponse
{
    List<T> List { get; }
}

public class ResponseList<T> : Response, IResponseList<T>
{
    public List<T> List { get; set; }
}

public interface IBusinessRuleContext
{
    object Object { get; }
}

public class BusinessRuleContext : IBusinessRuleContext
{
    public object Object { get; set; }
}

public abstract class BusinessRule
{
    public int Priority { get; set; }

    public abstract Task<IResponse> ExecuteRuleAsync(IBusinessRuleContext context);
}

public interface IBusinessRuleRegistry
{
    void RegisterItem(Type process, Type rule);
}

public class BusinessRuleRegistry : IBusinessRuleRegistry
{
    public List<(Type Process, Type Rule)> Items { get; } = new();

    public void RegisterItem(Type process, Type rule)
    {
        Items.Add((process, rule));
    }
}

public interface IBusinessRuleService
{
    Task<IResponse> ExecuteAsync(object process);
}

public class BusinessRuleService : IBusinessRuleService
{
    private readonly BusinessRuleRegistry _registry;
    private readonly IServiceProvider _serviceProvider;

    public BusinessRuleService(BusinessRuleRegistry registry, IServiceProvider serviceProvider)
    {
        _registry = registry;
        _serviceProvider = serviceProvider;
    }

    public async Task<IResponse> ExecuteAsync(object process)
    {
        var response = new Response();
        var context = new BusinessRuleContext { Object = process };
        var rules = _registry.Items.Where(x => x.Process == process.GetType())
            .Select(x => (BusinessRule)ActivatorUtilities.CreateInstance(_serviceProvider, x.Rule))
            .OrderBy(x => x.Priority);
        foreach (var rule in rules)
        {
            response.CopyFrom(await rule.ExecuteRuleAsync(context));
        }
        return response;
    }
}

public interface IDomainObject<T>
{
}

public class DomainQueryBeforeProcess<T>
{
    public ServiceQueryRequest Query { get; set; }
}

public interface IDomainRepository<T>
{
    Task<IResponseItem<T>> GetItemAsync(string storageKey);
    Task<IResponseList<T>> QueryAsync(ServiceQueryRequest request);
}

public class DomainRepository<T> : IDomainRepository<T>
    where T : class
{
    private readonly DbContext _context;
    private readonly IBusinessRuleService _businessRuleService;

    public DomainRepository(DbContext context, IBusinessRuleService businessRuleService)
    {
        _context = context;
        _businessRuleService = businessRuleService;
    }

    public async Task<IResponseItem<T>> GetItemAsync(string storageKey)
    {
        var keyType = _context.Model.FindEntityType(typeof(T)).FindPrimaryKey().Properties[0].ClrType;
        var response = new ResponseItem<T>(await _context.Set<T>().FindAsync(TypeDescriptor.GetConverter(keyType).ConvertFromInvariantString(storageKey)));
        if (response.Item == null)
        {
            response.AddMessage(ResponseMessage.CreateError("Item not found"));
        }
        return response;
    }

    public async Task<IResponseList<T>> QueryAsync(ServiceQueryRequest request)
    {
        var response = new ResponseList<T>();
        response.CopyFrom(await _businessRuleService.ExecuteAsync(new DomainQueryBeforeProcess<T> { Query = request }));
        if (!response.Error)
        {
            response.List = await request.Apply(_context.Set<T>().AsNoTracking()).ToListAsync();
        }
        return response;
    }
}

public interface IApiService<TDto>
{
    Task<IResponseItem<TDto>> GetItemAsync(string storageKey);
    Task<IResponseList<TDto>> QueryAsync(ServiceQueryRequest request);
}

public class ApiService<TDomainObject, TDto> : IApiService<TDto>
{
    protected readonly IMapper _mapper;
    protected readonly IDomainRepository<TDomainObject> _repository;

    public ApiService(IMapper mapper, IBusinessRuleService businessRuleService, IDomainRepository<TDomainObject> repository)
    {
        _mapper = mapper;
        _repository = repository;
    }

    public async Task<IResponseItem<TDto>> GetItemAsync(string storageKey)
    {
        var found = await _repository.GetItemAsync(storageKey);
        var response = new ResponseItem<TDto>(_mapper.Map<TDto>(found.Item));
        response.CopyFrom(found);
        return response;
    }

    public async Task<IResponseList<TDto>> QueryAsync(ServiceQueryRequest request)
    {
        var found = await _repository.QueryAsync(request);
        var response = new ResponseList<TDto> { List = _mapper.Map<List<TDto>>(found.List) };
        response.CopyFrom(found);
        return response;
    }
}

public interface IReportDailyItemCountApiService
{
    Task<IResponseList<ReportDailyItemCountDto>> GetReportDailyItemCountAsync(DateTimeOffset startDate, DateTimeOffset endDate);
}

public class ReportDailyItemCountDto
{
    public DateTime Date { get; set; }
    public string Item { get; set; }
    public int Count { get; set; }
}
