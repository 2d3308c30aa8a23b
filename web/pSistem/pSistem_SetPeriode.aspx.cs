/*
 * Assigns a period code (Kdtahap) to a user. The first load fills the period list from
 * TahapControl and preselects the logged-in user and that user's period from the DataUser session
 * object. The OK button loads the entered user id by primary key, sets its Kdtahap to the selected
 * period and saves it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using eko.FlexDataAccess;
using eko.FlexDataAccess.Persistent;

using CoreNET.Common.BO;

using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Usadi.Valid49.Util;
using Usadi.Valid49.BO;

public partial class pSistem_SetPeriode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        InitJs();

        if (!Page.IsPostBack)
        {
            BindTahap();

            // DataUser must be in the session; without it the cast yields null and reading Userid
            // throws outside the try.
            WebuserControl dataUser = (WebuserControl)Session["DataUser"];
            utxt_Userid.Text = dataUser.Userid;

            // bind entity id-user currently login

            try
            {
                // If the user's Kdtahap is not among the bound periods, the setter throws; the
                // catch shows a message and the list keeps its prior selection.
                uddl_Periode.Text = dataUser.Kdtahap;
            }
            catch (Exception exc)
            {
                UtilityUI.AddMessage(Page, exc);
            }
        }
    }

    private void InitJs()
    {
        /// LOOKUP RELATION

        ubtn_Lookup.Attributes.Add("OnClick",
            string.Format("return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupUser&RET_Userid=1&RET_Nama=2'" +
                              ",'{0}','{1}')", utxt_Userid.UniqueID, utxt_Nama.UniqueID));
    }

    private void BindTahap()
    {
        try
        {
            this.uddl_Periode.Items.Clear();
            TahapControl t = new TahapControl();
            this.uddl_Periode.DataSource = t.View("All");
            this.uddl_Periode.DataTextField = "Uraian";
            this.uddl_Periode.DataValueField = "Kdtahap";
            this.uddl_Periode.DataBind();
        }
        catch (Exception err)
        {
            UtilityUI.AddMessage(this.Page, err);
        }
    }

    protected void ubtn_ok_Click(object sender, ImageClickEventArgs e)
    {

        WebuserControl dataUser = new WebuserControl();

        dataUser.Userid = utxt_Userid.Text;
        // A null result from Load means no user has this id, so the page reports it and returns
        // before any update.
        dataUser = (WebuserControl)dataUser.Load("PK");

        if (dataUser == null)
        {
            UtilityUI.AddMessage(Page,
                "User id yang anda masukkan tidak terdefinisi!");

            return;
        }



        try
        {
            dataUser.Kdtahap = uddl_Periode.Text;

            
            dataUser.Update("");


            UtilityUI.AddMessage(Page, "Update periode berhasil");
        }
        catch (Exception exc)
        {
            UtilityUI.AddMessage(Page, exc);
        }

    }

}
