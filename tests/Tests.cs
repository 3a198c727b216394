/*
 * xUnit tests drive SQLitePlugin as the page would, each on a fresh temporary database file, with
 * Recorder callbacks capturing what the success and error callbacks receive; a final test checks
 * PrintLabelModel's 40x30 preset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CefSharp;
using lanrilin.Browser;
using PrintCore;
using Xunit;

public class Tests
{
    /// <summary>
    /// Collects every argument passed to each ExecuteAsync call, in order.
    /// </summary>
    class Recorder : IJavascriptCallback
    {
        public List<object> Values = new List<object>();
        public Task<JavascriptResponse> ExecuteAsync(params object[] parms)
        {
            Values.AddRange(parms);
            return Task.FromResult(new JavascriptResponse());
        }
        public void Dispose() { }
    }

    /// <summary>
    /// GetTempFileName creates an empty file, which SQLite opens as a new empty database.
    /// </summary>
    static SQLitePlugin Open()
    {
        SQLitePlugin plugin = new SQLitePlugin();
        plugin.OpenDatabase(Path.GetTempFileName());
        return plugin;
    }

    [Fact]
    public async Task ExecuteSqlThenQueryReturnsRowsAsJson()
    {
        SQLitePlugin plugin = Open();
        Recorder done = new Recorder(), rows = new Recorder();
        await plugin.ExecuteSql("create table goods(name text, price real)");
        await plugin.ExecuteSql("insert into goods values('tea', 3.5)", done);
        string json = await plugin.ExecuteQuery("select * from goods", rows);
        // The insert's success callback gets the affected row count, while the query's gets the
        // same JSON string the task returns.
        Assert.Equal(new object[] { 1 }, done.Values);
        Assert.Equal("[{\"name\":\"tea\",\"price\":3.5}]", json);
        Assert.Equal(new object[] { json }, rows.Values);
    }

    [Fact]
    public async Task BadQueryOrSqlReachesErrorCallbackAndFaults()
    {
        Recorder error = new Recorder();
        await Assert.ThrowsAnyAsync<Exception>(() => Open().ExecuteQuery("select * from missing", null, error));
        await Assert.ThrowsAnyAsync<Exception>(() => Open().ExecuteSql("insert into missing values(1)", null, error));
        // Each error reaches the callback as a JSON string with a numeric code and a message
        // naming the missing table.
        Assert.All(error.Values, value => Assert.Matches("^{\"code\":\"-?\\d+\",\"message\":\".*missing.*\"}$", (string)value));
        Assert.Equal(2, error.Values.Count);
    }

    [Fact]
    public async Task BatchRunsAllOrNothing()
    {
        SQLitePlugin plugin = Open();
        Recorder error = new Recorder();
        // Splitting on semicolons must respect quotes: '2;3' stays one value, and the batch yields
        // 1.
        Assert.Equal(1, await plugin.ExecuteSqlBatch_sqls("create table t(a); insert into t values(1); insert into t values('2;3');"));
        // The second statement fails, so the rollback also undoes inserting 3, leaving the count
        // at 2 below.
        await Assert.ThrowsAnyAsync<Exception>(() => plugin.ExecuteSqlBatch_sqls("insert into t values(3); insert into nope values(4)", null, error));
        Assert.Single(error.Values);
        Assert.Equal("[{\"n\":2}]", await plugin.ExecuteQuery("select count(*) n from t"));
        // A whitespace-only batch still reports 1.
        Assert.Equal(1, await plugin.ExecuteSqlBatch_sqls("  "));
    }

    [Fact]
    public async Task SynchronousBatchRestoresFullSync()
    {
        SQLitePlugin plugin = Open();
        Assert.Equal(1, await plugin.ExecuteSqlBatchSynchronous_sqls("create table t(a); insert into t values(1)"));
        Assert.Equal("[{\"a\":1}]", await plugin.ExecuteQuery("select a from t"));
        // 2 is SQLite's FULL level, expected back after the batch.
        Assert.Equal("[{\"synchronous\":2}]", await plugin.ExecuteQuery("PRAGMA synchronous"));
    }

    [Fact]
    public async Task PasswordEncryptsTheFile()
    {
        string file = Path.GetTempFileName();
        SQLitePlugin plugin = new SQLitePlugin();
        plugin.OpenDatabase(file, "one");
        await plugin.ExecuteSql("create table t(a)");
        plugin.OpenDatabase(file, "two");
        // The wrong password must fail to read the encrypted file; reopening with the right one
        // shows the table, still empty.
        await Assert.ThrowsAnyAsync<Exception>(() => plugin.ExecuteQuery("select * from t"));
        plugin.OpenDatabase(file, "one");
        Assert.Equal("[]", await plugin.ExecuteQuery("select * from t"));
    }

    [Fact]
    public void SetModel40AppliesPresetAndKeepsContents()
    {
        PrintLabelModel model = new PrintLabelModel { printname = "P", Width = 1, Height = 2, Landscape = true, Offset = 3, Image_Width = 4, Image_Height = 5 };
        model.items.Add(new PrintLabelItem { name = "tea" });
        model.setModel_40();
        // The preset overwrites orientation, size, image size, font size and offset, but leaves
        // the printer name and items alone.
        Assert.Equal(new object[] { false, 40.0, 30.0, 170, 55, FontSize.Small, 0f, "P", "tea" },
            new object[] { model.Landscape, model.Width, model.Height, model.Image_Width, model.Image_Height, model.DefaultSize, model.Offset, model.printname, model.items[0].name });
    }
}
