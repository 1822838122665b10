/*
 * Inserts a Product row through a parameterized command that runs inside the transaction
 * SqlBase.Transact opens, commits and closes around it. The connection and the query factory are
 * passed straight on to SqlRepository.
 */
using System.Data;
using QueryObject.Core.Data.Query;

namespace QueryObject.Core.Data.Imp
{
    public class ProductRepository : SqlRepository<Product>
    {
        public ProductRepository(IDbConnection conn, IQueryFactory queryFactory) : base(conn, queryFactory)
        {
        }
        
        public void Add(Product item)
        {
            using IDbCommand cmd = _conn.CreateCommand();
            
            cmd.CommandText = 
                "insert into [Product](p_id,p_name,p_description,p_unitprice)" +
                "values(@id,@name,@description,@unitprice)";
            AddParameter(cmd, "@id", item.Id);
            // Null name and description are stored as empty strings, so searches that use a %...%
            // pattern still match these rows.
            AddParameter(cmd, "@name", item.Name ?? string.Empty);
            AddParameter(cmd, "@description", item.Description ?? string.Empty);
            AddParameter(cmd, "@unitprice", item.UnitPrice);
                 
            Transact(
                (tx) =>
                {
                    cmd.Transaction = tx;
                    cmd.ExecuteNonQuery();
                }
            );
        }
    }
}
