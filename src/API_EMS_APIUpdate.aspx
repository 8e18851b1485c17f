<%@ Page Language="C#" AutoEventWireup="true" CodeFile="API_EMS_APIUpdate.aspx.cs" Inherits="API_EMS_APIUpdate" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>EMS API Update</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="uppnlForAll" runat="server" UpdateMode="Conditional">
            <ContentTemplate>
                <asp:Timer ID="tm" runat="server" Interval="1000" OnTick="tm_Tick" Enabled="true" />
                <h2><asp:Label ID="lblheader" runat="server" /></h2>
                <bo:MessageBox ID="MessageBox" runat="server" />
                <p>
                    Save every <asp:TextBox ID="txtTime" runat="server" OnTextChanged="txtTime_TextChanged" /> seconds;
                    next save in <asp:Label ID="lblTime" runat="server" /> seconds.
                    <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
                    <asp:Button ID="btnStopTimer" runat="server" Text="Stop Timer" OnClick="btnStopTimer_Click" />
                    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
                </p>
                <p>
                    <asp:Button ID="btnReimbursentMaster" runat="server" Text="Reimbursement Heads" OnClick="btnReimbursentMaster_Click" />
                    <span id="htmlSaveReimbursentMaster" runat="server"><asp:Button ID="btnSaveReimbursentMaster" runat="server" Text="Save Reimbursement Heads" OnClick="btnSaveReimbursentMaster_Click" /></span>
                    <asp:Button ID="btnEmpWiseReimbursentHead" runat="server" Text="Employee-wise Heads" OnClick="btnEmpWiseReimbursentHead_Click" />
                    <span id="htmlSaveEmpWiseReimbursentHead" runat="server"><asp:Button ID="btnSaveEmpWiseReimbursentHead" runat="server" Text="Save Employee-wise Heads" OnClick="btnSaveEmpWiseReimbursentHead_Click" /></span>
                </p>
                <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true"
                    OnRowDataBound="grdMasterView_RowDataBound" OnRowCreated="grdMasterView_RowCreated"
                    OnPageIndexChanging="grdMasterView_PageIndexChanging" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
