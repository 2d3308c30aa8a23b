<%@ Page Language="C#" Inherits="pSistem_DefaultError" Title="Error" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Error</title></head>
<body>
    <form id="form1" runat="server">
        <h3>Error</h3>
        <asp:Label ID="label1" runat="server" />
        <p><a href="../Default.aspx">Kembali</a></p>
    </form>
</body>
</html>
