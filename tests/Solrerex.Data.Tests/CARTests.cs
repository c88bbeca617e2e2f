using System;
using System.Data;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using Solrerex.CAR.QUAVABEX.BLL;
using Solrerex.CAR.QUAVABEX.MySql;
using Solrerex.Data.Entity.CAR;
using Xunit;

namespace Solrerex.Data.Tests
{
    /// <summary>
    /// CAR DAL on MySQL/MariaDB. Server and account come from SOLREREX_CAR_MYSQL (default below, made by Schemas/CAR.setup.sql);
    /// each test class run makes its own database car_test_* from Schemas/CAR.sql and drops it afterwards.
    /// </summary>
    public class CARTests : IDisposable
    {
        private const string DefaultConnectionString = "Server=localhost;Port=3306;Database=car;Uid=solrerex;Pwd=solrerex";
        /// <summary>
        /// The environment variable overrides the default. Its Database part is replaced by the
        /// per-run name below.
        /// </summary>
        private readonly MySqlConnectionStringBuilder server = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("SOLREREX_CAR_MYSQL") ?? DefaultConnectionString);
        /// <summary>
        /// The "N" format yields hex digits only, so the name stays a plain identifier. This
        /// matters because it is concatenated unquoted into CREATE and DROP statements.
        /// </summary>
        private readonly string database = "car_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public CARTests()
        {
            // The database must exist before Database is set on the builder and the DAL is pointed
            // at it.
            ServerCommand("CREATE DATABASE " + database + " DEFAULT CHARSET utf8mb4");
            server.Database = database;
            CARDAL.ConnectionString = server.ConnectionString;
            // The whole schema file runs as one multi-statement command.
            CARDAL.ExecuteNonQuery(File.ReadAllText(SchemaDb.SchemaPath("CAR")));
        }

        private void ServerCommand(string sql)
        {
            // Connect without a default database, since the test database does not exist yet at
            // create time and is being removed at drop time.
            var admin = new MySqlConnectionStringBuilder(server.ConnectionString) { Database = "" };
            using var connection = new MySqlConnection(admin.ConnectionString);
            connection.Open();
            new MySqlCommand(sql, connection).ExecuteNonQuery();
        }

        public void Dispose()
        {
            // Pooled connections opened by the DAL are closed first, so none of them still hold
            // the database being dropped.
            MySqlConnection.ClearAllPools();
            ServerCommand("DROP DATABASE IF EXISTS " + database);
        }

        [Fact]
        public void Recitations_AddSelectExecute()
        {
            var day = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(1, Course.tCRecitationsAdd(new CRecitationEntity { Recitation = "静夜思", CreateDate = day, ModifyDate = day }));
            Assert.Equal(1, Course.tCRecitationsAdd2(new CRecitationEntity { Recitation = "春晓", CreateDate = day, ModifyDate = day.AddDays(1) }));

            DataTable rows = CARDAL.ExcuteTableSql("select Recitation, ModifyDate from tCRecitations order by RID");
            Assert.Equal(new[] { "静夜思", "春晓" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["Recitation"]));
            Assert.Equal(day.AddDays(1), (DateTime)rows.Rows[1]["ModifyDate"]);

            CARDAL.ExecuteNonQuery("delete from tCRecitations where Recitation='春晓'");
            Assert.Single(CARDAL.ExcuteTableSql("select * from tCRecitations").Rows);
            // A missing table raises MySqlException rather than returning an empty table.
            Assert.Throws<MySqlException>(() => CARDAL.ExcuteTableSql("select * from tMissing"));
        }

        [Fact]
        public void DBVersion_SelectAddUpdate()
        {
            using var connection = CARDAL.GetNewDbConnection();
            // With no version row the result is "", so Add must come before Update.
            CARDAL.tDBVersionSelect(connection, 30, null, out string version);
            Assert.Equal("", version);
            Assert.Equal(1, CARDAL.tDBVersionAdd(connection, 30, null, "1.0"));
            Assert.Equal(1, CARDAL.tDBVersionUpdate(connection, 30, null, "1.1"));
            CARDAL.tDBVersionSelect(connection, 30, null, out version);
            Assert.Equal("1.1", version);
        }
    }
}
