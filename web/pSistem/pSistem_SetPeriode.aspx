<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_SetPeriode" Title="Set Periode" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
    <h3>Set Periode</h3>
    User ID <asp:TextBox ID="utxt_Userid" runat="server" />
    <asp:Image ID="ubtn_Lookup" runat="server" AlternateText="Cari" />
    <asp:TextBox ID="utxt_Nama" runat="server" /><br />
    Periode <asp:DropDownList ID="uddl_Periode" runat="server" /><br />
    <asp:ImageButton ID="ubtn_ok" runat="server" AlternateText="Simpan" OnClick="ubtn_ok_Click" />
</asp:Content>
