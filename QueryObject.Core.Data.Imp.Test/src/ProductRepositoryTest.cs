/*
 * Tests a product repository and its search query object against a new SQLite database file for
 * each test. CreateDatabase runs before every test, picks a unique temp file, sets
 * _connectionString and builds the schema from a script; DeleteDatabase removes the file
 * afterwards. Each test adds products through the repository, then creates a ProductSearch from
 * it, sets criteria and checks what Execute returns. Results are compared as formatted strings, so
 * products are matched by value rather than by reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Data.Sqlite;
using QueryObject.Core.Data;
using QueryObject.Core.Data.Query;
using QueryObject.Core.Data.Imp.Query;
using QueryObject.Core.Data.Imp;

namespace QueryObject.Core.Data.Imp.Test
{
    [TestClass]
    public class ProductRepositoryTest
    {
        private TestContext testContextInstance;
        private string _file;
        private string _connectionString;

        public TestContext TestContext
        {
            get { return testContextInstance; }
            set { testContextInstance = value; }
        }

        [TestInitialize]
        public void CreateDatabase()
        {
            _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // Pooling is off so that closing a connection releases the file, letting
            // DeleteDatabase remove it.
            _connectionString = "Data Source=" + _file + ";Pooling=False";
            using (var c = new SqliteConnection(_connectionString))
            {
                c.Open();
                var cmd = c.CreateCommand();
                // The schema script is read from a sql folder under the test output directory, so
                // it must be copied there at build time.
                cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sql", "Product.sql"));
                cmd.ExecuteNonQuery();
            }
        }

        [TestCleanup]
        public void DeleteDatabase()
        {
            // Runs after each test, so every test starts from an empty database.
            File.Delete(_file);
        }

        [TestMethod]
        public void SearchTest()
        {
            // The same connection object is handed to both the query factory and the repository,
            // so both work against one SQLite database file, which stands in for SQL Server.
            var c = new SqliteConnection(_connectionString);
            IQueryFactory f = new QueryFactory(c);
            ProductRepository r = new ProductRepository(c, f);
            Product red = NewProduct("Red apple", "Sweet", 1.25m);
            Product green = NewProduct("Green apple", "Sour", 0.90m);
            r.Add(red);
            r.Add(NewProduct("Pear", "Juicy", 2.00m));
            r.Add(green);
            
            var s = r.CreateQuery<ProductSearch>();
            s.Name = "apple";
            // "apple" matches both apple names but not "Pear", so exactly two products are
            // expected.
            var products = s.Execute();
            
            AssertProducts(new[] { red, green }, products);
            s.Name = "plum";
            // A search that matches nothing is expected to give null rather than an empty
            // collection.
            Assert.IsNull(s.Execute());
        }

        [TestMethod]
        public void AddTest()
        {
            var c = new SqliteConnection(_connectionString);
            ProductRepository r = new ProductRepository(c, new QueryFactory(c));
            Product named = NewProduct("Lemon", "Yellow", 0.50m);
            Product unnamed = NewProduct(null, null, 3.10m);
            r.Add(named);
            r.Add(unnamed);

            var products = r.CreateQuery<ProductSearch>().Execute();

            // Products stored with a null Name and Description are expected to come back with
            // empty text.
            unnamed.Name = string.Empty;
            unnamed.Description = string.Empty;
            AssertProducts(new[] { named, unnamed }, products);
            // Adding the same product again, with the same Id, must throw exactly SqliteException
            // and not a subclass.
            Assert.ThrowsExactly<SqliteException>(() => r.Add(named));
            // The repository must leave the connection closed even after a failed insert.
            Assert.AreEqual(ConnectionState.Closed, c.State);
        }

        [TestMethod]
        public void CriteriaTest()
        {
            var c = new SqliteConnection(_connectionString);
            ProductRepository r = new ProductRepository(c, new QueryFactory(c));
            r.Add(NewProduct("Cherry", "Red fruit", 4.00m));
            r.Add(NewProduct("Banana", "Yellow fruit", 1.10m));
            r.Add(NewProduct("Apple", "Red fruit", 7.50m));
            r.Add(NewProduct("Date", "Brown fruit", 0.80m));

            // The same query object is reused, so each criterion below adds to the ones already
            // set.
            var s = r.CreateQuery<ProductSearch>();
            // With no sort set, results are expected in name order.
            CollectionAssert.AreEqual(new[] { "Apple", "Banana", "Cherry", "Date" }, Names(s));
            s.Sort = ProductSearchSort.UnitPrice;
            // Sorting by price gives ascending prices: 0.80, 1.10, 4.00, 7.50.
            CollectionAssert.AreEqual(new[] { "Date", "Banana", "Cherry", "Apple" }, Names(s));
            s.MinimumPrice = 1.10m;
            s.MaximumPrice = 4.00m;
            // Both bounds are inclusive, so Banana at 1.10 and Cherry at 4.00 stay in.
            CollectionAssert.AreEqual(new[] { "Banana", "Cherry" }, Names(s));
            s.Description = "Red";
            // Apple also has "Red" in its description but is already excluded by the price range.
            CollectionAssert.AreEqual(new[] { "Cherry" }, Names(s));
        }

        private static string[] Names(ProductSearch s)
        {
            // Each call runs the query again with the criteria currently set.
            return s.Execute().Select(p => p.Name).ToArray();
        }

        private static void AssertProducts(IEnumerable<Product> expected, IEnumerable<Product> actual)
        {
            // The check ignores order; only the set of formatted products must match.
            CollectionAssert.AreEquivalent(expected.Select(Format).ToList(), actual.Select(Format).ToList());
        }

        private static string Format(Product p)
        {
            // Concatenation writes a null as empty text, and "0.00" gives the same text for 0.9m
            // and 0.90m, so scale lost in storage does not fail the comparison.
            return p.Id + "|" + p.Name + "|" + p.Description + "|" + p.UnitPrice.ToString("0.00");
        }

        private static Product NewProduct(string name, string description, decimal unitPrice)
        {
            // Each product gets a new Guid, so Ids never collide unless the same object is added
            // twice.
            return new Product { Id = Guid.NewGuid(), Name = name, Description = description, UnitPrice = unitPrice };
        }
    }
}
