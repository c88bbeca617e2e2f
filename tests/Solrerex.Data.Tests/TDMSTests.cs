using System;
using System.Data;
using Solrerex.Data.Entity.TDMS;
using Solrerex.TDMS.QUAVABEX;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class TDMSTests : IDisposable
    {
        private readonly SchemaDb db = new SchemaDb("TDMS");

        public TDMSTests() { TDMSDAL.ConnectionString = db.ConnectionString; }

        public void Dispose() => db.Dispose();

        [Fact]
        public void TreeDocument_AddSelectAllSelectOneRawSql()
        {
            var day = new DateTime(2024, 5, 6, 7, 8, 9);
            var root = new tTreeDocumentEntity { ParentID = 0, DisplaySort = 1, topic = "Organ", Rstatus = 0, Memo255 = "root", CreateDate = day, ModifyDate = day, NodeType = 1 };
            Assert.Equal(1, TDMSDAL.tTreeDocumentAdd(root));
            // ParentID uses root.RID, which Add filled in above.
            var child = new tTreeDocumentEntity { ParentID = root.RID, DisplaySort = 1, topic = "Heart", CreateDate = day, ModifyDate = day.AddDays(1), AttachCount = 2, IsHaveRTF = 1 };
            TDMSDAL.tTreeDocumentAdd(child);
            // Add fills RID, and ids run in sequence on an empty table.
            Assert.Equal(root.RID + 1, child.RID);

            Assert.Equal(2, TDMSDAL.tTreeDocumentSelect().Rows.Count);
            DataRow one = TDMSDAL.tTreeDocumentSelectWithRID(child.RID).Rows[0];
            Assert.Equal(("Heart", root.RID, day.AddDays(1)), ((string)one["topic"], Convert.ToInt32(one["ParentID"]), (DateTime)one["ModifyDate"]));
            // A missing RID gives an empty table.
            Assert.Empty(TDMSDAL.tTreeDocumentSelectWithRID(999).Rows);

            TDMSDAL.ExecuteNonQuery("update tTreeDocument set Rstatus=9 where ParentID=0");
            // Raw SQL goes straight to SQLite, so the scalar is converted rather than cast.
            Assert.Equal(9L, Convert.ToInt64(TDMSDAL.ExcuteTableSql("select Rstatus from tTreeDocument where RID=" + root.RID).Rows[0][0]));
            // Errors surface as SQLiteException, not wrapped.
            Assert.Throws<System.Data.SQLite.SQLiteException>(() => TDMSDAL.ExcuteTableSql("select * from tMissing"));
        }
    }
}
