<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Database" Title="Transfer Data" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3><%= Title %></h3>
    <asp:Panel ID="PnlFormat" runat="server">
        Data <asp:DropDownList ID="uddl_data" runat="server" />
        Format <asp:DropDownList ID="uddl_format" runat="server" />
    </asp:Panel>
    <asp:Panel ID="PnlUnit" runat="server">
        Unit <asp:TextBox ID="utxt_Kdunit" runat="server" Columns="10" />
        <asp:ImageButton ID="ubtn_Lookup" runat="server" AlternateText="Cari" OnClick="ubtn_Lookup_Click" />
        <asp:TextBox ID="utxt_Nmunit" runat="server" Columns="40" />
        <asp:TextBox ID="otxt_Unitkey" runat="server" style="display:none" />
    </asp:Panel>
    <asp:Panel ID="PnlFile" runat="server">
        <asp:Label ID="ulbl_file" runat="server" /> <input type="file" id="utxt_file" runat="server" />
    </asp:Panel>
    <asp:Panel ID="Panel3" runat="server">
        <asp:Label ID="Label6" runat="server" Text="Tahun" /> <asp:DropDownList ID="uddl_Thn" runat="server" />
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server" Visible="false">
        Tahun Anggaran <asp:DropDownList ID="uddl_thang" runat="server" />
    </asp:Panel>
    <asp:Label ID="Label7" runat="server" Text="Tanggal / Bulan" />
    <asp:Calendar ID="ucal_Tgl" runat="server" />
    <asp:DropDownList ID="uddl_kdgaji" runat="server">
        <asp:ListItem Value="1" Text="Gaji Induk" /><asp:ListItem Value="2" Text="Gaji Susulan" />
        <asp:ListItem Value="3" Text="Kekurangan Gaji" />
    </asp:DropDownList>
    <asp:DropDownList ID="uddl_bulan" runat="server">
        <asp:ListItem Value="01" Text="Januari" /><asp:ListItem Value="02" Text="Februari" /><asp:ListItem Value="03" Text="Maret" />
        <asp:ListItem Value="04" Text="April" /><asp:ListItem Value="05" Text="Mei" /><asp:ListItem Value="06" Text="Juni" />
        <asp:ListItem Value="07" Text="Juli" /><asp:ListItem Value="08" Text="Agustus" /><asp:ListItem Value="09" Text="September" />
        <asp:ListItem Value="10" Text="Oktober" /><asp:ListItem Value="11" Text="November" /><asp:ListItem Value="12" Text="Desember" />
    </asp:DropDownList>
    <asp:Panel ID="Pnldbinter" runat="server">
        Database sumber <asp:TextBox ID="utxt_dbinter" runat="server" />
    </asp:Panel>
    <asp:Panel ID="Pnldbrkpd" runat="server">
        Database aktif <asp:TextBox ID="utxt_olddb" runat="server" ReadOnly="true" />
        <asp:TextBox ID="utxt_newdb" runat="server" Visible="false" />
    </asp:Panel>
    <asp:CheckBox ID="uchk_Replace1" runat="server" Text="Timpa data lama" />
    <asp:CheckBox ID="uchk_delin" runat="server" Text="Hapus data lama" />
    <asp:CheckBox ID="uchk_copy" runat="server" Text="Salin data" /><br />
    <asp:Label ID="Label11" runat="server" /><br />
    <asp:Button ID="ubtn_exec" runat="server" OnClick="ubtn_exec_Click" />
    <asp:Button ID="ubtn_reset" runat="server" Text="Reset" OnClick="ubtn_reset_Click" />
    <asp:Panel ID="upnl_link" runat="server" Visible="false">
        <asp:LinkButton ID="ulink_download" runat="server" Text="Unduh file" OnClick="ulink_download_Click" />
    </asp:Panel>
    <asp:Label ID="ulbl_error" runat="server" ForeColor="Red" />
</asp:Content>
