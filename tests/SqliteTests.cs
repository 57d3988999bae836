/*
 * Runs SqliteMgr end to end. Execute takes positional parameters and returns an affected-row
 * count. GetTable caches one table object per name and looks rows up by id, returning null for a
 * missing one. Query and QueryFirst map columns onto Row properties by name, and Dispose clears
 * the singleton and its connection.
 */
using Xunit;

public class SqliteTests
{
    /// <summary>
    /// Property names match the column names of T, which is how query results are mapped.
    /// </summary>
    public class Row
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    [Fact]
    public void TablesQueriesAndDispose()
    {
        GameHost.Start();
        SqliteMgr db = SqliteMgr.Instance;
        db.Execute("CREATE TABLE T (id INTEGER, name TEXT)");
        Assert.Equal(1, db.Execute("INSERT INTO T VALUES (?, ?)", 1, "a"));
        db.Execute("INSERT INTO T VALUES (?, ?)", 2, "b");

        SqliteTable<Row> table = db.GetTable<Row>("T");
        Assert.Same(table, db.GetTable<Row>("T"));
        Assert.Equal("b", table[2].name);
        Assert.Null(table[9]);
        Assert.Equal(new[] { "a", "b" }, db.Query<Row>("SELECT * FROM T ORDER BY id").ConvertAll(r => r.name));
        Assert.Equal("a", db.QueryFirst<Row>("SELECT * FROM T").name);
        Assert.Null(db.QueryFirst<Row>("SELECT * FROM T WHERE id = 9"));
        Assert.Contains("Execute sql failed", GameHost.Output.ToString());

        db.Dispose();
        Assert.Null(SqliteMgr.Instance);
        Assert.Null(db.sqlite);
    }
}
