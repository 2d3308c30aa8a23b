<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Konfigurasi2" Title="Transfer SKPD" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3><asp:Label ID="ulbl_title" runat="server" /></h3>
    <atlas:UpdatePanel ID="upnl_filter" runat="server">
        <asp:Label ID="ulbl_Userid" runat="server" Text="User ID" />
        <asp:TextBox ID="utxt_Userid" runat="server" />
        <asp:Image ID="ubtn_Lookup" runat="server" AlternateText="..." />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="utxt_Userid" ErrorMessage="*" />
        <asp:TextBox ID="utxt_Nama" runat="server" /><br />
        <asp:Label ID="Label1" runat="server" Text="Unit" />
        <asp:TextBox ID="utxt_Unitkey" runat="server" style="display:none" />
        <asp:TextBox ID="utxt_Kdunit" runat="server" />
        <asp:Image ID="ubtn_Lookup_unit" runat="server" AlternateText="..." />
        <asp:TextBox ID="utxt_Nmunit" runat="server" /><br />
        <asp:Label ID="ulbl_database" runat="server" Text="Database" />
        <asp:TextBox ID="utxt_database" runat="server" /><br />
        <asp:Panel ID="upnl_tahap" runat="server">
            <asp:Label ID="ulbl_TahapFrom" runat="server" Text="Dari tahap" />
            <asp:DropDownList ID="uddl_TahapFrom" runat="server" />
            <asp:Label ID="ulbl_Tahap" runat="server" Text="Ke tahap" />
            <asp:DropDownList ID="uddl_Tahap" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uddl_Tahap_SelectedIndexChanged" /><br />
            <asp:CheckBox ID="uchk_Transfer" runat="server" Text="Transfer" />
            <asp:CheckBox ID="uchk_Delete" runat="server" Text="Hapus data tujuan" />
        </asp:Panel>
        <asp:ImageButton ID="ubtn_ok" runat="server" AlternateText="Proses" OnClick="ubtn_ok_Click" />
    </atlas:UpdatePanel>
    <atlas:UpdatePanel ID="UpdatePanel1" runat="server">
        <asp:Label ID="ulbl_Error" runat="server" ForeColor="Red" /><br />
        <asp:ListBox ID="ulist_status" runat="server" Rows="10" Width="500" />
    </atlas:UpdatePanel>
    <atlasToolkit:UpdatePanelAnimationExtender ID="upae" runat="server" />
</asp:Content>
