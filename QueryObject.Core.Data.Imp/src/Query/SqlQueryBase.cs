/*
 * Gives each query a connection through SqlBase and a parameterless Execute that returns its typed
 * result.
 */
using System.Data;
using QueryObject.Core.Data.Query;

namespace QueryObject.Core.Data.Imp.Query
{
    public abstract class SqlQueryBase<TResult> : SqlBase, IQuery<TResult>
    {
        public abstract TResult Execute();

        public SqlQueryBase(IDbConnection conn) : base(conn)
        {
                    
        }
    }
}
