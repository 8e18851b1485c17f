<%@ Page Language="C#" AutoEventWireup="true" CodeFile="APIUpdate.aspx.cs" Inherits="API_APIUpdate" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>API Update</title>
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
                    <asp:Button ID="btnStateMaster" runat="server" Text="States" OnClick="btnStateMaster_Click" />
                    <span id="htmlSaveStateMaster" runat="server"><asp:Button ID="btnSaveStateMaster" runat="server" Text="Save States" OnClick="btnSaveStateMaster_Click" /></span>
                    <asp:Button ID="btnCityMaster" runat="server" Text="Cities" OnClick="btnCityMaster_Click" />
                    <span id="htmlSaveCityMaster" runat="server"><asp:Button ID="btnSaveCityMaster" runat="server" Text="Save Cities" OnClick="btnSaveCityMaster_Click" /></span>
                    <asp:Button ID="btnBranchMaster" runat="server" Text="Branches" OnClick="btnBranchMaster_Click" />
                    <span id="htmlBranchMasterSave" runat="server"><asp:Button ID="btnSaveBranchMaster" runat="server" Text="Save Branches" OnClick="btnSaveBranchMaster_Click" /></span>
                    <asp:Button ID="btnVendorMaster" runat="server" Text="Vendors" OnClick="btnVendorMaster_Click" />
                    <span id="htmlVendorMasterSave" runat="server"><asp:Button ID="btnSaveVendorMaster" runat="server" Text="Save Vendors" OnClick="btnSaveVendorMaster_Click" /></span>
                    <asp:Button ID="btnItemMaster" runat="server" Text="Items" OnClick="btnItemMaster_Click" />
                    <span id="htmlItemMasterSave" runat="server"><asp:Button ID="btnSaveItemMaster" runat="server" Text="Save Items" OnClick="btnSaveItemMaster_Click" /></span>
                </p>
                <asp:GridView ID="grdMasterView" runat="server" AutoGenerateColumns="true" AllowPaging="true"
                    OnRowDataBound="grdMasterView_RowDataBound" OnRowCreated="grdMasterView_RowCreated"
                    OnPageIndexChanging="grdMasterView_PageIndexChanging" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
