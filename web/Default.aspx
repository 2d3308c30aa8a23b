<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="_Default" Title="Valid49" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <asp:Panel ID="upnl_login" runat="server" DefaultButton="ubtn_Login">
        <h3>Login</h3>
        User ID <asp:TextBox ID="utxt_Userid" runat="server" /><br />
        Password <asp:TextBox ID="utxt_Pwd" runat="server" TextMode="Password" /><br />
        <asp:Button ID="ubtn_Login" runat="server" Text="Login" OnClick="ubtn_Login_Click" />
    </asp:Panel>
    <asp:Panel ID="upnl_home" runat="server">
        <h3>Selamat datang, <asp:Label ID="ulbl_user" runat="server" /></h3>
        Tahapan: <asp:Label ID="ulbl_tahap" runat="server" />
    </asp:Panel>
    <asp:Label ID="ulbl_error" runat="server" ForeColor="Red" />
</asp:Content>
