using System;

/// <summary>
/// Stand-in for the company's sign-in: no password, it only fills the session that the pages read.
/// </summary>
public partial class LogIn : System.Web.UI.Page
{
    protected void btnLogIn_Click(object sender, EventArgs e)
    {
        if (String.IsNullOrEmpty(txtCompanyName.Text))
        {
            MessageBox.Show(Message.MessageType.Error, "Enter the company name.");
            return;
        }
        SessionManager.CompanyName = txtCompanyName.Text;
        SessionManager.EmployeeID = GenericConversion.ConvertToInt32(txtEmployeeID.Text);
        Response.Redirect("~/APIUpdate.aspx");
    }
}
