/*
 * Runs a budget-data transfer through the WSP_TransferDPASKPD stored procedure, one call per unit.
 * Page_Load restores the lookup fields from the posted form, and on first load fills the user,
 * unit and stage from session. ubtn_ok_Click passes the chosen unit key to Transfer. Transfer
 * builds one command and reruns it for each matching unit, writing a success or failure line per
 * unit to ulist_status.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using CoreNET.Common.BO;

using Usadi.Valid49.BO;

public partial class pSistem_Konfigurasi3 : System.Web.UI.Page
{
    #region "===Page_Load/Page_PreRender"
    /// <summary>
    /// Runs on every request. The unit fields are reread from the raw posted form because the
    /// lookup popup fills them from the client.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        InitJs();
        this.utxt_Unitkey.Text = Request[this.utxt_Unitkey.UniqueID];
        this.utxt_Kdunit.Text = Request[this.utxt_Kdunit.UniqueID];
        this.utxt_Nmunit.Text = Request[this.utxt_Nmunit.UniqueID];
        // Session values are applied only on the first load, so a posted-back unit or user picked
        // through a lookup is not overwritten.
        if (!this.Page.IsPostBack)
        {
            WebuserControl u = (WebuserControl)Session["DataUser"];
            // Both lookup buttons are shown only when ConstantUI.StatusAdmin is true.
            this.ubtn_Lookup.Visible = ConstantUI.StatusAdmin;
            this.ubtn_Lookup_unit.Visible = this.ubtn_Lookup.Visible;
            DaftunitControl dc = (DaftunitControl)Session["Daftunit"];
            if (dc != null)
            {
                // A unit stored in session under "Daftunit" becomes the default unit.
                this.utxt_Unitkey.Text = dc.Unitkey;
                this.utxt_Kdunit.Text = dc.Kdunit;
                this.utxt_Nmunit.Text = dc.Nmunit;
            }
            this.utxt_Userid.Text = u.Userid;
            this.utxt_Nama.Text = u.Namauser;

            // The stage list must be bound before the index below is set.
            BindTahap();
            try
            {
                // Assumes list position matches the stage code: Kdtahap "3" selects index 2. A
                // non-numeric code throws, and the catch reports the exception on the page.
                this.uddl_Tahap.SelectedIndex = int.Parse(u.Kdtahap) - 1;
                //jika tahap anggaran transfer tidak tampil
                this.uchk_Transfer.Visible = true;
                // The transfer checkbox stays hidden for stage "1" or when the user is not an
                // admin.
                if (u.Kdtahap.Trim() == "1" || !ConstantUI.StatusAdmin)
                {
                    this.uchk_Transfer.Visible = false;
                }
            }
            catch (Exception ex)
            {
                UtilityUI.AddMessage(this.Page, ex);
            }
            this.ulbl_title.Text = this.Title;
        }
    }

    /// <summary>
    /// Restores the user fields from the posted form and wires both lookup buttons. Each button's
    /// OnClick passes client IDs so the popup can write the RET_/PKRET_ columns back into those
    /// text boxes.
    /// </summary>
    private void InitJs()
    {
        this.utxt_Userid.Text = Request[this.utxt_Userid.UniqueID];
        this.utxt_Nama.Text = Request[this.utxt_Nama.UniqueID];

        ubtn_Lookup.Attributes.Add("OnClick", string.Format("return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupUser&RET_Userid=1&RET_Nama=3','{0}','{1}')",
                    this.utxt_Userid.UniqueID, this.utxt_Nama.UniqueID));
        this.ubtn_Lookup_unit.Attributes.Add("OnClick", string.Format("return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=All&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')",
                    this.utxt_Kdunit.UniqueID, this.utxt_Nmunit.UniqueID, this.utxt_Unitkey.UniqueID));
    }
    /// <summary>
    /// Both stage dropdowns are filled from separate View("All") calls, with Uraian as the text and
    /// Kdtahap as the value.
    /// </summary>
    private void BindTahap()
    {
        try
        {
            this.uddl_Tahap.Items.Clear();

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
            UtilityUI.AddMessage(this.Page, ex);
        }
    }
    #endregion

    #region "===Button Click"

    /// <summary>
    /// Only the unit key goes to Transfer. An empty key makes Transfer process every unit.
    /// </summary>
    protected void ubtn_ok_Click(object sender, ImageClickEventArgs e)
    {
        DaftunitControl dc = new DaftunitControl();
        dc.Unitkey = this.utxt_Unitkey.Text;
        Transfer(dc);
    }
    protected void uddl_Tahap_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.ulbl_Error.Text = "";
        //cegah transfer ke tahap 1 dan tahap bukan admin
        this.uchk_Transfer.Visible = true;
        // DropDownList.Text returns the selected value, which is the Kdtahap code.
        if (((DropDownList)sender).Text.Trim() == "1" || !ConstantUI.StatusAdmin)
        {
            this.uchk_Transfer.Visible = false;
        }
    }
    #endregion
    #region "== Transfer ==="
    private void Transfer(DaftunitControl dc)
    {

        SqlConnection myConn = new SqlConnection();
        SqlCommand myCmd = new SqlCommand();
        // The server and database come from session, and the credentials come from
        // CRConnectionInfo.
        string dbnm = Session[ConstantApp.SESSION_DB].ToString();
        string srvnm = Session[ConstantApp.SESSION_SERVER].ToString();
        string uid = CRConnectionInfo.GetUID();
        string pwd = CRConnectionInfo.GetPWD();
        myConn.ConnectionString = "uid=" + uid + ";pwd=" + pwd +
          ";Data Source=" + srvnm + ";Initial Catalog=" + dbnm + "";

        myCmd.Connection = myConn;
        myCmd.CommandType = CommandType.StoredProcedure;
        myCmd.CommandText = "WSP_TransferDPASKPD";
        myCmd.Parameters.Add("@tgl", SqlDbType.DateTime, 10).Value = this.ucal_Tgl.SelectedDate;
        myCmd.Parameters.Add("@unitkey", SqlDbType.Char, 10).Value = dc.Unitkey;
        // The stage code is fetched once and shared by every unit in the loop.
        myCmd.Parameters.Add("@kdtahap", SqlDbType.Char, 2).Value = TahapControl.GetTahapan(dc.GetAdapter());
        myCmd.Parameters.Add("@isvalid", SqlDbType.Bit, 10).Value = true;
        myCmd.Parameters.Add("@isdelins", SqlDbType.Bit, 10).Value = true;

        DaftunitControl dcun = new DaftunitControl();
        dcun.Unitkey = dc.Unitkey;
        dcun.Kdunit = this.utxt_Kdunit.Text.Trim();
        IList unlst = null;
        // An empty key lists all units through "AllUnit". Otherwise "UnitTrans" is filtered by the
        // key and the trimmed Kdunit.
        if (dc.Unitkey == "")
        {
            unlst = dcun.View("AllUnit");
        } else
        {
            unlst = dcun.View("UnitTrans");
        }
        foreach (DaftunitControl udc in unlst)
        {
            // Only units whose Type is "D" are transferred. All others are skipped silently.
            if (udc.Type == "D")
            {
                try
                {
                    // dc is overwritten so the event log records the unit just processed.
                    dc.Unitkey = udc.Unitkey;
                    // The command and connection are reused, and only @unitkey changes for each
                    // unit.
                    myCmd.Parameters["@unitkey"].Value = udc.Unitkey; 
                    myConn.Open();
                    myCmd.CommandTimeout = 60000;
                    myCmd.ExecuteNonQuery();
                    myConn.Close();
                    this.ulist_status.Items.Add("Transfer unit " + udc.Nmunit + " berhasil!");
                    //catat eventlog
                    EventlogControl.Log(HttpContext.Current, dc, "11", "WSP_TransferDPASKPD");
                }
                catch (Exception ex)
                {
                    // A failure is recorded for that unit and the loop continues with the next
                    // one.
                    myConn.Close();
                    this.ulist_status.Items.Add("Transfer unit " + udc.Nmunit + " gagal karena " + ex.Message + "!");
                }
            }
        }
    }

    #endregion
}
