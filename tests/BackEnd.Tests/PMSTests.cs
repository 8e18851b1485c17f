/*
 * Checks API_PMS_APIUpdate.aspx's pending orders and customer addresses over the shared PageTests
 * checks. The addresses follow the CPS codes in PMSJobOrderMaster, which JobOrderCodes seeds, so
 * those tests set that table first and then compare grid rows or saved row counts.
 */
namespace BackEnd.Tests;

public class PMSTests : PageTests
{
    protected override string Page => "API_PMS_APIUpdate.aspx";
    /// <summary>
    /// Get_System_Pending_Order is the stub list behind the pending-order button.
    /// </summary>
    protected override (string, string) Fetch => ("btnPendingOrder", "Get_System_Pending_Order");
    protected override string[] SaveContainers => ["htmlSavePendingOrder", "htmlSaveCustomerAddress"];

    /// <summary>Puts these CPS codes into PMSJobOrderMaster, as the company's other modules do.</summary>
    static void JobOrderCodes(string values) =>
        Db.Run("DELETE FROM PMSJobOrderMaster;" + (values == "" ? "" : $"INSERT INTO PMSJobOrderMaster (CPSCode) VALUES {values}"));

    [Fact]
    public Task PendingOrdersFetchShowsTheListWithoutItsIdAndOnlyItsSaveButton() =>
        AssertFetchShows("btnPendingOrder", "htmlSavePendingOrder", "OrderNo,CPSCode,CustomerName",
            "PO-1001,CPS01,Acme Textiles|PO-1002,CPS02,Navrang Mills");

    [Fact]
    public async Task SavingPendingOrdersStoresThemUnderTheEmployeeAndUpdatesRowsWithTheSameId()
    {
        // OrderId 1001 is seeded, so saving PO-1001 and PO-1002 updates one row and inserts one,
        // leaving 2.
        Db.Run("DELETE FROM PendingOrder; INSERT INTO PendingOrder (OrderId, UpdatedBy) VALUES (1001, 0)");
        await FetchAndSave("btnPendingOrder", "btnSavePendingOrder");
        Assert.Equal(2, Db.Count("PendingOrder"));
        Assert.Equal(2, Db.Count("PendingOrder", "UpdatedBy = 7"));
    }

    [Fact]
    public Task AddressFetchShowsEveryJobOrderCodesAddresses()
    {
        // CPS02 is inserted twice and out of order, yet the grid lists CPS01's two addresses
        // before CPS02's one, each once.
        JobOrderCodes("('CPS02'), ('CPS01'), ('CPS02')");
        return AssertFetchShows("btnCustomerAddress", "htmlSaveCustomerAddress", "CPSCode,Address,CityName",
            "CPS01,12 Ring Road,Surat|CPS01,4 Station Road,Surat|CPS02,7 Mill Compound,Ahmedabad");
    }

    [Fact]
    public async Task AddressFetchWithNoJobOrderCodesKeepsTheGridAndShowsItsSaveButton()
    {
        // With no codes, the address fetch leaves the pending-order rows in the grid, yet the
        // address save container is the one shown.
        JobOrderCodes("");
        using var browser = await SignedIn();
        await browser.Click("btnPendingOrder");
        var rows = browser.Rows("grdMasterView");
        await browser.Click("btnCustomerAddress");
        Assert.Equal(rows, browser.Rows("grdMasterView"));
        Assert.Equal(["htmlSaveCustomerAddress"], SaveContainers.Where(browser.Shows));
    }

    [Fact]
    public async Task SavingAddressesStoresEveryJobOrderCodesAddresses()
    {
        JobOrderCodes("('CPS01'), ('CPS02')");
        // AddressId 501 is seeded so that one of the three saved addresses updates it rather than
        // adding a fourth row.
        Db.Run("DELETE FROM CustomerAddress; INSERT INTO CustomerAddress (AddressId, UpdatedBy) VALUES (501, 0)");
        await FetchAndSave("btnCustomerAddress", "btnSaveCustomerAddress");
        Assert.Equal(3, Db.Count("CustomerAddress"));
        Assert.Equal(3, Db.Count("CustomerAddress", "UpdatedBy = 7"));
    }

    [Fact]
    public async Task TimerAtZeroSavesPendingOrdersAndAddresses()
    {
        // Only CPS01 is seeded, and its two addresses in the stub data give the 2 saved rows.
        JobOrderCodes("('CPS01')");
        Db.Run("DELETE FROM PendingOrder; DELETE FROM CustomerAddress");
        using var browser = await SignedIn();
        await RunDownTheTimer(browser);
        Assert.Equal(2, Db.Count("PendingOrder", "UpdatedBy = 7"));
        Assert.Equal(2, Db.Count("CustomerAddress", "UpdatedBy = 7"));
    }
}
