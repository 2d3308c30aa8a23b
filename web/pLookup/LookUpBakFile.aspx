<%@ Page Language="C#" Inherits="pLookup_LookUpBakFile" %>
<!DOCTYPE html>
<html>
<head>
    <title>Lookup</title>
    <script src="LookUp.js"></script>
</head>
<body>
    <table border="1" cellpadding="2"><asp:Literal ID="ulit_rows" runat="server" /></table>
</body>
</html>
