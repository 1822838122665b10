using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Data.SqlClient;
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

        public TestContext TestContext
        {
            get { return testContextInstance; }
            set { testContextInstance = value; }
        }

        [TestMethod]
        public void SearchTest()
        {
            // The same connection object is handed to both the query factory and the repository,
            // so both work against this one local SQL Server instance using Windows
            // authentication.
            var c = new SqlConnection("Server=.\\SQLExpress;Database=Test; Trusted_Connection=SSPI");
            IQueryFactory f = new QueryFactory(c);
            ProductRepository r = new ProductRepository(c, f);
            
            var s = r.CreateQuery<ProductSearch>();
            s.Name = "apple";
            // The result is never asserted.
            var products = s.Execute();
            
        }
    }
}
