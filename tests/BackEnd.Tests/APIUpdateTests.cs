/*
 * Checks APIUpdate.aspx's five master lists, states, cities, branches, vendors and items, against
 * the stub's data and the database, on top of the shared PageTests checks. Each theory row pairs a
 * fetch button with its save container or save button, and the expected values come from the
 * stub's data file. Saves are checked by counting rows whose UpdatedBy is 7, the employee id that
 * Browser.SignIn posts by default.
 */
namespace BackEnd.Tests;

public class APIUpdateTests : PageTests
{
    /// <summary>
    /// The five tables the timer saves into; branches land in OfficeMaster.
    /// </summary>
    static readonly string[] Tables = ["StateMaster", "CityMaster", "OfficeMaster", "VendorMaster", "ItemMaster"];

    protected override string Page => "APIUpdate.aspx";
    /// <summary>
    /// StateMaster is the stub list behind btnStateMaster, which the shared grid-paging and
    /// service-error tests rewrite or remove.
    /// </summary>
    protected override (string, string) Fetch => ("btnStateMaster", "StateMasterList");
    protected override string[] SaveContainers => ["htmlSaveStateMaster", "htmlSaveCityMaster", "htmlBranchMasterSave", "htmlVendorMasterSave", "htmlItemMasterSave"];

    /// <summary>
    /// Rows are split by | and cells by commas; no id column is expected in the grid.
    /// </summary>
    [Theory]
    [InlineData("btnStateMaster", "htmlSaveStateMaster", "StateName", "Gujarat|Maharashtra|Rajasthan")]
    [InlineData("btnCityMaster", "htmlSaveCityMaster", "CityName,StateId", "Ahmedabad,32|Surat,32")]
    [InlineData("btnBranchMaster", "htmlBranchMasterSave", "BranchName,CityName", "Ahmedabad Office,Ahmedabad|Surat Office,Surat")]
    [InlineData("btnVendorMaster", "htmlVendorMasterSave", "VendorName,CityName", "Shree Traders,Ahmedabad|Deccan Supplies,Pune")]
    [InlineData("btnItemMaster", "htmlItemMasterSave", "ItemName", "Fire Extinguisher 4 kg|Smoke Detector|Hose Reel")]
    public Task FetchShowsTheListWithoutItsIdAndOnlyItsSaveButton(string fetch, string save, string header, string rows) =>
        AssertFetchShows(fetch, save, header, rows);

    [Theory]
    [InlineData("btnStateMaster", "btnSaveStateMaster", "StateMaster", "StateId", 32, 3)]
    [InlineData("btnCityMaster", "btnSaveCityMaster", "CityMaster", "CityId", 101, 2)]
    [InlineData("btnBranchMaster", "btnSaveBranchMaster", "OfficeMaster", "BranchId", 1, 2)]
    [InlineData("btnVendorMaster", "btnSaveVendorMaster", "VendorMaster", "VendorId", 11, 2)]
    [InlineData("btnItemMaster", "btnSaveItemMaster", "ItemMaster", "ItemId", 21, 3)]
    public async Task SaveStoresTheListUnderTheEmployeeAndUpdatesRowsWithTheSameId(string fetch, string save, string table, string id, int storedId, int count)
    {
        // Seeds one row with an id the stub also returns and UpdatedBy 0: for states, StateId 32
        // plus three saved states gives 3 rows, not 4, all with UpdatedBy 7.
        Db.Run($"DELETE FROM {table}; INSERT INTO {table} ({id}, UpdatedBy) VALUES ({storedId}, 0)");
        await FetchAndSave(fetch, save);
        Assert.Equal(count, Db.Count(table));
        Assert.Equal(count, Db.Count(table, "UpdatedBy = 7"));
    }

    [Fact]
    public async Task TimerAtZeroSavesAllFiveLists()
    {
        // Empties all five tables in one statement, so any row with UpdatedBy 7 afterwards came
        // from the timer's save.
        Db.Run(string.Concat(Tables.Select(table => $"DELETE FROM {table};")));
        using var browser = await SignedIn();
        await RunDownTheTimer(browser);
        Assert.All(Tables, table => Assert.NotEqual(0, Db.Count(table, "UpdatedBy = 7")));
    }

    [Fact]
    public async Task RefreshSavesTheBranches()
    {
        Db.Run("DELETE FROM OfficeMaster");
        using var browser = await SignedIn();
        await browser.Click("btnRefresh");
        Assert.Equal(2, Db.Count("OfficeMaster", "UpdatedBy = 7"));
    }
}
