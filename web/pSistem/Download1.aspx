<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="pSistem_Download1" Title="Upload File" %>
<asp:Content ContentPlaceHolderID="Main" runat="server">
<asp:Panel ID="upnl_form_filter" runat="server"><atlas:UpdatePanel ID="UpdatePanel2" runat="server">
    <asp:Label ID="ulbl_title_list" runat="server" Text="Daftar File" />
    <asp:GridView ID="ugrv_list" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="ugrv_list_PageIndexChanging" OnRowCommand="ugrv_list_RowCommand"><Columns>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblDocName" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
        <asp:ButtonField CommandName="Buka" Text="Buka" />
        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkDelete" runat="server" /></ItemTemplate></asp:TemplateField>
    </Columns></asp:GridView>
    <asp:HiddenField ID="utxt_Param" runat="server" />
    <asp:ImageButton ID="ubtn_Add" runat="server" AlternateText="Tambah" OnClick="ubtn_Add_Click" />
    <asp:ImageButton ID="ubtn_Delete" runat="server" AlternateText="Hapus" OnClick="ubtn_Delete_Click" />
</atlas:UpdatePanel></asp:Panel>
<asp:Label ID="ulbl_error" runat="server" ForeColor="Red" />
<asp:Panel ID="upnl_form_detil" runat="server" Visible="false"><atlas:UpdatePanel ID="UpdatePanel1" runat="server">
    <asp:Label ID="ulbl_title_form" runat="server" Text="Upload File" /> <asp:Label ID="ulbl_file" runat="server" />
    <input id="File1" type="file" runat="server" /><input id="Submit1" type="submit" runat="server" visible="false" />
    <asp:ImageButton ID="ubtn_Save" runat="server" AlternateText="Simpan" OnClick="ubtn_Save_Click" />
    <asp:ImageButton ID="ubtn_Cancel" runat="server" AlternateText="Batal" OnClick="ubtn_Cancel_Click" />
</atlas:UpdatePanel></asp:Panel>
<asp:Button ID="hiddenButton" runat="server" Style="display:none" />
<atlasToolkit:ModalPopupExtender ID="MPE" runat="server"><atlasToolkit:ModalPopupProperties ID="MPP1" runat="server" TargetControlID="hiddenButton" PopupControlID="upnl_form_detil" /></atlasToolkit:ModalPopupExtender>
</asp:Content>
