/*
 * Names a query whose Execute yields Product objects; adds no members.
 */
using System.Collections.Generic;

namespace QueryObject.Core.Data.Query
{
    public interface IProductSearch : IQuery<IEnumerable<Product>>
    {
    }
}
