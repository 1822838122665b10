/*
 * Two sort keys for product searches: by name, by unit price.
 */
namespace QueryObject.Core.Data.Query
{
    public enum ProductSearchSort
    {
        Name,
        UnitPrice
    }
}
