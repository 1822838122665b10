/*
 * Shared base that holds a connection, with helpers that run work inside a transaction and attach
 * parameters to commands.
 */
using System;
using System.Data;
using QueryObject.Core;

namespace QueryObject.Core.Data.Imp
{
    public abstract class SqlBase
    {
        protected IDbConnection _conn;
        
        public SqlBase(IDbConnection conn)
        {
            _conn = conn;
        }
        
        protected virtual TResult Transact<TResult>(Func<IDbTransaction, TResult> func)
        {
            // The connection is opened here and closed in finally, so it is closed whether func
            // returns or throws.
            _conn.Open();
            TResult result;
            
            try
            {
                using (var tx = _conn.BeginTransaction())
                {
                    result = func(tx);
                    // Commit runs only if func returns; if func throws, the transaction is
                    // disposed uncommitted and the exception propagates.
                    tx.Commit();
                }
            }
            finally
            {
                _conn.Close();
            }
            
            return result;
        }
        
        protected virtual void Transact(Action<IDbTransaction> action)
        {
            Transact(
                (tx) =>
                {
                    action(tx);
                    // false is a placeholder that lets the action fit the generic overload.
                    return false;
                }
            );
        }

        protected static void AddParameter(IDbCommand cmd, string name, object value)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = name;
            param.Value = value;
            cmd.Parameters.Add(param);
        }
    }
}
