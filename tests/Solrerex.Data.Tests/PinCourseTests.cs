using System;
using System.Data;
using System.Linq;
using Solrerex.Data.Entity.PinCourse;
using Solrerex.Data.QUAVABEX.PinCourse;
using Xunit;

namespace Solrerex.Data.Tests
{
    public class PinCourseTests : IDisposable
    {
        /// <summary>
        /// Any fixed value works here; the tests only need every knowledge point under one catalog.
        /// </summary>
        private const string Catalog = "0123456789abcdef01234567";
        private readonly SchemaDb db = new SchemaDb("PinCourse");

        public PinCourseTests() { PinCourseDAL.ConnectionString = db.ConnectionString; }

        public void Dispose() => db.Dispose();

        [Fact]
        public void KnowledgePoints_AddUpdateSwapDeleteSelectMaxSort()
        {
            // An empty catalog gives a max sort of 0, not null or an exception.
            Assert.Equal(0, CourseDAL.tCourseKnowlegeGetMaxDSortWithCatalogGUID(Catalog));
            var first = new CourseKnowlegeEntity { CatalogGUID = Catalog, KnowlegeTitle = "Loops", KnowlegeHTML = "<p>for</p>", DSort = 1 };
            var second = new CourseKnowlegeEntity { CatalogGUID = Catalog, KnowlegeTitle = "Arrays", KnowlegeHTML = "<p>[]</p>", DSort = 2 };
            // Add returns 1 and fills RID on the entity; the later RID-based calls depend on that.
            Assert.Equal(1, CourseDAL.tCourseKnowlegeAdd(first));
            CourseDAL.tCourseKnowlegeAdd(second);
            Assert.Equal(2, CourseDAL.tCourseKnowlegeGetMaxDSortWithCatalogGUID(Catalog));

            first.KnowlegeTitle = "For loops";
            first.ModifyDate = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(1, CourseDAL.tCourseKnowlegeUpdate(first));
            DataRow one = CourseDAL.tCourseKnowlegeSelectWithRID(first.RID).Rows[0];
            Assert.Equal(("For loops", first.ModifyDate), ((string)one["KnowlegeTitle"], (DateTime)one["ModifyDate"]));

            // The four-argument update swaps the two sort positions in one call and reports 2
            // rows. The catalog select then follows DSort, so "Arrays" comes first.
            Assert.Equal(2, CourseDAL.tCourseKnowlegeUpdate(first.RID, 2, second.RID, 1));
            Assert.Equal(new[] { "Arrays", "For loops" }, CourseDAL.tCourseKnowlegeSelect(Catalog).Rows.Cast<DataRow>().Select(r => (string)r["KnowlegeTitle"]));

            Assert.Equal(1, CourseDAL.tCourseKnowlegeDelete(second.RID));
            Assert.Single(CourseDAL.tCourseKnowlegeSelect(Catalog).Rows);
            Assert.Empty(CourseDAL.tCourseKnowlegeSelectWithRID(second.RID).Rows);
        }

        [Fact]
        public void QuestionsAndAnswers_AddUpdateSwapDeleteSelectMaxSort()
        {
            // A knowledge id with no questions gives a max sort of 0.
            Assert.Equal(0, CourseDAL.tKnowlegeQAGetMaxDSortWithKnowlegeID(7));
            var q1 = new KnowlegeQAEntity { KnowlegeID = 7, QATarget = "loop", QAType = 1, Q = "What is for?", A = "A loop", Dsort = 1 };
            var q2 = new KnowlegeQAEntity { KnowlegeID = 7, QATarget = "loop", QAType = 2, Q = "What is while?", A = "Another loop", Dsort = 2 };
            CourseDAL.tKnowlegeQAAdd(q1);
            CourseDAL.tKnowlegeQAAdd(q2);
            // This row under id 8 with Dsort 5 checks that the max is per knowledge id: id 7 still
            // reports 2, not 5.
            CourseDAL.tKnowlegeQAAdd(new KnowlegeQAEntity { KnowlegeID = 8, Q = "Other", A = "x", Dsort = 5 });
            Assert.Equal(2, CourseDAL.tKnowlegeQAGetMaxDSortWithKnowlegeID(7));

            q1.A = "A counted loop";
            q1.ModifyDate = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(1, CourseDAL.tKnowlegeQAUpdate(q1));
            DataRow one = CourseDAL.tKnowlegeQASelectWithRID(q1.RID).Rows[0];
            // Rstatus is never set by the test, yet it reads 0.
            Assert.Equal(("A counted loop", q1.ModifyDate, 0), ((string)one["A"], (DateTime)one["ModifyDate"], Convert.ToInt32(one["Rstatus"])));

            Assert.Equal(2, CourseDAL.tKnowlegeQAUpdate(q1.RID, 2, q2.RID, 1));
            DataTable qa = CourseDAL.tKnowlegeQASelect(7);
            Assert.Equal(2, Convert.ToInt32(qa.Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["RID"]) == q1.RID)["Dsort"]));

            Assert.Equal(1, CourseDAL.tKnowlegeQADelete(q2.RID));
            Assert.Single(CourseDAL.tKnowlegeQASelect(7).Rows);
            // A second delete of the same RID affects zero rows.
            Assert.Equal(0, CourseDAL.tKnowlegeQADelete(q2.RID));
        }
    }
}
