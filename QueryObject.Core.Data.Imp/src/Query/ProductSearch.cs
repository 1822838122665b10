/*
 * Searches products by substrings of name and description, with an optional price range and a sort
 * order. Callers set the properties first; the inherited Execute then calls GetCommand to build
 * the SQL and its parameters. It then runs this class's Execute(cmd) inside a transaction, which
 * reads each row into a Product. The criteria live only in the fields, so one instance can run
 * again with changed criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using QueryObject.Core.Data.Query;

namespace QueryObject.Core.Data.Imp.Query
{
    public class ProductSearch : SqlCmdQueryBase<IEnumerable<Product>>,  IProductSearch
    {
        public ProductSearch(IDbConnection conn) : base(conn)
        {
        }

        private string _name;
        private string _description;
        private decimal? _minimumPrice;
        private decimal? _maximumPrice;
        private ProductSearchSort _sort;
        
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        
        public decimal? MinimumPrice
        {
            get { return _minimumPrice; }
            set { _minimumPrice = value; }
        }
        
        public decimal? MaximumPrice
        {
            get { return _maximumPrice; }
            set { _maximumPrice = value; }
        }
        
        public ProductSearchSort Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }

        protected override IDbCommand GetCommand()
        {
            IDbCommand cmd = _conn.CreateCommand();
            cmd.CommandText = "select * from [Product] where p_name like @name";
            IDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = "@name";
            // A null _name concatenates as empty and gives "%%", which matches every non-null
            // name; "lamp" becomes "%lamp%".
            param.Value = "%" + _name + "%";
            cmd.Parameters.Add(param);
            // A null description matches every row likewise, since Add never stores null.
            cmd.CommandText += " and p_description like @description";
            AddParameter(cmd, "@description", "%" + _description + "%");
            // Each price bound is added only when it is set, so a MinimumPrice of 10 alone yields
            // "p_unitprice >= @minimumPrice" with no upper limit.
            if (_minimumPrice.HasValue)
            {
                cmd.CommandText += " and p_unitprice >= @minimumPrice";
                AddParameter(cmd, "@minimumPrice", _minimumPrice.Value);
            }
            if (_maximumPrice.HasValue)
            {
                cmd.CommandText += " and p_unitprice <= @maximumPrice";
                AddParameter(cmd, "@maximumPrice", _maximumPrice.Value);
            }
            // Only ProductSearchSort.UnitPrice sorts by price; any other value sorts by name.
            cmd.CommandText += _sort == ProductSearchSort.UnitPrice ? " order by p_unitprice" : " order by p_name";
            return cmd;
        }

        protected override IEnumerable<Product> Execute(IDbCommand cmd)
        {
            List<Product> products = new List<Product>();
            
            if (_conn.State == ConnectionState.Closed) _conn.Open();
            
            using (var dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    products.Add(GetFromReader(dr));
                }
            }
            
            // When no rows match, the result is null rather than an empty list, so callers must
            // check for null before enumerating.
            if (products.Count == 0) return null;
            
            return products;
        }
        
        private Product GetFromReader(IDataReader dr)
        {
            Product p = new Product();
            
            // Guid.Parse throws on a p_id that is not a GUID, and that exception ends the whole
            // read.
            p.Id = Guid.Parse(dr["p_id"].ToString());
            p.Name = dr["p_name"].ToString();
            p.Description = dr["p_description"].ToString();
            decimal unitPrice = 0;
            // Price text that does not parse, such as the empty string from a database null,
            // leaves UnitPrice at 0 instead of throwing.
            decimal.TryParse(dr["p_unitprice"].ToString(), out unitPrice);
            p.UnitPrice = unitPrice;
            
            return p;
        }
    }
}
