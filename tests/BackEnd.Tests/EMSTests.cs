/*
 * Checks API_EMS_APIUpdate.aspx's two reimbursement lists, heads and employee-wise heads, over the
 * shared PageTests checks. The tests seed ReimbursentHead or EmployeeWiseReimbursentHead directly,
 * fetch and save as employee 7, then count rows to see which were inserted, updated, activated or
 * left inactive.
 */
namespace BackEnd.Tests;

public class EMSTests : PageTests
{
    protected override string Page => "API_EMS_APIUpdate.aspx";
    /// <summary>
    /// REIMBURSEMENTHEAD is the stub list behind the heads button; the grid-paging and
    /// service-error tests rewrite or remove it.
    /// </summary>
    protected override (string, string) Fetch => ("btnReimbursentMaster", "REIMBURSEMENTHEAD");
    protected override string[] SaveContainers => ["htmlSaveReimbursentMaster", "htmlSaveEmpWiseReimbursentHead"];

    [Theory]
    [InlineData("btnReimbursentMaster", "htmlSaveReimbursentMaster", "HeadName", "Travel|Mobile")]
    [InlineData("btnEmpWiseReimbursentHead", "htmlSaveEmpWiseReimbursentHead", "EmployeeCode,HeadId,Amount", "E001,1,1500.50|E002,2,499")]
    public Task FetchShowsTheListWithoutItsIdAndOnlyItsSaveButton(string fetch, string save, string header, string rows) =>
        AssertFetchShows(fetch, save, header, rows);

    [Fact]
    public async Task SavingHeadsDeactivatesTheStoredOnesAndSavesTheServiceHeadsActive()
    {
        // Head 1 is stored inactive and head 99 active; afterwards the service's two heads are
        // active under employee 7, while head 99, which the service does not return, is inactive.
        Db.Run("DELETE FROM ReimbursentHead; INSERT INTO ReimbursentHead VALUES (1, 'Old travel', false, 0), (99, 'Canteen', true, 0)");
        await FetchAndSave("btnReimbursentMaster", "btnSaveReimbursentMaster");
        Assert.Equal(2, Db.Count("ReimbursentHead", "IsActive AND UpdatedBy = 7"));
        Assert.Equal(1, Db.Count("ReimbursentHead", "HeadId = 99 AND NOT IsActive"));
    }

    [Fact]
    public async Task AnAnswerWithNoDataDeactivatesNothing()
    {
        Db.Run("DELETE FROM ReimbursentHead; INSERT INTO ReimbursentHead VALUES (99, 'Canteen', true, 0)");
        // A null list makes the stub answer with Data null; the save still reports SUCCESS and
        // head 99 stays active, so deactivation is expected only when heads arrive.
        using var data = new StubData(lists => lists["REIMBURSEMENTHEAD"] = null);
        await FetchAndSave("btnReimbursentMaster", "btnSaveReimbursentMaster");
        Assert.Equal(1, Db.Count("ReimbursentHead", "IsActive"));
    }

    [Fact]
    public async Task SavingEmployeeWiseHeadsStoresThemUnderTheEmployeeAndUpdatesRowsWithTheSameId()
    {
        // Id 1 is stored with Amount 10 and then overwritten with the service's 1500.50, leaving 2
        // rows, not 3.
        Db.Run("DELETE FROM EmployeeWiseReimbursentHead; INSERT INTO EmployeeWiseReimbursentHead VALUES (1, 'E001', 1, 10, 0)");
        await FetchAndSave("btnEmpWiseReimbursentHead", "btnSaveEmpWiseReimbursentHead");
        Assert.Equal(2, Db.Count("EmployeeWiseReimbursentHead", "UpdatedBy = 7"));
        Assert.Equal(1, Db.Count("EmployeeWiseReimbursentHead", "Id = 1 AND Amount = 1500.50"));
    }

    [Fact]
    public async Task TimerAtZeroSavesHeadsAndEmployeeWiseHeads()
    {
        Db.Run("DELETE FROM ReimbursentHead; DELETE FROM EmployeeWiseReimbursentHead");
        using var browser = await SignedIn();
        await RunDownTheTimer(browser);
        Assert.Equal(2, Db.Count("ReimbursentHead", "UpdatedBy = 7"));
        Assert.Equal(2, Db.Count("EmployeeWiseReimbursentHead", "UpdatedBy = 7"));
    }
}
