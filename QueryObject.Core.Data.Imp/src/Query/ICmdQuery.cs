/*
 * Declares an empty interface in the implementation query namespace.
 */
namespace QueryObject.Core.Data.Imp.Query
{
    public interface ICmdQuery
    {
    }
}
