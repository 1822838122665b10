/*
 * Base for queries that run a single command: subclasses build it in GetCommand and read its
 * results in Execute(cmd).
 */
using System.Data;

namespace QueryObject.Core.Data.Imp.Query
{
    public abstract class SqlCmdQueryBase<TResult> : SqlQueryBase<TResult>, ICmdQuery
    {
        protected abstract TResult Execute(IDbCommand cmd);
        protected abstract IDbCommand GetCommand();

        public SqlCmdQueryBase(IDbConnection conn) : base(conn)
        {
        }
                
        public override TResult Execute()
        {
            using var cmd = GetCommand();
            return
                Transact((tx) =>
                {
                    // The command joins the transaction that Transact began. It is disposed only
                    // after Transact has committed and closed the connection.
                    cmd.Transaction = tx;
                    return Execute(cmd);
                });
        }
    }
}
