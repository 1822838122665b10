/*
 * Memberless base interface that serves as IQueryFactory's type constraint.
 */
namespace QueryObject.Core.Data.Query
{
    public interface IQuery
    {
    }
}
