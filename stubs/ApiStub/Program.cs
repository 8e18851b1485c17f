// Stand-in for the three outside REST services that the pages call (CCP MasterInfo, EMS and PMS).
// Web.config's defaultProxy sends the pages' requests here. Each list is read from the data file
// (--data, default stubs/ApiStub/data.json) on every request, so edits to it show at once.
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var dataPath = app.Configuration["data"] ?? "stubs/ApiStub/data.json";

static string Key(string name) => name.Replace("_", "").ToLowerInvariant();

app.MapGet("/{**path}", (string path, HttpRequest request) =>
{
    var lists = JsonNode.Parse(File.ReadAllText(dataPath))!.AsObject();
    var name = path.Split('/').Last();
    if (!lists.ContainsKey(name))
    {
        return Results.NotFound();
    }
    // A query parameter other than tocken keeps the records whose field of the same name has its
    // value; "0" keeps them all.
    var filters = request.Query.Where(q => q.Key != "tocken" && q.Value != "0").ToList();
    var records = lists[name]?.AsArray().Where(record => filters.All(filter => record!.AsObject()
        .Any(field => Key(field.Key) == Key(filter.Key) && field.Value?.ToString() == filter.Value)));
    // Plain serializer options keep the names Status and Data as the services write them.
    return Results.Json(new { Status = true, Data = records }, new System.Text.Json.JsonSerializerOptions());
});

app.Run();
