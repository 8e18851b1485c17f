namespace BackEnd.Tests;

public class APIUpdateTests
{
    static readonly string[] Tables = ["StateMaster", "CityMaster", "OfficeMaster", "VendorMaster", "ItemMaster"];
    static readonly string[] SaveContainers = ["htmlSaveStateMaster", "htmlSaveCityMaster", "htmlBranchMasterSave", "htmlVendorMasterSave", "htmlItemMasterSave"];

    /// <summary>Signing in ends on this page.</summary>
    static async Task<Browser> SignedIn()
    {
        var browser = new Browser();
        await browser.SignIn();
        return browser;
    }

    [Fact]
    public async Task SendsVisitorsWithoutSessionToLogInAndShowsHeaderAndCountdown()
    {
        using var browser = new Browser();
        await browser.Open("APIUpdate.aspx");
        Assert.Equal("/LogIn.aspx", browser.Address.AbsolutePath);
        await browser.SignIn();
        Assert.Equal("/APIUpdate.aspx", browser.Address.AbsolutePath);
        Assert.Equal("FMS Management", browser.Text("lblheader"));
        Assert.Equal("30", browser.Text("lblTime"));
    }

    [Theory]
    [InlineData("btnStateMaster", "htmlSaveStateMaster", "StateName", "Gujarat|Maharashtra|Rajasthan")]
    [InlineData("btnCityMaster", "htmlSaveCityMaster", "CityName,StateId", "Ahmedabad,32|Surat,32")]
    [InlineData("btnBranchMaster", "htmlBranchMasterSave", "BranchName,CityName", "Ahmedabad Office,Ahmedabad|Surat Office,Surat")]
    [InlineData("btnVendorMaster", "htmlVendorMasterSave", "VendorName,CityName", "Shree Traders,Ahmedabad|Deccan Supplies,Pune")]
    [InlineData("btnItemMaster", "htmlItemMasterSave", "ItemName", "Fire Extinguisher 4 kg|Smoke Detector|Hose Reel")]
    public async Task FetchShowsTheListWithoutItsIdAndOnlyItsSaveButton(string fetch, string save, string header, string rows)
    {
        using var browser = await SignedIn();
        await browser.Click(fetch);
        var expected = new[] { header }.Concat(rows.Split('|')).Select(row => row.Split(','));
        Assert.Equal(expected, browser.Rows("grdMasterView"));
        Assert.Equal([save], SaveContainers.Where(browser.Shows));
    }

    [Theory]
    [InlineData("btnStateMaster", "btnSaveStateMaster", "StateMaster", "StateId", 32, 3)]
    [InlineData("btnCityMaster", "btnSaveCityMaster", "CityMaster", "CityId", 101, 2)]
    [InlineData("btnBranchMaster", "btnSaveBranchMaster", "OfficeMaster", "BranchId", 1, 2)]
    [InlineData("btnVendorMaster", "btnSaveVendorMaster", "VendorMaster", "VendorId", 11, 2)]
    [InlineData("btnItemMaster", "btnSaveItemMaster", "ItemMaster", "ItemId", 21, 3)]
    public async Task SaveStoresTheListUnderTheEmployeeAndUpdatesRowsWithTheSameId(string fetch, string save, string table, string id, int storedId, int count)
    {
        Db.Run($"DELETE FROM {table}; INSERT INTO {table} ({id}, UpdatedBy) VALUES ({storedId}, 0)");
        using var browser = await SignedIn();
        await browser.Click(fetch);
        await browser.Click(save);
        Assert.Equal("SUCCESS", browser.Text("MessageBox"));
        Assert.Equal(count, Db.Count(table));
        Assert.Equal(count, Db.Count(table, "UpdatedBy = 7"));
    }

    [Fact]
    public async Task TimerCountsDownAndAtZeroRestartsAndSavesAllFiveLists()
    {
        Db.Run(string.Concat(Tables.Select(table => $"DELETE FROM {table};")));
        using var browser = await SignedIn();
        await browser.Post(("__EVENTTARGET", "tm"));
        Assert.Equal("29", browser.Text("lblTime"));
        await browser.Post(("txtTime", "1"));
        await browser.Post(("__EVENTTARGET", "tm"));
        Assert.Equal("30", browser.Text("lblTime"));
        Assert.All(Tables, table => Assert.NotEqual(0, Db.Count(table, "UpdatedBy = 7")));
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
    public async Task RefreshRestartsTheCountdownAndSavesTheBranches()
    {
        Db.Run("DELETE FROM OfficeMaster");
        using var browser = await SignedIn();
        await browser.Post(("__EVENTTARGET", "tm"));
        await browser.Click("btnRefresh");
        Assert.Equal("30", browser.Text("lblTime"));
        Assert.Equal(2, Db.Count("OfficeMaster", "UpdatedBy = 7"));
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
        await browser.Click("btnStateMaster");
        await browser.Click("btnCancel");
        Assert.Empty(browser.Rows("grdMasterView"));
        Assert.DoesNotContain(SaveContainers, browser.Shows);
    }

    [Fact]
    public async Task ServiceErrorIsShownAndTheGridKept()
    {
        using var browser = await SignedIn();
        await browser.Click("btnStateMaster");
        using (new StubData(lists => lists.Remove("StateMasterList")))
        {
            await browser.Click("btnStateMaster");
        }
        Assert.Contains("404", browser.Text("MessageBox"));
        Assert.Equal(4, browser.Rows("grdMasterView").Count);
    }
}
