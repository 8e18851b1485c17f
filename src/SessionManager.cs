using System.Web;

/// <summary>
/// The signed-in user's company and employee id, kept in the ASP.NET session.
/// </summary>
public static class SessionManager
{
    public static string CompanyName
    {
        get { return HttpContext.Current.Session["CompanyName"] as string; }
        set { HttpContext.Current.Session["CompanyName"] = value; }
    }

    public static int EmployeeID
    {
        get { return (HttpContext.Current.Session["EmployeeID"] as int?) ?? 0; }
        set { HttpContext.Current.Session["EmployeeID"] = value; }
    }
}
