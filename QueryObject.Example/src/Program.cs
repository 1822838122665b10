/*
 * Command-line entry point that adds a product to, or searches products by name in, a SQLite file.
 * It checks the arguments and builds the schema when the file is new. Both modes then go through a
 * repository that shares one connection with its query factory.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;
using QueryObject.Core;
using QueryObject.Core.Data.Imp;
using QueryObject.Core.Data.Imp.Query;

namespace QueryObject.Example
{
    public class Program
    {
        public static int Main(string[] args)
        {
            decimal unitPrice = 0;
            // Add needs exactly five arguments and a price parsed with invariant culture, so
            // "1,234.50" gives 1234.50 under any locale.
            bool add = args.Length == 5 && args[1] == "add"
                && decimal.TryParse(args[4], NumberStyles.Number, CultureInfo.InvariantCulture, out unitPrice);
            // Anything else, including add with an unparseable price, prints usage and exits 1.
            if (!add && !(args.Length == 3 && args[1] == "search"))
            {
                Console.Error.WriteLine(
                    "usage: <database file> add <name> <description> <unit price> | <database file> search <name>");
                return 1;
            }

            // Checked before opening, because opening the connection creates a missing file.
            bool exists = File.Exists(args[0]);
            // One connection, handed to both the query factory and the repository.
            var c = new SqliteConnection("Data Source=" + args[0]);
            if (!exists)
            {
                // Only a new file gets the schema script from the sql folder beside the
                // executable.
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sql", "Product.sql"));
                cmd.ExecuteNonQuery();
                c.Close();
            }
            ProductRepository r = new ProductRepository(c, new QueryFactory(c));

            if (add)
            {
                Product p = new Product();
                p.Id = Guid.NewGuid();
                p.Name = args[2];
                p.Description = args[3];
                p.UnitPrice = unitPrice;
                r.Add(p);
                Console.WriteLine(p.Id);
                return 0;
            }

            var s = r.CreateQuery<ProductSearch>();
            s.Name = args[2];
            var products = s.Execute();
            if (products == null)
            {
                Console.WriteLine("No products found.");
                return 0;
            }
            foreach (Product p in products)
            {
                Console.WriteLine(p.Id + "\t" + p.Name + "\t" + p.Description + "\t" + p.UnitPrice);
            }
            return 0;
        }
    }
}
