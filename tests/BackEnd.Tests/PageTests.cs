using System.Text.Json.Nodes;

namespace BackEnd.Tests;

/// <summary>
/// The jobs that every page's code file does alike, each run against that page: sign-in check,
/// header and countdown, the timer, Stop Timer, Refresh, the time box, Cancel, the grid's pages and
/// a service error.
/// </summary>
public abstract class PageTests
{
    protected abstract string Page { get; }
    protected abstract string[] SaveContainers { get; }
    /// <summary>A fetch button and the stub's list that it asks for.</summary>
    protected abstract (string Button, string List) Fetch { get; }

    protected async Task<Browser> SignedIn()
    {
        var browser = new Browser();
        await browser.SignIn();
        await browser.Open(Page);
        return browser;
    }

    protected static Task Tick(Browser browser) => browser.Post(("__EVENTTARGET", "tm"));

    /// <summary>Clicks a fetch button, then its save button, and expects SUCCESS.</summary>
    protected async Task FetchAndSave(string fetch, string save)
    {
        using var browser = await SignedIn();
        await browser.Click(fetch);
        await browser.Click(save);
        Assert.Equal("SUCCESS", browser.Text("MessageBox"));
    }

    /// <summary>
    /// Sets the countdown to 1 and ticks once, so that the page saves its lists and the countdown
    /// starts again at 1.
    /// </summary>
    protected static async Task RunDownTheTimer(Browser browser)
    {
        await browser.Post(("txtTime", "1"));
        await Tick(browser);
        Assert.Equal("1", browser.Text("lblTime"));
    }

    /// <summary>
    /// Clicks a fetch button and checks the grid, header first, with rows and cells split by | and
    /// commas, and that only the list's save button is shown.
    /// </summary>
    protected async Task AssertFetchShows(string fetch, string save, string header, string rows)
    {
        using var browser = await SignedIn();
        await browser.Click(fetch);
        var expected = new[] { header }.Concat(rows.Split('|')).Select(row => row.Split(','));
        Assert.Equal(expected, browser.Rows("grdMasterView"));
        Assert.Equal([save], SaveContainers.Where(browser.Shows));
    }

    [Fact]
    public async Task SendsVisitorsWithoutSessionToLogInAndShowsHeaderAndCountdown()
    {
        using var visitor = new Browser();
        await visitor.Open(Page);
        Assert.Equal("/LogIn.aspx", visitor.Address.AbsolutePath);
        using var browser = await SignedIn();
        Assert.Equal("/" + Page, browser.Address.AbsolutePath);
        Assert.Equal("FMS Management", browser.Text("lblheader"));
        Assert.Equal("30", browser.Text("lblTime"));
    }

    [Fact]
    public async Task TimerCountsDownOncePerTick()
    {
        using var browser = await SignedIn();
        await Tick(browser);
        await Tick(browser);
        Assert.Equal("28", browser.Text("lblTime"));
    }

    [Fact]
    public async Task StopTimerTogglesTheTimerAndItsCaption()
    {
        using var browser = await SignedIn();
        await browser.Click("btnStopTimer");
        Assert.Equal("Start Timer", browser.Value("btnStopTimer"));
        Assert.Contains("\"enabled\":false", browser.Html);
        await browser.Click("btnStopTimer");
        Assert.Equal("Stop Timer", browser.Value("btnStopTimer"));
        Assert.Contains("\"enabled\":true", browser.Html);
    }

    [Fact]
    public async Task RefreshRestartsTheCountdown()
    {
        using var browser = await SignedIn();
        await Tick(browser);
        await browser.Click("btnRefresh");
        Assert.Equal("30", browser.Text("lblTime"));
    }

    [Fact]
    public async Task TimeBoxSetsTheCountdownAndTextBecomes30()
    {
        using var browser = await SignedIn();
        await browser.Post(("txtTime", "45"));
        Assert.Equal("45", browser.Text("lblTime"));
        await browser.Post(("txtTime", "abc"));
        Assert.Equal("30", browser.Text("lblTime"));
        Assert.Equal("30", browser.Value("txtTime"));
    }

    [Fact]
    public async Task CancelEmptiesTheGridAndHidesEverySaveButton()
    {
        using var browser = await SignedIn();
        await browser.Click(Fetch.Button);
        Assert.NotEmpty(browser.Rows("grdMasterView"));
        await browser.Click("btnCancel");
        Assert.Empty(browser.Rows("grdMasterView"));
        Assert.DoesNotContain(SaveContainers, browser.Shows);
    }

    [Fact]
    public async Task GridPageLinkShowsThatPageOfTheFetchedList()
    {
        using var data = new StubData(lists =>
        {
            var record = lists[Fetch.List]![0]!.AsObject();
            lists[Fetch.List] = new JsonArray(Enumerable.Range(1, 11).Select(row =>
            {
                var copy = record.DeepClone().AsObject();
                copy[record.First().Key] = $"Row {row}";
                return (JsonNode)copy;
            }).ToArray());
        });
        using var browser = await SignedIn();
        await browser.Click(Fetch.Button);
        await browser.Post(("__EVENTTARGET", "grdMasterView"), ("__EVENTARGUMENT", "Page$2"));
        Assert.Equal("Row 11", browser.Rows("grdMasterView")[1][0]);
    }

    [Fact]
    public async Task ServiceErrorIsShownAndTheGridKept()
    {
        using var browser = await SignedIn();
        await browser.Click(Fetch.Button);
        var rows = browser.Rows("grdMasterView");
        using (new StubData(lists => lists.Remove(Fetch.List)))
        {
            await browser.Click(Fetch.Button);
        }
        Assert.Contains("404", browser.Text("MessageBox"));
        Assert.Equal(rows, browser.Rows("grdMasterView"));
    }
}
