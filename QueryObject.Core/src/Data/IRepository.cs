/*
 * Declares an empty repository interface limited to Entity-derived types.
 */
namespace QueryObject.Core.Data
{
    public interface IRepository<T> where T : Entity
    {
    }
}
