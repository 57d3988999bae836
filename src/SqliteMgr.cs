/*
 * Wraps a SimpleSQLManager for queries and statements, and caches one SqliteTable wrapper per
 * table name. Dispose disposes the cached wrappers before closing the database.
 */
using SimpleSQL;
using LuaInterface;
using System;
using System.Collections.Generic;

public class SqliteMgr
{
    [NoToLua]
    public SimpleSQLManager sqlite;
    Dictionary<string, object> tables;
    public SqliteMgr(SimpleSQLManager sql)
    {
        Instance = this;
        sqlite = sql;
        tables = new Dictionary<string, object>();
        Debugger.Log("Database start");
    }

    public static SqliteMgr Instance { get; private set; }

    public void Dispose()
    {
        Instance = null;

        foreach (var obj in tables)
        {
            IDisposable dis = obj.Value as IDisposable;
            dis.Dispose();
        }
        tables.Clear();

        if (sqlite)
        {
            sqlite.Close();
            sqlite = null;
            Debugger.Log("Database destroy");
        }
    }
    public SqliteTable<T> GetTable<T>(string tableName) where T : new()
    {
        SqliteTable<T> table = null;

        object value = null;
        // A cached name requested with a different T yields null from the cast instead of a new
        // table.
        if (tables.TryGetValue(tableName, out value))
        {
            table = value as SqliteTable<T>;
        }
        else
        {
            table = new SqliteTable<T>(tableName, sqlite);
            tables.Add(tableName, table);
        }
        return table;
    }
    public List<T> Query<T>(string sql) where T : new()
    {
        return sqlite.Query<T>(sql);
    }
    public T QueryFirst<T>(string sql) where T : new()
    {
        bool exist = false;
        T value = sqlite.QueryFirstRecord<T>(out exist, sql);
        // No matching record is logged as an error and returned as default(T), for example null
        // for a class type.
        if (!exist)
        {
            Debugger.LogError("Execute sql failed: " + sql);
            return default(T);
        }

        return value;
    }
    public int Execute(string sql, params object[] args)
    {
        return sqlite.Execute(sql, args);
    }
}
