<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Database1" Title="Utility Database" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3>Utility Database</h3>
    <table>
        <tr><td><asp:Label ID="ulbl_olddb" runat="server" Text="Database" /></td>
            <td><asp:TextBox ID="utxt_olddb" runat="server" ReadOnly="true" /></td></tr>
        <tr><td><asp:Label ID="ulbl_file" runat="server" Text="File" /></td>
            <td><asp:TextBox ID="utxt_file" runat="server" /></td></tr>
        <tr><td><asp:Label ID="ulbl_newdb" runat="server" Text="Database baru" /></td>
            <td><asp:TextBox ID="utxt_newdb" runat="server" /></td></tr>
    </table>
    <asp:Button ID="ubtn_exec" runat="server" OnClick="Button1_Click" />
    <asp:Label ID="ulbl_error" runat="server" ForeColor="Red" />
</asp:Content>
