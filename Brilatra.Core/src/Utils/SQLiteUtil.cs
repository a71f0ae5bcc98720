using Brilatra.Core.Extensions;
using IdGen;
using Microsoft.Data.Sqlite;
using NLog;
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using System.Linq;
using Brilatra.Core.SolraraEntity;
using System.Text;
using System.Windows;

namespace Brilatra.Core.Utils
{
    /// <summary>
    /// Static helpers only; AppSession.ApplicationDataPath must be set before Init, because
    /// Path.Combine throws on a null path.
    /// </summary>
    public class SQLiteUtil
    {
        /// <summary>
        /// 检查更新本地数据库数据
        /// </summary>
        public static void Init()
        {
            //检查应用数据目录是否存在，不存在则创建
            string targetPath = AppSession.ApplicationDataPath;
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            //判断数据库文件是否存在，不存在则复制
            string filePath = Path.Combine(targetPath, AppConstant.DBName);
            // Only a missing file triggers the copy, so an existing database keeps its data and
            // reaches newer schemas through UpgradeDatabase rather than being replaced.
            if (!File.Exists(filePath))
            {
                // The template database is copied from the program's folder, wherever the program
                // is started from.
                FileUtil.CopyToFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppConstant.DBName), targetPath);
            }

            //检查系统表数据（数据优化/表结构更新）
            UpgradeDatabase();
        }
        /// <summary>
        /// 升级数据库
        /// </summary>
        private static void UpgradeDatabase()
        {
            //连接字符串
            string fileName = Path.Combine(AppSession.ApplicationDataPath, AppConstant.DBName);
            // Only the data source is given, so Microsoft.Data.Sqlite uses its default
            // ReadWriteCreate mode and creates an empty file if none exists. The checks below then
            // run against a database with no tables and fail.
            string connString = @"Data Source=" + fileName;

            // Any failure stops the remaining upgrade steps and is written to the run log.
            try
            {
                // The using block disposes the connection after the last step, or when an
                // exception leaves the block.
                using (var conn = new SqliteConnection(connString))
                {
                    //打开数据库连接
                    conn.Open();
                    //检查表索引及创建
                    AddIndexByDiagnosisInfo(conn);
                    //检查验配记录表语言字段
                    CheckLocaleField_DiagnosisInfo(conn);
                    //检查数据分析表字段
                    CheckTable_HisInfo(conn);
                    //检查定制选项表，如果没有则新建并创建索引
                    CreateTable_AccessoryOptions(conn);
                    //CustomerInfo客户信息表添加字段
                    AddFormulaColumnToCustomerInfo(conn);
                    //登录账号创建
                    //目前只有初始化保存数据库后，执行SQL语句添加账号
                    //这里主要是针对每次增加新账户时需要创建账户
                    AddLoginData(conn);

                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so Init returns normally even when the upgrade stopped
                // partway.
                LogManager.GetCurrentClassLogger().Error(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// 检查验配记录表索引
        /// </summary>
        /// <param name="conn"></param>
        private static void AddIndexByDiagnosisInfo(SqliteConnection conn)
        {
            bool isExist = false;
            // The whole sqlite_master row is selected, but only whether any row comes back is
            // used.
            string createIndexSql = "SELECT * FROM sqlite_master WHERE type='index' AND name=\"diagnosis-idx-customer\"";
            using (SqliteCommand cmd = new SqliteCommand(createIndexSql, conn))
            {
                var count = cmd.ExecuteScalar();
                // ExecuteScalar returns the first column of the first row, or null when the index
                // is absent.
                isExist = !(count == null || DBNull.Value.Equals(count));
            }
            if (!isExist)
            {
                // The index columns run CreateDate first, then CustomerId.
                string strSql = "CREATE INDEX \"diagnosis-idx-customer\" ON \"DiagnosisInfo\"(\"CreateDate\" ASC, \"CustomerId\" ASC)";
                using (SqliteCommand cmd = new SqliteCommand(strSql, conn))
                {
                    cmd.ExecuteNonQuery();
                    Console.WriteLine("验配记录表，索引创建成功！");
                }
            }
        }

        /// <summary>
        /// 检验验配记录表是否存在区域设置字段
        /// </summary>
        /// <param name="conn"></param>
        private static void CheckLocaleField_DiagnosisInfo(SqliteConnection conn)
        {
            //期待状态：表中需要存在的字段
            string[] fieldNames = new string[] { "Locale", };
            //创建一个列表，用于存储已有的列名
            List<string> columnNames = new List<string>();
            //执行表格信息查询的Sql
            using (var command = new SqliteCommand("PRAGMA table_info(DiagnosisInfo)", conn))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columnNames.Add(reader.GetString(1)); // 列名在第二列(索引1)
                    }
                }
            }
            //创建一个字符串构造器来构建更新sql
            var sqlBuilder = new System.Text.StringBuilder();
            foreach (var fieldName in fieldNames)
            {
                // List.Contains compares by exact, case-sensitive text.
                if (!columnNames.Contains(fieldName))
                {
                    // The default fills existing rows, so older fitting records read as zh-CN.
                    sqlBuilder.Append($"ALTER TABLE DiagnosisInfo ADD COLUMN {fieldName}"
                    + $" TEXT DEFAULT \"zh-CN\"; ");
                }
            }
            // An empty builder means every expected column is already present, and no command is
            // run.
            if (sqlBuilder.Length > 0)
            {
                using (var command = new SqliteCommand(sqlBuilder.ToString(), conn))
                {
                    command.ExecuteNonQuery();
                    Console.WriteLine("更新成功！");
                }
            }
        }

        /// <summary>
        /// 检查数据分析记录表字段
        /// 1.2.0.33 版本更新中添加字段
        /// </summary>
        /// <param name="conn"></param>
        private static void CheckTable_HisInfo(SqliteConnection conn)
        {
            //期待数据分析记录表中存在的字段
            string[] fieldNames = new string[] {"DiagnosisId", "ModelID", "Model", "SerialNumber", "GlobalParameter", "HearingData", "ProgramData"};
            //创建一个列表，用于存储已有的列名
            List<string> columnNames = new List<string>();
            //执行表格信息查询的Sql
            using (var command = new SqliteCommand("PRAGMA table_info(HisInfo)", conn))
            {
                // Same column scan as for DiagnosisInfo, here on HisInfo.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columnNames.Add(reader.GetString(1)); // 列名在第二列(索引1)
                    }
                }
            }
            //创建一个字符串构造器来构建更新sql
            var sqlBuilder = new System.Text.StringBuilder();
            // Example: if HisInfo has only DiagnosisId and Model, the batch adds ModelID as
            // INTEGER, then SerialNumber, GlobalParameter, HearingData and ProgramData as TEXT.
            foreach (var fieldName in fieldNames)
            {
                if (!columnNames.Contains(fieldName))
                {
                    if (fieldName.Equals("ModelID"))
                    {
                        // ModelID is the only integer column; all other missing columns are added
                        // as TEXT.
                        sqlBuilder.Append($"ALTER TABLE HisInfo ADD COLUMN {fieldName}"
                        + $" INTEGER; ");
                    }
                    else
                    {
                        sqlBuilder.Append($"ALTER TABLE HisInfo ADD COLUMN {fieldName}"
                        + $" TEXT; ");
                    }

                }
            }
            if (sqlBuilder.Length > 0)
            {
                // Several ALTER statements joined with semicolons run in one command.
                using (var command = new SqliteCommand(sqlBuilder.ToString(), conn))
                {
                    command.ExecuteNonQuery();
                    Console.WriteLine("更新成功！");
                }
            }
        }

        /// <summary>
        ///  检查定制选项表，如果不存在则新建表结构
        /// </summary>
        /// <param name="conn"></param>
        public static void CreateTable_AccessoryOptions(SqliteConnection conn)
        {
            // The empty catch below hides any failure in creating the table or its index, and
            // UpgradeDatabase moves on to the next step.
            try
            {
                // IF NOT EXISTS lets this run on every start; the success message prints even when
                // the table was already there.
                using (SqliteCommand cmd = new SqliteCommand("CREATE TABLE IF NOT EXISTS DiagnosisAccessoryOptions (\r\n                Id TEXT NOT NULL,\r\n                DiagnosisId  TEXT,\r\n                HisId TEXT,\r\n                DutSide  varchar(10),\r\n                AidType  varchar(10),\r\n                AccessoryConnectionType  varchar(40),\r\n                Earpiece  varchar(20),\r\n                VentType  varchar(20),\r\n                VentLength  varchar(10),\r\n                DamperInHook  varchar(20),\r\n                TipType  varchar(20),\r\n                TipSize  varchar(20),\r\n                FittingDepth  varchar(20),\r\n                TubingType  varchar(20),\r\n                SoundBoreType  varchar(20),\r\n                CreateDate  TEXT,\r\n                CreateUserId  TEXT,\r\n                CreateUserName  TEXT,\r\n                UpdateDate  TEXT,\r\n                UpdateUserId  TEXT,\r\n                UpdateUserName  TEXT,\r\n                IsDeleted  INTEGER NOT NULL DEFAULT 0,\r\n                PRIMARY KEY (Id ASC)\r\n                );\r\n            ", conn))
                {
                    cmd.ExecuteNonQuery();
                    Console.WriteLine("定制选项表：创建成功！");
                }

                //检查索引
                bool isExist = false;
                // Same existence check as for the DiagnosisInfo index, here for idx-diag-id.
                using (var command = new SqliteCommand("SELECT * FROM sqlite_master WHERE type='index' AND name=\"idx-diag-id\"", conn))
                {
                    var count = command.ExecuteScalar();
                    isExist = !(count == null || DBNull.Value.Equals(count));
                }
                if (!isExist)
                {
                    // With DiagnosisId first, SQLite can use this index for queries that filter on
                    // DiagnosisId alone or on DiagnosisId with DutSide.
                    using (var command = new SqliteCommand("CREATE INDEX \"idx-diag-id\" ON \"DiagnosisAccessoryOptions\" (\"DiagnosisId\" ASC, \"DutSide\" ASC);", conn))
                    {
                        command.ExecuteNonQuery();
                        Console.WriteLine("定制选项表：索引创建成功！");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 为客户信息添加Formula字段，默认值为:NAL_NL2_Tonal
        /// </summary>
        /// <param name="conn"></param>
        public static void AddFormulaColumnToCustomerInfo(SqliteConnection conn)
        {
            // SQLite has no ADD COLUMN IF NOT EXISTS; once the column exists this throws and the
            // error is swallowed, which makes the call repeatable.
            using (var command = new SqliteCommand("ALTER TABLE CustomerInfo ADD Formula TEXT DEFAULT 'NAL_NL2_Tonal';", conn))
            {
                try
                {
                    // Any other failure, such as a missing CustomerInfo table, is swallowed in the
                    // same way.
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Takes a connection that is already open and leaves it open. The caller disposes it.
        /// </summary>
        public static void AddLoginData(SqliteConnection conn)
        {
            string strSql = "select * FROM User WHERE Account='mdzh';";
            bool isExist = false;
            try
            {
                using (var command = new SqliteCommand(strSql, conn))
                {
                    // ExecuteScalar returns the Id column of the first matching row.
                    var count = command.ExecuteScalar();
                    // The login is added only when no row with this account exists, so running
                    // again never duplicates it.
                    isExist = !(count == null || DBNull.Value.Equals(count));
                }
                //创建数据
                if (!isExist)
                {
                    string password = "123456";
                    using (var command = new SqliteCommand("INSERT  INTO User (Id,Account,Password,UserName,PhoneNumber,CreateDate,UpdateDate,IsDeleted)" +
                                        "VALUES(@Id,'mdzh',@Password,'门店账号',null,@CreateDate,@UpdateDate,0)", conn))
                    {
                        // The Id comes from IdTool.NewId and is stored as its string form in a
                        // text column.
                        command.Parameters.AddWithValue("@Id", IdTool.NewId().ToString());
                        // Stored as the MD5 hash from GetMD5, so the login check must compare
                        // hashed values.
                        command.Parameters.AddWithValue("@Password", password.GetMD5());
                        // Dates are local time in yyyy-MM-dd HH:mm:ss, which sorts in time order
                        // as plain text. Create and update times come from two separate
                        // DateTime.Now calls, so they can differ slightly.
                        command.Parameters.AddWithValue("@CreateDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        command.Parameters.AddWithValue("@UpdateDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        // If the insert fails, the empty catch below hides the error and the
                        // account stays absent until the next start tries again.
                        command.ExecuteNonQuery();
                        Console.WriteLine("用户表：用户数据创建成功！");
                    }
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
