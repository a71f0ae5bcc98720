/*
 * Checks that SQLiteUtil.Init puts the database template into the session data folder and upgrades
 * its schema, and that a second call changes nothing. Query opens its own connection and turns
 * each row into a pipe-joined string, so the assertions compare plain strings.
 */
using Brilatra.Core.Utils;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Brilatra.Tests
{
    public class SQLiteUtilTests
    {
        private static List<string> Query(string dbPath, string sql)
        {
            var rows = new List<string>();
            // With pooling off, the file is released when this connection is disposed, so
            // TempDataFolder can delete the folder.
            using var conn = new SqliteConnection("Data Source=" + dbPath + ";Pooling=False");
            conn.Open();
            using var cmd = new SqliteCommand(sql, conn);
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                var cells = new object[reader.FieldCount];
                reader.GetValues(cells);
                // string.Join writes a null cell as an empty string, so a NULL default reads as
                // "name|type|".
                rows.Add(string.Join("|", cells));
            }
            return rows;
        }

        [Fact]
        public void Init_copies_the_template_and_upgrades_it_once()
        {
            using var data = new TempDataFolder();
            // Started from another folder: the template is still found beside the program.
            Environment.CurrentDirectory = Path.GetTempPath();
            string db = Path.Combine(data.Path, AppConstant.DBName);

            SQLiteUtil.Init();
            // Connections that Init left in the pool would keep the file open, so they are closed
            // before the database is queried and deleted.
            SqliteConnection.ClearAllPools();

            // Only two user-created indexes are expected. Indexes whose names start with "sqlite_"
            // are internal to SQLite and are excluded.
            Assert.Equal(new[] { "diagnosis-idx-customer", "idx-diag-id" },
                Query(db, "SELECT name FROM sqlite_master WHERE type='index' AND name NOT LIKE 'sqlite_%' ORDER BY name"));
            // The Locale default is stored with double quotes as part of the column definition.
            Assert.Contains("Locale|TEXT|\"zh-CN\"", Query(db, "SELECT name, type, dflt_value FROM pragma_table_info('DiagnosisInfo')"));
            // The HisInfo columns from position 8 onward must appear in exactly this order and
            // with these types.
            Assert.Equal(new[] { "DiagnosisId|TEXT", "ModelID|INTEGER", "Model|TEXT", "SerialNumber|TEXT", "GlobalParameter|TEXT", "HearingData|TEXT", "ProgramData|TEXT" },
                Query(db, "SELECT name, type FROM pragma_table_info('HisInfo') WHERE cid >= 8"));
            Assert.Contains("VentType", Query(db, "SELECT name FROM pragma_table_info('DiagnosisAccessoryOptions')"));
            Assert.Contains("Formula|'NAL_NL2_Tonal'", Query(db, "SELECT name, dflt_value FROM pragma_table_info('CustomerInfo')"));
            var users = Query(db, "SELECT Account, Password, UserName, IsDeleted FROM User");
            // Exactly one seeded user row, not marked deleted.
            Assert.Equal(new[] { "mdzh|e10adc3949ba59abbe56e057f20f883e|门店账号|0" }, users);
            var schema = Query(db, "SELECT sql FROM sqlite_master ORDER BY name");

            SQLiteUtil.Init();
            SqliteConnection.ClearAllPools();

            // A second Init leaves the schema and the user rows unchanged, so the upgrade does not
            // add columns again or seed duplicate users.
            Assert.Equal(schema, Query(db, "SELECT sql FROM sqlite_master ORDER BY name"));
            Assert.Equal(users, Query(db, "SELECT Account, Password, UserName, IsDeleted FROM User"));
        }
    }
}
