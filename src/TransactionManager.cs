/*
 * Turns each fetched record into one PostgreSQL upsert through Helper.Execute, so saving the same
 * list twice leaves one row per id instead of failing on the key. Each method passes its values in
 * the order of @p0, @p1, ..., so the SQL placeholders and the argument list must change together.
 * Reimbursement heads need two steps in order: ReimbursentHeadDeactive first, then
 * SaveReimbursentMaster for each head.
 */
using CeaseFireLibrary;
using MiviVik;

/// <summary>
/// Saves the services' records into the company database: each save inserts the row, or updates
/// the row with the same id, with UpdatedBy set to the employee.
/// </summary>
public static class TransactionManager
{
    public static void SaveStateMaster(StateMaster state, int employeeId)
    {
        // ON CONFLICT (StateId) needs a unique index or key on StateId; @p1 and @p2 are reused in
        // the UPDATE so an existing row ends as an insert would.
        Save("INSERT INTO StateMaster (StateId, StateName, UpdatedBy) VALUES (@p0, @p1, @p2) " +
             "ON CONFLICT (StateId) DO UPDATE SET StateName = @p1, UpdatedBy = @p2",
             state.StateId, state.StateName, employeeId);
    }

    public static void SaveCityMaster(CityMaster city, int employeeId)
    {
        // An existing CityId keeps its row: the tests store CityId 101 first, and after saving two
        // cities the table holds 2 rows, not 3.
        Save("INSERT INTO CityMaster (CityId, CityName, StateId, UpdatedBy) VALUES (@p0, @p1, @p2, @p3) " +
             "ON CONFLICT (CityId) DO UPDATE SET CityName = @p1, StateId = @p2, UpdatedBy = @p3",
             city.CityId, city.CityName, city.StateId, employeeId);
    }

    public static void SaveOfficeMaster(Branch branch, int employeeId)
    {
        // Branches go into OfficeMaster, with the city stored by name rather than by an id.
        Save("INSERT INTO OfficeMaster (BranchId, BranchName, CityName, UpdatedBy) VALUES (@p0, @p1, @p2, @p3) " +
             "ON CONFLICT (BranchId) DO UPDATE SET BranchName = @p1, CityName = @p2, UpdatedBy = @p3",
             branch.BranchId, branch.BranchName, branch.CityName, employeeId);
    }

    public static void SaveVendorMaster(Vendor vendor, int employeeId)
    {
        Save("INSERT INTO VendorMaster (VendorId, VendorName, CityName, UpdatedBy) VALUES (@p0, @p1, @p2, @p3) " +
             "ON CONFLICT (VendorId) DO UPDATE SET VendorName = @p1, CityName = @p2, UpdatedBy = @p3",
             vendor.VendorId, vendor.VendorName, vendor.CityName, employeeId);
    }

    public static void SaveItemMaster(Item item, int employeeId)
    {
        Save("INSERT INTO ItemMaster (ItemId, ItemName, UpdatedBy) VALUES (@p0, @p1, @p2) " +
             "ON CONFLICT (ItemId) DO UPDATE SET ItemName = @p1, UpdatedBy = @p2",
             item.ItemId, item.ItemName, employeeId);
    }

    public static void SavePendingOrder(PendingOrder order, int employeeId)
    {
        // Placeholders follow the argument order: OrderId is @p0, OrderNo @p1, CPSCode @p2,
        // CustomerName @p3 and the employee @p4.
        Save("INSERT INTO PendingOrder (OrderId, OrderNo, CPSCode, CustomerName, UpdatedBy) VALUES (@p0, @p1, @p2, @p3, @p4) " +
             "ON CONFLICT (OrderId) DO UPDATE SET OrderNo = @p1, CPSCode = @p2, CustomerName = @p3, UpdatedBy = @p4",
             order.OrderId, order.OrderNo, order.CPSCode, order.CustomerName, employeeId);
    }

    public static void SaveCustomerAddress(CustomerAddress address, int employeeId)
    {
        // AddressId alone decides the conflict, so two addresses with the same CPSCode stay
        // separate rows.
        Save("INSERT INTO CustomerAddress (AddressId, CPSCode, Address, CityName, UpdatedBy) VALUES (@p0, @p1, @p2, @p3, @p4) " +
             "ON CONFLICT (AddressId) DO UPDATE SET CPSCode = @p1, Address = @p2, CityName = @p3, UpdatedBy = @p4",
             address.AddressId, address.CPSCode, address.Address, address.CityName, employeeId);
    }

    /// <summary>
    /// Marks every stored reimbursement head inactive; the heads saved next become active again.
    /// </summary>
    public static void ReimbursentHeadDeactive()
    {
        // With stored heads 1 and 99 and service heads 1 and 2, head 99 stays false after the
        // saves while 1 and 2 come back true.
        Save("UPDATE ReimbursentHead SET IsActive = false");
    }

    public static void SaveReimbursentMaster(ReimbursentHead head, int employeeId)
    {
        // IsActive is written as true on both the insert and the update path, which is what undoes
        // the deactivation for heads the service still returns.
        Save("INSERT INTO ReimbursentHead (HeadId, HeadName, IsActive, UpdatedBy) VALUES (@p0, @p1, true, @p2) " +
             "ON CONFLICT (HeadId) DO UPDATE SET HeadName = @p1, IsActive = true, UpdatedBy = @p2",
             head.HeadId, head.HeadName, employeeId);
    }

    public static void SaveEmployeeWiseReimbursentHead(EmployeeWiseReimbursentHead head, int employeeId)
    {
        // An existing Id is overwritten in full: in the tests row 1 with Amount 10 becomes
        // 1500.50.
        Save("INSERT INTO EmployeeWiseReimbursentHead (Id, EmployeeCode, HeadId, Amount, UpdatedBy) VALUES (@p0, @p1, @p2, @p3, @p4) " +
             "ON CONFLICT (Id) DO UPDATE SET EmployeeCode = @p1, HeadId = @p2, Amount = @p3, UpdatedBy = @p4",
             head.Id, head.EmployeeCode, head.HeadId, head.Amount, employeeId);
    }

    static void Save(string sql, params object[] values)
    {
        // The affected-row count from ExecuteNonQuery is discarded; each call opens its own
        // connection, so every save of a list commits on its own.
        Helper.Execute(command => command.ExecuteNonQuery(), sql, values);
    }
}
