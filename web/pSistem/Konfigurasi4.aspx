<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Konfigurasi4" Title="Copy Kegiatan RKA" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3><asp:Label ID="ulbl_title" runat="server" /></h3>
    Unit <asp:TextBox ID="utxt_Unitkey" runat="server" style="display:none" />
    <asp:TextBox ID="utxt_Kdunit" runat="server" />
    <asp:ImageButton ID="ubtn_Lookup_unit" runat="server" AlternateText="..." OnClick="lookup_unit_Click" />
    <asp:TextBox ID="utxt_Nmunit" runat="server" /><br />
    Dari kegiatan <asp:TextBox ID="utxt_Kdkegunit" runat="server" style="display:none" />
    <asp:TextBox ID="utxt_Nukeg" runat="server" />
    <asp:Image ID="ubtn_Lookup_keg" runat="server" AlternateText="..." />
    <asp:TextBox ID="utxt_Nmkegunit" runat="server" /><br />
    Ke kegiatan <asp:TextBox ID="utxt_Kdkegunit2" runat="server" style="display:none" />
    <asp:TextBox ID="utxt_Nukeg2" runat="server" />
    <asp:Image ID="ubtn_Lookup_keg2" runat="server" AlternateText="..." />
    <asp:TextBox ID="utxt_Nmkegunit2" runat="server" /><br />
    <asp:CheckBox ID="uchk_Transfer" runat="server" Text="Copy" />
    <asp:CheckBox ID="uchk_Delete" runat="server" Text="Hapus data tujuan" />
    <asp:ImageButton ID="ubtn_ok" runat="server" AlternateText="Proses" OnClick="ubtn_ok_Click" /><br />
    <asp:Label ID="ulbl_Error" runat="server" ForeColor="Red" /><br />
    <asp:ListBox ID="ulist_status" runat="server" Rows="10" Width="500" />
</asp:Content>
