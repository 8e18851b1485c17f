/*
 * Gives tests direct access to the site's PostgreSQL database and a temporary edit of the stub's
 * data file, which the stub rereads on each request.
 */
using System.Text.Json.Nodes;
using Npgsql;

namespace BackEnd.Tests;

/// <summary>The company database that the site writes to.</summary>
public static class Db
{
    public static object? Run(string sql)
    {
        using var connection = new NpgsqlConnection("Host=127.0.0.1;Database=backend;Username=backend;Password=backend");
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        // Returns the first column of the first row, or null when the statement returns no rows,
        // as for DELETE or INSERT.
        return command.ExecuteScalar();
    }

    /// <summary>
    /// count(*) comes back as a PostgreSQL bigint, hence the cast to long; where defaults to true
    /// to count every row.
    /// </summary>
    public static long Count(string table, string where = "true") => (long)Run($"SELECT count(*) FROM {table} WHERE {where}")!;
}

/// <summary>Edits the stub's copy of its data (STUB_DATA, set by run.sh) until disposed.</summary>
public sealed class StubData : IDisposable
{
    readonly string path = Environment.GetEnvironmentVariable("STUB_DATA") ?? throw new InvalidOperationException("STUB_DATA is not set: run the tests with run.sh test");
    readonly string original;

    public StubData(Action<JsonObject> edit)
    {
        original = File.ReadAllText(path);
        var lists = JsonNode.Parse(original)!.AsObject();
        edit(lists);
        File.WriteAllText(path, lists.ToJsonString());
    }

    /// <summary>
    /// Writing back the saved text undoes the edit before the next test, which reads the same file.
    /// </summary>
    public void Dispose() => File.WriteAllText(path, original);
}
