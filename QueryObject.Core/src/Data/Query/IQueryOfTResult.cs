/*
 * Adds Execute to IQuery, returning a result of the declared type.
 */
namespace QueryObject.Core.Data.Query
{
    public interface IQuery<TResult> : IQuery
    {
        TResult Execute();
    }
}
