using System;
using System.Web.UI;
using System.Web.UI.WebControls;

// The master page: the menu, and the login check of every page but the login page.
public partial class SiteMaster : MasterPage
{
    protected Menu Menu1;
    protected ContentPlaceHolder Main;

    // before the page's Page_Load, which reads the menu group (pSistem_Database)
    protected void Page_Init(object sender, EventArgs e)
    {
        if (Request["menu"] != null)
            Session["MENU"] = Request["menu"];
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["DataUser"] == null && !(Page is _Default))
            Response.Redirect("~/Default.aspx");
        Menu1.Visible = Session["DataUser"] != null;
    }
}
