<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_SetPassword" Title="Ganti Password" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3>Ganti Password</h3>
    Password lama <asp:TextBox ID="utxt_Pwd" runat="server" TextMode="Password" /><br />
    Password baru <asp:TextBox ID="utxt_NewPwd" runat="server" TextMode="Password" /><br />
    Ulangi password baru <asp:TextBox ID="utxt_UlangPwd" runat="server" TextMode="Password" /><br />
    <asp:ImageButton ID="ubtn_ubah" runat="server" AlternateText="Ubah" OnClick="ubtn_ubah_Click" />
</asp:Content>
