using System;
using System.Data;
using System.Linq;
using Solrerex.Data.QUAVABEX.MainMES;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class MainMESTests : IDisposable
    {
        private readonly SchemaDb db = new SchemaDb("MainMES");

        public MainMESTests() { MainMES.ConnectionString = db.ConnectionString; }

        public void Dispose() => db.Dispose();

        /// <summary>
        /// Each value is cast to string, so a NULL in the column would throw here.
        /// </summary>
        private static string[] Column(DataTable table, string name) => table.Rows.Cast<DataRow>().Select(r => (string)r[name]).ToArray();

        [Fact]
        public void WorkClassesProductsWorkers_AddUpdateDeleteSelect()
        {
            int day = MainMESDAL.tWorkClassAdd("早班");
            int night = MainMESDAL.tWorkClassAdd("夜班");
            // On an empty table the RIDs come out consecutive, which this check relies on.
            Assert.Equal(day + 1, night);
            Assert.Equal(1, MainMESDAL.tWorkClassUpdate(night, "晚班"));
            Assert.Equal(1, MainMESDAL.tWorkClassDelete(day));
            Assert.Equal(new[] { "晚班" }, Column(MainMESDAL.tWorkClassSelect(), "ClassName"));

            int p1 = MainMESDAL.tProductsAdd("Bolt", "M6x20");
            MainMESDAL.tProductsAdd("Nut", "M6");
            Assert.Equal(1, MainMESDAL.tProductsUpdate(p1, "Bolt", "M8x20"));
            // Rows come back in insertion order, and an updated row keeps its place.
            Assert.Equal(new[] { "M8x20", "M6" }, Column(MainMESDAL.tProductsSelect(), "ProductDetail"));
            Assert.Equal(1, MainMESDAL.tProductsDelete(p1));
            Assert.Single(MainMESDAL.tProductsSelect().Rows);

            int w1 = MainMESDAL.tWorkerAdd("张三");
            int w2 = MainMESDAL.tWorkerAdd("李四");
            Assert.Equal(1, MainMESDAL.tWorkerUpdate(w2, "王五"));
            Assert.Equal(1, MainMESDAL.tWorkerDelete(w1));
            Assert.Equal(new[] { "王五" }, Column(MainMESDAL.tWorkerSelect(), "WorkName"));

            // Unknown ids make update and delete return 0 rather than throw.
            Assert.Equal(0, MainMESDAL.tWorkerUpdate(999, "无"));
            Assert.Equal(0, MainMESDAL.tProductsDelete(999));
        }
    }
}
