<%-- Stand-in for the company's sign-in: it only puts a company name and an employee id into the session. --%>
<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LogIn.aspx.cs" Inherits="LogIn" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Log In</title>
</head>
<body>
    <form id="form1" runat="server">
        <bo:MessageBox ID="MessageBox" runat="server" Visible="false" />
        <p>Company name: <asp:TextBox ID="txtCompanyName" runat="server" /></p>
        <p>Employee id: <asp:TextBox ID="txtEmployeeID" runat="server" /></p>
        <asp:Button ID="btnLogIn" runat="server" Text="Log In" OnClick="btnLogIn_Click" />
    </form>
</body>
</html>
