// Stand-in for the ServiceQuery package, written from its callers in this project.
namespace ServiceQuery;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

public class ServiceQueryFilter
{
    public List<string> Properties { get; set; } = new();
    public List<string> Values { get; set; }
}

public class ServiceQueryRequest
{
    public List<ServiceQueryFilter> Filters { get; set; } = new();

    public IQueryable<T> Apply<T>(IQueryable<T> queryable)
    {
        foreach (var filter in Filters)
        {
            var row = Expression.Parameter(typeof(T));
            var property = Expression.Property(row, filter.Properties[0]);
            var converter = TypeDescriptor.GetConverter(property.Type);
            Expression match = Expression.Constant(false);
            foreach (var value in filter.Values)
            {
                match = Expression.OrElse(match, Expression.Equal(property, Expression.Constant(converter.ConvertFromInvariantString(value), property.Type)));
            }
            queryable = queryable.Where(Expression.Lambda<Func<T, bool>>(match, row));
        }
        return queryable;
    }
}

public class QueryBuilder
{
    private readonly List<(string Property, string[] Values)> _filters = new();

    public QueryBuilder IsEqual(string property, string value)
    {
        return IsInSet(property, value);
    }

    public QueryBuilder IsInSet(string property, params string[] values)
    {
        _filters.Add((property, values));
        return this;
    }

    public ServiceQueryRequest Build()
    {
        return new ServiceQueryRequest { Filters = _filters.Select(x => new ServiceQueryFilter { Properties = { x.Property }, Values = x.Values.ToList() }).ToList() };
    }
}
