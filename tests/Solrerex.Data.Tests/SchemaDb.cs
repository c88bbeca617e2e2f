using System;
using System.Data.SQLite;
using System.IO;

namespace Solrerex.Data.Tests
{
    /// <summary>A temp folder holding a SQLite database made from one shipped schema (Schemas/*.sql in the output).</summary>
    public sealed class SchemaDb : IDisposable
    {
        /// <summary>
        /// Each instance gets its own temp folder, so test classes never share a database file.
        /// </summary>
        public string Folder { get; } = Directory.CreateTempSubdirectory("solrerex-data-").FullName;
        public string ConnectionString { get; }

        public SchemaDb(string schema, string fileName = "test.db")
        {
            // Pooling is off so no idle connection keeps the file open when the folder is deleted.
            ConnectionString = new SQLiteConnectionStringBuilder { DataSource = Path.Combine(Folder, fileName), Pooling = false }.ToString();
            using var connection = new SQLiteConnection(ConnectionString);
            connection.Open();
            // The whole schema file is executed as one command.
            using var command = new SQLiteCommand(File.ReadAllText(SchemaPath(schema)), connection);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Schemas are looked up next to the test assembly.
        /// </summary>
        public static string SchemaPath(string schema) => Path.Combine(AppContext.BaseDirectory, "Schemas", schema + ".sql");

        public SQLiteConnection Open()
        {
            var connection = new SQLiteConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            // A folder that cannot be removed is left behind rather than failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
