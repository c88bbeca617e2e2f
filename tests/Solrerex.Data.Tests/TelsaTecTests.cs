using System;
using System.Data;
using System.Linq;
using Solrerex.Data.Entity.TelsaTec;
using Solrerex.Data.QUAVABEX.TelsaTec;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class TelsaTecTests : IDisposable
    {
        private readonly SchemaDb db = new SchemaDb("TelsaTec");

        public TelsaTecTests()
        {
            // Both connection strings point at the one test file, so writes and reads meet the
            // same tables whichever string a call uses.
            PinMESDAL.WriteConnectionString = db.ConnectionString;
            PinMESDAL.UploadConnectionString = db.ConnectionString;
        }

        public void Dispose() => db.Dispose();

        [Fact]
        public void BottleAndBoxCounters_AddSelectUnsentMarkSent()
        {
            Assert.Empty(SQLiteDAL.tBottleTimeSelect().Rows);
            // The hour is read before and after, so the check still passes if the clock crosses an
            // hour mid-test.
            int before = DateTime.Now.Hour;
            // 35000 lands in S03 and 120000 in S12, both in the same single row. Each stores the
            // current hour, and untouched columns such as S04 stay NULL.
            SQLiteBLL.tBottleTimeUpdate(35000);
            SQLiteBLL.tBottleTimeUpdate(120000);
            int after = DateTime.Now.Hour;
            DataTable counters = SQLiteDAL.tBottleTimeSelect();
            Assert.Single(counters.Rows);
            Assert.Contains(Convert.ToInt32(counters.Rows[0]["S03"]), new[] { before, after });
            Assert.Contains(Convert.ToInt32(counters.Rows[0]["S12"]), new[] { before, after });
            Assert.Equal(DBNull.Value, counters.Rows[0]["S04"]);
            // Marking the row with status 1 removes it from the unsent select.
            Assert.Equal(1, SQLiteDAL.tBottleTimeUpdateStatus(1));
            Assert.Empty(SQLiteDAL.tBottleTimeSelect().Rows);

            var packed = new DateTime(2024, 5, 6, 7, 8, 9);
            SQLiteDAL.tBoxTimeAdd(42, packed, 0);
            SQLiteDAL.tBoxTimeAdd(43, packed.AddMinutes(5), 0);
            // Status 1 marks this box as already sent, so the select below returns only 42 and 43.
            SQLiteDAL.tBoxTimeAdd(41, packed, 1);
            DataTable boxes = SQLiteDAL.tBoxTimeSelect();
            Assert.Equal(new[] { 42, 43 }, boxes.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BoxSN"])));
            Assert.Equal(packed, (DateTime)boxes.Rows[0]["PTime"]);
            // Update takes the selected table back and marks each of its rows sent.
            Assert.Equal(2, SQLiteDAL.tBoxTimeUpdate(boxes));
            Assert.Empty(SQLiteDAL.tBoxTimeSelect().Rows);
        }

        [Fact]
        public void BoxBottlesAndStacks_AddSelectUnsentMarkSent()
        {
            // BottleSN comes from the trailing digits (123, 124). The offset is 2 for a date two
            // days after the one in the code, and a date one day before reads 255.
            SQLiteDAL.tBoxBottlesAdd(new BoxBottleEntity("240506AB00123", new DateTime(2024, 5, 8)) { BoxSN = 42 });
            SQLiteDAL.tBoxBottlesAdd(new BoxBottleEntity("240506AB00124", new DateTime(2024, 5, 5)) { BoxSN = 42 });
            DataTable bottles = SQLiteDAL.tBoxBottlesSelect();
            Assert.Equal(new[] { (123, 2), (124, 255) }, bottles.Rows.Cast<DataRow>().Select(r => (Convert.ToInt32(r["BottleSN"]), Convert.ToInt32(r["BSNDateOffset"]))));
            Assert.Equal(2, SQLiteDAL.tBoxBottlesUpdateStasu(bottles));
            Assert.Empty(SQLiteDAL.tBoxBottlesSelect().Rows);

            // Fifteen digits parse as a yyyyMMdd date, two digits, then the box serial:
            // "202405050100043" gives 2024-05-05 and 43. A short string or a non-digit makes it
            // return false.
            Assert.True(SQLiteDAL.CalcBoxIDString("202405050100043", out DateTime made, out int boxSN));
            Assert.Equal((new DateTime(2024, 5, 5), 43), (made, boxSN));
            Assert.False(SQLiteDAL.CalcBoxIDString("2024050501", out _, out _));
            Assert.False(SQLiteDAL.CalcBoxIDString("2024x5050100043", out _, out _));

            // This yields three rows: one for the stack itself (the date and 7) and one per valid
            // box ID, while "stack" and "bad" add none. StackIDDateOffset counts days the box date
            // lies before the stack date: 6 May minus 5 May is 1.
            SQLiteDAL.LogStackBoxDs_StackWorkStation(new DateTime(2024, 5, 6), 7, new[] { "stack", "202405060100042", "202405050100043", "bad" });
            DataTable stacks = SQLiteDAL.tStackBoxsSelect();
            Assert.Equal(new[] { (20240506, 7, 0), (20240506, 42, 0), (20240505, 43, 1) },
                stacks.Rows.Cast<DataRow>().Select(r => (Convert.ToInt32(r["BoxIDDateTime"]), Convert.ToInt32(r["boxSN"]), Convert.ToInt32(r["StackIDDateOffset"]))));
            // Marking the three rows sent empties the unsent select.
            Assert.Equal(3, SQLiteDAL.tStackBoxsUpdate(stacks));
            Assert.Empty(SQLiteDAL.tStackBoxsSelect().Rows);
        }
    }
}
