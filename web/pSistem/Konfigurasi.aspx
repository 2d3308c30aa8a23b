<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Konfigurasi" Title="Pindah Tahapan" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3><asp:Label ID="ulbl_title" runat="server" /></h3>
    User ID <asp:TextBox ID="utxt_Userid" runat="server" />
    <asp:Image ID="ubtn_Lookup" runat="server" AlternateText="Cari" />
    <asp:TextBox ID="utxt_Nama" runat="server" /><br />
    <asp:Panel ID="upnl_tahap" runat="server">
        Tahapan <asp:DropDownList ID="uddl_Tahap" runat="server" AutoPostBack="true" OnSelectedIndexChanged="uddl_Tahap_SelectedIndexChanged" />
        <asp:CheckBox ID="uchk_Transfer" runat="server" Text="Transfer data" />
    </asp:Panel>
    <asp:Panel ID="upnl_pwdnew" runat="server">
        Password baru <asp:TextBox ID="utxt_NewPwd" runat="server" TextMode="Password" /><br />
        Ulangi password baru <asp:TextBox ID="utxt_UlangPwd" runat="server" TextMode="Password" />
    </asp:Panel>
    <asp:ImageButton ID="ubtn_ok" runat="server" AlternateText="Proses" OnClick="ubtn_ok_Click" />
    <asp:Label ID="ulbl_Error" runat="server" ForeColor="Red" />
</asp:Content>
