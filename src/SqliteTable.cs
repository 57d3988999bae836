/*
 * Wraps one table of a SimpleSQL database as rows mapped to T. The indexer fetches a row by id
 * with a parameterized query and caches the result per id, including a lookup that found nothing.
 * Each id therefore hits the database at most once. Query runs any SQL without caching. Dispose
 * empties the cache and drops the manager.
 */
using System;
using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// 配置表：按id读一行（参数化查询，没有则为null），或执行查询。
/// </summary>
public class SqliteTable<T> : IDisposable where T : new()
{
    string tableName;
    SimpleSQLManager sql;
    Dictionary<int, T> rows = new Dictionary<int, T>();

    public SqliteTable(string tableName, SimpleSQLManager sql)
    {
        this.tableName = tableName;
        this.sql = sql;
    }

    public T this[int key]
    {
        get
        {
            T row;
            if (!rows.TryGetValue(key, out row))
            {
                bool exists;
                row = sql.QueryFirstRecord<T>(out exists, "SELECT * FROM " + tableName + " WHERE id = ?", key);
                // Add cannot collide here, because TryGetValue has just failed for this key.
                rows.Add(key, row);
            }
            return row;
        }
    }

    public List<T> Query(string query)
    {
        return sql.Query<T>(query);
    }

    public void Dispose()
    {
        rows.Clear();
        // After this, uncached lookups and Query have no manager to use.
        sql = null;
    }
}
