<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Ekspor" Title="Transfer Data" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <asp:Panel ID="Panel3" runat="server">
        <h3><asp:Label ID="ulbl_title_filter" runat="server" Text="Kirim / Terima Data" /></h3>
        <asp:Label ID="Label4" runat="server" Text="Data" /> <asp:DropDownList ID="uddl_data" runat="server" /><br />
        <asp:TextBox ID="otxt_Unitkey" runat="server" style="display:none" />
        <asp:TextBox ID="utxt_replace" runat="server" style="display:none" />
        <asp:Label ID="Label2" runat="server" Text="Unit" /> <asp:TextBox ID="utxt_Kdunit" runat="server" />
        <asp:ImageButton ID="ubtn_Lookup" runat="server" AlternateText="Cari" OnClick="ubtn_Lookup_Click" />
        <asp:TextBox ID="utxt_Nmunit" runat="server" /><br />
        <asp:Label ID="ulbl_file" runat="server" Text="File" /> <asp:TextBox ID="utxt_file" runat="server" />
        <asp:Button ID="Browse" runat="server" Text="..." /><br />
        <asp:Label ID="Label1" runat="server" Text="Tahun" /> <asp:DropDownList ID="uddl_Thn" runat="server" /><br />
        <asp:Label ID="ulbl_olddb" runat="server" Text="Database" /> <asp:TextBox ID="utxt_olddb" runat="server" /><br />
        <asp:Label ID="ulbl_newdb" runat="server" Text="Database Baru" /> <asp:TextBox ID="utxt_newdb" runat="server" />
        <asp:CheckBox ID="uchk_Replace" runat="server" Text="Timpa" /><br />
        <asp:Button ID="ubtn_exec" runat="server" Text="Proses" OnClick="ubtn_exec_Click" />
        <asp:Button ID="ubtn_reset" runat="server" Text="Reset" OnClick="ubtn_reset_Click" />
        <asp:Panel ID="upnl_link" runat="server" Visible="false">
            <asp:Label ID="Label5" runat="server" Text="File hasil:" />
            <asp:LinkButton ID="ulink_download" runat="server" Text="Download" OnClick="ulink_download_Click" />
        </asp:Panel>
        <asp:Label ID="ulbl_error" runat="server" ForeColor="Red" />
    </asp:Panel>
    <asp:Panel ID="Panel1" runat="server" Visible="false">
        <asp:Label ID="Label9" runat="server" Text="Tahun Anggaran" /> <asp:DropDownList ID="uddl_thang" runat="server" />
        <asp:Button ID="Terima" runat="server" Text="Terima" OnClick="ubtn_exec_Click" />
    </asp:Panel>
    <asp:Panel ID="Panel2" runat="server" Visible="false">
        <asp:Label ID="Label12" runat="server" /> <asp:LinkButton ID="LinkButton1" runat="server" />
    </asp:Panel>
</asp:Content>
