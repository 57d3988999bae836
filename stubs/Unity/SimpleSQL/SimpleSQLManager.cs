// Stand-in for SimpleSQL's SimpleSQLManager: an in-memory SQLite database (via sqlite-net) filled from a SQL script.
using System.Collections.Generic;
using System.IO;
using SQLite;
using SQLitePCL;
using UnityEngine;

namespace SimpleSQL
{
    public class SimpleSQLManager : MonoBehaviour
    {
        public string databaseFile = "Data/config.sql"; // stands in for the database asset set in the inspector
        SQLiteConnection conn;

        void Awake()
        {
            // The database lives in memory and is rebuilt from a script on each Awake, whereas
            // SimpleSQL opens a database file on disk.
            conn = new SQLiteConnection(":memory:");
            string script = File.ReadAllText(Path.Combine(Engine.ResourcesPath, databaseFile));
            if (raw.sqlite3_exec(conn.Handle, script, out string error) != raw.SQLITE_OK)
                throw SQLiteException.New(SQLite3.Result.Error, databaseFile + ": " + error);
        }

        public List<T> Query<T>(string sql, params object[] args) where T : new() => conn.Query<T>(sql, args);

        public T QueryFirstRecord<T>(out bool recordExists, string sql, params object[] args) where T : new()
        {
            List<T> rows = conn.Query<T>(sql, args);
            recordExists = rows.Count > 0;
            return recordExists ? rows[0] : default;
        }

        public int Execute(string sql, params object[] args) => conn.Execute(sql, args);

        public void Close()
        {
            conn?.Close();
            conn = null;
        }

        void OnDestroy() { Close(); }
    }
}
