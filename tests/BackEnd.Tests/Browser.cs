using System.Net;
using System.Text.RegularExpressions;

// The tests read and write the same tables and stub data, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests;

/// <summary>
/// Uses the started site as a browser does: opens a page, then posts its form back with the
/// hidden fields and text boxes it holds, plus the clicked button or event target.
/// </summary>
public sealed class Browser : IDisposable
{
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };

    public string Html { get; private set; } = "";
    public Uri Address { get; private set; } = new("http://127.0.0.1:8080/");

    public async Task Open(string page) => await Read(await client.GetAsync(page));

    /// <summary>Posts the form back; fields given here replace the page's own.</summary>
    public async Task Post(params (string Name, string Value)[] fields)
    {
        var form = Regex.Matches(Html, "<input [^>]*>").Select(input => input.Value)
            .Where(input => Attribute(input, "type") is "hidden" or "text")
            .ToDictionary(input => Attribute(input, "name"), input => Attribute(input, "value"));
        foreach (var (name, value) in fields)
        {
            form[name] = value;
        }
        await Read(await client.PostAsync(Address, new FormUrlEncodedContent(form)));
    }

    public Task Click(string button) => Post((button, "x"));

    public async Task SignIn(string company = "Fire Safety Ltd", string employeeId = "7")
    {
        await Open("LogIn.aspx");
        await Post(("txtCompanyName", company), ("txtEmployeeID", employeeId), ("btnLogIn", "Log In"));
    }

    /// <summary>The text of the element with this id, tags removed.</summary>
    public string Text(string id)
    {
        var match = Regex.Match(Html, $"<(\\w+)[^>]* id=\"{id}\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
        return match.Success ? WebUtility.HtmlDecode(Regex.Replace(match.Groups[2].Value, "<[^>]*>", "")).Trim() : "";
    }

    /// <summary>The cells of each row of the table with this id, header first.</summary>
    public List<string[]> Rows(string id)
    {
        var table = Regex.Match(Html, $"<table[^>]* id=\"{id}\".*?</table>", RegexOptions.Singleline).Value;
        return Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline)
            .Select(row => Regex.Matches(row.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline)
                .Select(cell => WebUtility.HtmlDecode(cell.Groups[1].Value).Trim()).ToArray())
            .ToList();
    }

    /// <summary>The value of the input with this id.</summary>
    public string Value(string id) => Attribute(Regex.Match(Html, $"<input [^>]*id=\"{id}\"[^>]*>").Value, "value");

    public bool Shows(string id) => Html.Contains($"id=\"{id}\"");

    async Task Read(HttpResponseMessage response)
    {
        Html = await response.Content.ReadAsStringAsync();
        Address = response.RequestMessage!.RequestUri!;
    }

    static string Attribute(string tag, string name)
    {
        var match = Regex.Match(tag, $" {name}=\"([^\"]*)\"");
        return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : "";
    }

    public void Dispose() => client.Dispose();
}
