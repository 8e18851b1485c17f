using System;
using System.Configuration;
using Npgsql;

public static class Helper
{
    /// <summary>
    /// The menu name of a module in MenuMaster, or "" when the module has none.
    /// </summary>
    public static string GetMenuName(string moduleName)
    {
        return Convert.ToString(Execute(command => command.ExecuteScalar(),
            "SELECT MenuName FROM MenuMaster WHERE ModuleName = @p0", moduleName));
    }

    /// <summary>
    /// Runs sql on the company database with values as the parameters @p0, @p1, ...
    /// </summary>
    internal static T Execute<T>(Func<NpgsqlCommand, T> run, string sql, params object[] values)
    {
        using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["BackEnd"].ConnectionString))
        using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
        {
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            connection.Open();
            return run(command);
        }
    }
}
