<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Konfigurasi5" Title="Kirim SPM" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3>Kirim SPM</h3>
    Unit <asp:TextBox ID="utxt_Unitkey" runat="server" style="display:none" />
    <asp:TextBox ID="utxt_Kdunit" runat="server" />
    <asp:ImageButton ID="ubtn_Lookup_unit" runat="server" AlternateText="Cari" OnClick="lookup_unit_Click" />
    <asp:TextBox ID="utxt_Nmunit" runat="server" /><br />
    Tahun <asp:DropDownList ID="uddl_Thn" runat="server" />
    <asp:DropDownList ID="uddl_thang" runat="server" Visible="false" /><br />
    File <input type="file" id="utxt_file" runat="server" /><br />
    <asp:Button ID="ubtn_exec" runat="server" Text="Kirim" OnClick="ubtn_exec_Click" />
    <asp:Label ID="ulbl_Error" runat="server" ForeColor="Red" />
    <asp:GridView ID="GV_Kirim" runat="server" AllowPaging="true" PageSize="10" OnPageIndexChanging="GV_Kirim_PageIndexChanging" />
</asp:Content>
