<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Log" Title="Log" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3>Log</h3>
    <asp:TextBox ID="TextBox1" runat="server" Rows="20" Columns="100" /><br />
    <asp:Button ID="Button1" runat="server" Text="Bersihkan" OnClick="Button1_Click" />
    <asp:Label ID="ulbl_error" runat="server" ForeColor="Red" />
</asp:Content>
