/*
 * Creates any query type chosen by type argument, restricted to IQuery.
 */
namespace QueryObject.Core.Data.Query
{
    public interface IQueryFactory
    {
        TQuery CreateQuery<TQuery>() where TQuery : IQuery;
    }
}
