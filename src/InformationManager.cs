using System.Data;
using Npgsql;

public static class InformationManager
{
    /// <summary>
    /// The distinct CPS codes of PMSJobOrderMaster, in order, as table 0 with the column CPSCode.
    /// </summary>
    public static DataSet GetPMSJobOrderMasterCPSCode()
    {
        return Helper.Execute(command =>
        {
            DataSet codes = new DataSet();
            new NpgsqlDataAdapter(command).Fill(codes);
            return codes;
        }, "SELECT DISTINCT CPSCode AS \"CPSCode\" FROM PMSJobOrderMaster ORDER BY 1");
    }
}
