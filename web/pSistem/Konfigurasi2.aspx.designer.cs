public partial class pSistem_Konfigurasi2
{
    protected System.Web.UI.WebControls.Label ulbl_title;
    protected System.Web.UI.WebControls.Label ulbl_Userid;
    protected System.Web.UI.WebControls.TextBox utxt_Userid;
    protected System.Web.UI.WebControls.Image ubtn_Lookup;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox utxt_Nama;
    protected System.Web.UI.WebControls.TextBox utxt_Unitkey;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.TextBox utxt_Kdunit;
    protected System.Web.UI.WebControls.Image ubtn_Lookup_unit;
    protected System.Web.UI.WebControls.TextBox utxt_Nmunit;
    protected System.Web.UI.WebControls.Label ulbl_database;
    protected System.Web.UI.WebControls.TextBox utxt_database;
    protected System.Web.UI.WebControls.Label ulbl_TahapFrom;
    protected System.Web.UI.WebControls.DropDownList uddl_TahapFrom;
    protected System.Web.UI.WebControls.Label ulbl_Tahap;
    protected System.Web.UI.WebControls.DropDownList uddl_Tahap;
    protected System.Web.UI.WebControls.CheckBox uchk_Transfer;
    protected System.Web.UI.WebControls.CheckBox uchk_Delete;
    protected System.Web.UI.WebControls.Panel upnl_tahap;
    protected System.Web.UI.WebControls.ImageButton ubtn_ok;
    protected Microsoft.Web.UI.UpdatePanel upnl_filter;
    protected System.Web.UI.WebControls.Label ulbl_Error;
    protected System.Web.UI.WebControls.ListBox ulist_status;
    protected Microsoft.Web.UI.UpdatePanel UpdatePanel1;
    protected AtlasControlToolkit.UpdatePanelAnimationExtender upae;
}
