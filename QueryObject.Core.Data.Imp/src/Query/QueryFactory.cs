/*
 * Builds query objects by reflection and hands each one the connection this factory holds.
 */
using System;
using System.Data;
using QueryObject.Core.Data.Query;

namespace QueryObject.Core.Data.Imp.Query
{
    public class QueryFactory : IQueryFactory
    {
        private IDbConnection _conn;
        
        public QueryFactory(IDbConnection conn)
        {
            _conn = conn;
        }
        
        public TQuery CreateQuery<TQuery>() where TQuery : IQuery
        {
            // TQuery needs a public constructor that takes the connection; without one, Activator
            // throws at run time.
            return (TQuery) Activator.CreateInstance(typeof(TQuery), _conn);
        }
    }
}
