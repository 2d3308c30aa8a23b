<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Konfigurasi3" Title="Transfer DPA SKPD" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3><asp:Label ID="ulbl_title" runat="server" /></h3>
    User ID <asp:TextBox ID="utxt_Userid" runat="server" />
    <asp:Image ID="ubtn_Lookup" runat="server" AlternateText="..." />
    <asp:TextBox ID="utxt_Nama" runat="server" /><br />
    Unit <asp:TextBox ID="utxt_Unitkey" runat="server" style="display:none" />
    <asp:TextBox ID="utxt_Kdunit" runat="server" />
    <asp:Image ID="ubtn_Lookup_unit" runat="server" AlternateText="..." />
    <asp:TextBox ID="utxt_Nmunit" runat="server" /><br />
    Dari tahap <asp:DropDownList ID="uddl_TahapFrom" runat="server" />
    Ke tahap <asp:DropDownList ID="uddl_Tahap" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uddl_Tahap_SelectedIndexChanged" /><br />
    <asp:CheckBox ID="uchk_Transfer" runat="server" Text="Transfer" /><br />
    Tanggal DPA <asp:Calendar ID="ucal_Tgl" runat="server" />
    <asp:ImageButton ID="ubtn_ok" runat="server" AlternateText="Proses" OnClick="ubtn_ok_Click" /><br />
    <asp:Label ID="ulbl_Error" runat="server" ForeColor="Red" /><br />
    <asp:ListBox ID="ulist_status" runat="server" Rows="10" Width="500" />
</asp:Content>
