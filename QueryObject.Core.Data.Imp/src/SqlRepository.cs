/*
 * Generic repository base that also acts as a query factory: it forwards CreateQuery to the
 * injected factory, so callers can get queries from the repository itself.
 */
using System.Data;
using QueryObject.Core.Data.Query;

namespace QueryObject.Core.Data.Imp
{
    public class SqlRepository<T> : SqlBase, IRepository<T>, IQueryFactory where T : Entity
    {
        private IQueryFactory _queryFactory;
        
        public SqlRepository(IDbConnection conn, IQueryFactory queryFactory) : base(conn)
        {
            _queryFactory = queryFactory;
        }
        
        public TQuery CreateQuery<TQuery>() where TQuery : IQuery
        {
            return _queryFactory.CreateQuery<TQuery>();
        }
    }
}
