<%@ Page Language="C#" AutoEventWireup="true" CodeFile="API_PMS_APIUpdate.aspx.cs" Inherits="API_PMS_APIUpdate" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>PMS API Update</title>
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
                    <asp:Button ID="btnPendingOrder" runat="server" Text="Pending Orders" OnClick="btnPendingOrder_Click" />
                    <span id="htmlSavePendingOrder" runat="server"><asp:Button ID="btnSavePendingOrder" runat="server" Text="Save Pending Orders" OnClick="btnSavePendingOrder_Click" /></span>
                    <asp:Button ID="btnCustomerAddress" runat="server" Text="Customer Addresses" OnClick="btnCustomerAddress_Click" />
                    <span id="htmlSaveCustomerAddress" runat="server"><asp:Button ID="btnSaveCustomerAddress" runat="server" Text="Save Customer Addresses" OnClick="btnSaveCustomerAddress_Click" /></span>
                </p>
                <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true"
                    OnRowDataBound="grdMasterView_RowDataBound" OnRowCreated="grdMasterView_RowCreated"
                    OnPageIndexChanging="grdMasterView_PageIndexChanging" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
