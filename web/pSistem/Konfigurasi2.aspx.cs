/*
 * Lets a user pick a user, a unit and a source and target stage, then copies that stage's data for
 * one or more units by calling the stored procedure WSP_WebTransferSKPD once per unit. Page_Load
 * wires the lookup pop-ups through InitJs and, on first load only, fills the fields from the
 * session objects "DataUser" and "Daftunit" and fills both stage lists through BindTahap.
 * ubtn_ok_Click checks the input and, only when the transfer box is ticked, calls Transfer.
 * Transfer reports each unit's outcome in ulist_status, so one failing unit does not stop the
 * others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using CoreNET.Common.Base;
using System.Data.SqlClient;

using CoreNET.Common.UI;
using Usadi.Valid49.BO;
using CoreNET.Common.BO;



public partial class pSistem_Konfigurasi2 : System.Web.UI.Page
{
    #region dummy

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        this.InitJs();

        // Values are read from the raw posted form, so codes written into these boxes by the
        // lookup script are kept across postbacks; on first load they come back empty and are
        // replaced from the session below.
        this.utxt_Unitkey.Text = Request[this.utxt_Unitkey.UniqueID];
        this.utxt_Kdunit.Text = Request[this.utxt_Kdunit.UniqueID];
        this.utxt_Nmunit.Text = Request[this.utxt_Nmunit.UniqueID];

        if (!this.Page.IsPostBack)
        {
            WebuserControl dc = (WebuserControl)Session["DataUser"];
            // Both lookup buttons are shown only when ConstantUI.StatusAdmin is true, so other
            // users stay on their own user id and session unit.
            this.ubtn_Lookup.Visible = ConstantUI.StatusAdmin;
            this.ubtn_Lookup_unit.Visible = ubtn_Lookup.Visible;
            DaftunitControl Daftunit = (DaftunitControl)Session["Daftunit"];
            
            if (Daftunit != null)
            {
                this.utxt_Unitkey.Text = Daftunit.Unitkey;
                this.utxt_Kdunit.Text = Daftunit.Kdunit;
                this.utxt_Nmunit.Text = Daftunit.Nmunit;
            }

            this.utxt_Userid.Text = dc.Userid;
            this.utxt_Nama.Text = dc.Namauser;
            
            this.BindTahap();
            try
            {
                // Assumes stage codes are numbered from 1 in list order, so Kdtahap "2" selects
                // the second item. A non-numeric code throws here, the error is shown, and the
                // transfer box keeps its markup default.
                this.uddl_Tahap.SelectedIndex = int.Parse(dc.Kdtahap) - 1;
                this.uchk_Transfer.Visible = true;

                // The transfer box is hidden for stage "1" and for non-admin users, and
                // ubtn_ok_Click only transfers when that box is ticked.
                if (dc.Kdtahap.Trim() == "1" || !ConstantUI.StatusAdmin)
                {
                    this.uchk_Transfer.Visible = false;
                }
            }
            catch (Exception ex)
            {
                CoreNET.Common.UI.UtilityUI.AddMessage(this.Page, ex);
            }

            this.ulbl_title.Text = this.Title;
        }
    }

    private void InitJs()
    {
        // Reads the posted user id and name for the same reason as the unit fields in Page_Load.
        this.utxt_Userid.Text = Request[this.utxt_Userid.UniqueID];
        this.utxt_Nama.Text = Request[this.utxt_Nama.UniqueID];

        // The format arguments are the client ids of the boxes that the lookup pop-up fills when a
        // row is picked.
        this.ubtn_Lookup.Attributes.Add("OnClick", string.Format(
                "return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupUser&RET_Userid=1&RET_Nama=3','{0}','{1}')",
                    this.utxt_Userid.UniqueID, this.utxt_Nama.UniqueID));

        this.ubtn_Lookup_unit.Attributes.Add("OnClick", string.Format(
                "return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=All&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')",
                  this.utxt_Kdunit.UniqueID, this.utxt_Nmunit.UniqueID, this.utxt_Unitkey.UniqueID));
    }

    /// <summary>
    /// Both lists are bound to the same "All" view, with Kdtahap as the value, so the source and
    /// target can be compared by value in ubtn_ok_Click.
    /// </summary>
    private void BindTahap()
    {
        try
        {
            uddl_Tahap.Items.Clear();
            TahapControl dc = new TahapControl();
            this.uddl_Tahap.DataSource = dc.View("All");
            this.uddl_Tahap.DataTextField = "Uraian";
            this.uddl_Tahap.DataValueField = "Kdtahap";
            this.uddl_Tahap.DataBind();



            this.uddl_TahapFrom.DataSource = dc.View("All");
            this.uddl_TahapFrom.DataTextField = "Uraian";
            this.uddl_TahapFrom.DataValueField = "Kdtahap";
            this.uddl_TahapFrom.DataBind();




        }
        catch (Exception ex)
        {
            CoreNET.Common.UI.UtilityUI.AddMessage(this.Page, ex);
        }
    }

    protected void ubtn_ok_Click(object sender, ImageClickEventArgs e)
    {
        this.ulist_status.Items.Clear();
        WebuserControl dc = (WebuserControl)Session["DataUser"];
		WebuserControl dc2 = dc;
		TahapsahControl.SetSahNull();

        // A second user is loaded only when the entered id differs from the session user. dc2 is
        // used only to reject ids that cannot be loaded.
        if (dc.Userid.Trim() != this.utxt_Userid.Text)
        {
            dc2 = new WebuserControl();
            dc2.Userid = this.utxt_Userid.Text;
            dc2 = (WebuserControl)dc2.Load("PK");
            if (dc2 == null)
            {
                this.ulist_status.Items.Add("User id yang anda masukkan tidak terdefinisi!");
                return;
            }
        }

        // Equal source and target stop the click with a message before anything else runs.
        if (this.uddl_Tahap.SelectedValue == this.uddl_TahapFrom.SelectedValue)
        {
            this.ulist_status.Items.Add("Tahapan sumber tidak boleh sama dengan tahapan tujuan!");
            return;
        }

        string sError = "";
        if (this.uchk_Transfer.Checked)
        {

            TahapControl tahapCtrl = new TahapControl();
            tahapCtrl.Kdtahap = this.uddl_Tahap.SelectedValue;
            tahapCtrl.Kdthpfrom = this.uddl_TahapFrom.SelectedValue;
            tahapCtrl.Unitkey = this.utxt_Unitkey.Text.Trim();
            try
            {

                try
                {
                    // For target stage "3", the transfer is cancelled if the session unit already
                    // has RASKR rows for that stage. When no unit is in the session, the check is
                    // skipped.
                    if (tahapCtrl.Kdtahap.Trim() == "3")
                    {
                        DaftunitControl daftunit = (DaftunitControl)Session["Daftunit"];
                        if (daftunit != null)
                        {
                            RaskrtlControl raskrtl = new RaskrtlControl();
                            raskrtl.Unitkey = daftunit.Unitkey;
                            raskrtl.Kdtahap = tahapCtrl.Kdtahap;
                            IList list = raskrtl.View("PK");
                            if (list.Count > 0)
                            {
                                CoreNET.Common.UI.UtilityUI.AddMessage(this.Page, "Transfer dibatalkan!Data untuk tahap " + tahapCtrl.Kdtahap + " tidak kosong!");
                                return;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                this.Transfer(tahapCtrl);
                

            }
            catch (Exception ex)
            {
                // Line breaks and double quotes are stripped from the message before it goes into
                // the label.
                sError = CoreNET.Common.UI.UtilityUI.GetExceptionMessage(ex).Replace("\r", "").Replace("\n", "").Replace("\"", "'");
                this.ulbl_Error.Text = sError;
                return;
            }
        }

        this.ulbl_Error.Text = sError;
    }

    protected void uddl_Tahap_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ulbl_Error.Text = "";
        this.uchk_Transfer.Visible = true;
        // For a DropDownList, Text is the selected value. Stage "1" or a non-admin user hides both
        // the transfer and the delete options.
        if (((DropDownList)sender).Text.Trim() == "1" || !ConstantUI.StatusAdmin)
        {
            this.uchk_Transfer.Visible = false;
            this.uchk_Delete.Visible = false;
        }
    }

    private void Transfer(TahapControl dc)
    {
        SqlConnection cn = new SqlConnection();
        SqlCommand cm = new SqlCommand();

        // The server and database come from the session, and the login comes from
        // CRConnectionInfo.
        string database = Session[ConstantApp.SESSION_DB].ToString();
        string server = Session[ConstantApp.SESSION_SERVER].ToString();
        string uid = CRConnectionInfo.GetUID();
        string pwd = CRConnectionInfo.GetPWD();

        cn.ConnectionString = "uid=" + uid + ";pwd=" + pwd +
                                    ";Data Source=" + server + ";Initial Catalog=" + database + "";

        cm.Connection = cn;
        cm.CommandType = CommandType.StoredProcedure;
        cm.CommandText = "WSP_WebTransferSKPD";
        // The stage codes are taken straight from the drop-downs. @unitkey is only an initial
        // value and is overwritten for each unit in the loop.
        cm.Parameters.Add("@kdthpfrom", SqlDbType.Char, 2).Value = this.uddl_TahapFrom.SelectedValue;
        cm.Parameters.Add("@kdtahap", SqlDbType.Char, 2).Value = this.uddl_Tahap.SelectedValue;
        cm.Parameters.Add("@unitkey", SqlDbType.Char, 10).Value = dc.Unitkey;
        cm.Parameters.Add("@isdelins", SqlDbType.Bit, 10).Value = this.uchk_Delete.Checked;

        DaftunitControl Daftunit = new DaftunitControl();
        Daftunit.Unitkey = dc.Unitkey;
        Daftunit.Kdunit = this.utxt_Kdunit.Text.Trim();

        // An empty unit key transfers every unit from the "AllUnit" view. Otherwise the
        // "UnitTrans" view is filtered by the chosen unit's key and code.
        IList listUnit = null;
        if (dc.Unitkey == "")
            listUnit = Daftunit.View("AllUnit");
        else
            listUnit = Daftunit.View("UnitTrans");


        foreach (DaftunitControl dcDaftunit in listUnit)
        {
            // Only rows of type "D" run the procedure. Other rows in the list are skipped without
            // any message.
            if (dcDaftunit.Type == "D")
            {
                try
                {
                    // dc.Unitkey is updated so the event log entry names the unit just
                    // transferred.
                    dc.Unitkey = dcDaftunit.Unitkey;

                    cm.Parameters["@unitkey"].Value = dcDaftunit.Unitkey;
                    // The connection is opened and closed around each unit, and the one command
                    // object is reused by changing only @unitkey.
                    cn.Open();
                    // CommandTimeout is in seconds.
                    cm.CommandTimeout = 60000;
                    cm.ExecuteNonQuery();
                    cn.Close();


                    this.ulist_status.Items.Add("Transfer unit " + dcDaftunit.Nmunit + " berhasil!");

                    EventlogControl.Log(System.Web.HttpContext.Current,
                        dc, "11", "WSP_WebTransferSKPD");
                }
                catch (Exception ex)
                {
                    // Closing here lets the next unit open the connection again. The failure is
                    // recorded in the status list, and the loop goes on to the next unit.
                    cn.Close();
                    this.ulist_status.Items.Add("Transfer unit " + dcDaftunit.Nmunit + " gagal karena " + ex.Message + "!");
                }
            }
        }
    }
}
