/*
 * Copies activity (kegiatan) data within one unit through the WSP_CopyRkaKegiatan stored
 * procedure. The user picks a unit plus a source and a second activity through tree lookups, whose
 * results are reread from the posted form on every request. When the transfer checkbox is ticked,
 * ubtn_ok_Click runs a stage-3 emptiness check and then calls Transfer. Transfer lists the target
 * activities and executes the procedure once per activity, writing per-activity status lines.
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

public partial class pSistem_Konfigurasi4 : System.Web.UI.Page
{
    #region "===Page_Load/Page_PreRender"
    /// <summary>
    /// All nine lookup fields (unit, source activity, second activity) are reread from the raw post
    /// because the lookup popups fill them on the client.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        InitJs();
        this.utxt_Unitkey.Text = Request[this.utxt_Unitkey.UniqueID];
        this.utxt_Kdunit.Text = Request[this.utxt_Kdunit.UniqueID];
        this.utxt_Nmunit.Text = Request[this.utxt_Nmunit.UniqueID];

        this.utxt_Kdkegunit.Text = Request[this.utxt_Kdkegunit.UniqueID];
        this.utxt_Nukeg.Text = Request[this.utxt_Nukeg.UniqueID];
        this.utxt_Nmkegunit.Text = Request[this.utxt_Nmkegunit.UniqueID];

        this.utxt_Kdkegunit2.Text = Request[this.utxt_Kdkegunit2.UniqueID];
        this.utxt_Nukeg2.Text = Request[this.utxt_Nukeg2.UniqueID];
        this.utxt_Nmkegunit2.Text = Request[this.utxt_Nmkegunit2.UniqueID];
        // The unit from session "Daftunit" is only the first-load default. Later posts keep the
        // looked-up value.
        if (!this.Page.IsPostBack)
        {
            DaftunitControl dc = (DaftunitControl)Session["Daftunit"];
            if (dc != null)
            {
                this.utxt_Unitkey.Text = dc.Unitkey;
                this.utxt_Kdunit.Text = dc.Kdunit;
                this.utxt_Nmunit.Text = dc.Nmunit;
            }

            this.ulbl_title.Text = this.Title;
        }
    }

    /// <summary>
    /// There are three lookups. Each passes client IDs for code, name and key so the popup can
    /// return Nukeg/Nmkegunit (or Kdunit/Nmunit) and the primary key into those fields.
    /// </summary>
    private void InitJs()
    {
        ubtn_Lookup_unit.Attributes.Add("OnClick", string.Format("return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=All&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')",
                    this.utxt_Kdunit.UniqueID, this.utxt_Nmunit.UniqueID, this.utxt_Unitkey.UniqueID));

        this.ubtn_Lookup_keg.Attributes.Add("OnClick", string.Format("return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=1&Query=Baru&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0','{0}','{1}', '{2}')",
                    this.utxt_Nukeg.UniqueID, this.utxt_Nmkegunit.UniqueID, this.utxt_Kdkegunit.UniqueID));

        ubtn_Lookup_keg2.Attributes.Add("OnClick", string.Format("return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Kegunit&key1=Kdkegunit&key2=Nukeg&key3=Nmkegunit&key4=Type&key5=Levelkeg&Level=1&Query=Baru&RET_Nukeg=1&RET_Nmkegunit=2&PKRET_Kdkegunit=0','{0}','{1}', '{2}')",
                    this.utxt_Nukeg2.UniqueID, this.utxt_Nmkegunit2.UniqueID, this.utxt_Kdkegunit2.UniqueID));
    }

    /// <summary>
    /// Stores a RaskrControl holding the current unit and stage in Session["LookupPar"].
    /// </summary>
    public void lookup_unit_Click(object sender, ImageClickEventArgs e)
    {
        RaskrControl rc = new RaskrControl();
        rc.Unitkey = this.utxt_Unitkey.Text;
        rc.Kdunit = this.utxt_Kdunit.Text;
        rc.Kdtahap = TahapControl.GetTahapan(HttpContext.Current);
        Session["LookupPar"] = rc;
    }
    #endregion

    #region "===Button Click"

    protected void ubtn_ok_Click(object sender, ImageClickEventArgs e)
    {
        // Status lines from the previous run are cleared first, so the list shows only this run.
        ulist_status.Items.Clear();
        TahapsahControl.SetSahNull();
        string res = "";
        // When the checkbox is unticked, nothing is copied and the error label is simply cleared
        // at the end.
        if (this.uchk_Transfer.Checked)
        {
            TahapControl tc = new TahapControl();
            tc.Unitkey = this.utxt_Unitkey.Text.Trim();
            tc.Kdtahap = TahapControl.GetTahapan(HttpContext.Current);
            try
            {
                //Validasi tahap 3 harus kosong
                try
                {
                    // For stage "3", the check uses the unit held in session, not the one in the
                    // text box. Any existing row from RaskrtlControl View("PK") cancels the copy.
                    if (tc.Kdtahap.Trim() == "3")
                    {
                        DaftunitControl dcun = (DaftunitControl)HttpContext.Current.Session["Daftunit"];
                        if (dcun != null)
                        {
                            RaskrtlControl rtc = new RaskrtlControl();
                            rtc.Unitkey = dcun.Unitkey;
                            rtc.Kdtahap = tc.Kdtahap;
                            IList lst = rtc.View("PK");
                            if (lst.Count > 0)
                            {
                                UtilityUI.AddMessage(this.Page, "Transfer dibatalkan!Data untuk tahap " + tc.Kdtahap + " tidak kosong!");
                                return;
                            }
                        }
                    }
                }
                catch (Exception) { }

                Transfer(tc);
            }
            catch (Exception ex)
            {
                // Carriage returns and newlines are stripped, and double quotes become single,
                // giving a one-line message for the error label.
                res = UtilityUI.GetExceptionMessage(ex).Replace("\r", "").Replace("\n", "").Replace("\"", "'");
                this.ulbl_Error.Text = res;
                return;
            }
        }
        // Reached on success or when unticked, where res is still empty, so any earlier error text
        // is cleared.
        this.ulbl_Error.Text = res;
    }
    protected void uddl_Tahun_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    #endregion

    #region "== Transfer ==="
    /// <summary>
    /// dc supplies only the unit key and the event-log context. The activities and stage come from
    /// the page fields and TahapControl.GetTahapan.
    /// </summary>
    private void Transfer(TahapControl dc)
    {

        SqlConnection myConn = new SqlConnection();
        SqlCommand myCmd = new SqlCommand();
        string dbnm = Session[ConstantApp.SESSION_DB].ToString();
        string srvnm = Session[ConstantApp.SESSION_SERVER].ToString();
        string uid = CRConnectionInfo.GetUID();
        string pwd = CRConnectionInfo.GetPWD();
        myConn.ConnectionString = "uid=" + uid + ";pwd=" + pwd +
          ";Data Source=" + srvnm + ";Initial Catalog=" + dbnm + "";

        myCmd.Connection = myConn;
        myCmd.CommandType = CommandType.StoredProcedure;
        myCmd.CommandText = "WSP_CopyRkaKegiatan";
        myCmd.Parameters.Add("@unitkey", SqlDbType.Char, 10).Value = dc.Unitkey;
        // @kdkegunit stays fixed at the source activity for every call in the loop.
        myCmd.Parameters.Add("@kdkegunit", SqlDbType.Char, 10).Value = this.utxt_Kdkegunit.Text;
        // This starting value is replaced inside the loop. The second-activity field serves as the
        // filter for View("Copy").
        myCmd.Parameters.Add("@kdkegunit2", SqlDbType.Char, 10).Value = this.utxt_Kdkegunit2.Text;
        myCmd.Parameters.Add("@kdtahap", SqlDbType.Char, 10).Value = TahapControl.GetTahapan(HttpContext.Current);
        // @isdelins follows the delete checkbox.
        myCmd.Parameters.Add("@isdelins", SqlDbType.Bit, 10).Value = this.uchk_Delete.Checked;

        KegunitControl kdc = new KegunitControl();
        kdc.Unitkey = this.utxt_Unitkey.Text;
        kdc.Kdkegunit = this.utxt_Kdkegunit2.Text;
        kdc.Kdtahap = TahapControl.GetTahapan(HttpContext.Current);

        // Example: if "Copy" returns activities A and B, the procedure runs twice, with
        // @kdkegunit2 set to A and then to B.
        IList lst = kdc.View("Copy");

        foreach (KegunitControl unc in lst)
        {
            try
            {
                // Only @kdkegunit2 changes per activity, while the connection and other parameters
                // are reused.
                myCmd.Parameters["@kdkegunit2"].Value = unc.Kdkegunit;
                myConn.Open();
                myCmd.CommandTimeout = 60000;
                myCmd.ExecuteNonQuery();
                myConn.Close();
                this.ulist_status.Items.Add("Copy Kegiatan " + unc.Nmkegunit + " berhasil!");
                //catat eventlog
                EventlogControl.Log(HttpContext.Current, dc, "11", "WSP_CopyRkaKegiatan");
            }
            catch (Exception ex)
            {
                // A failed activity is reported and the loop goes on with the rest.
                myConn.Close();
                this.ulist_status.Items.Add("Copy Kegiatan " + unc.Nmkegunit + " gagal karena " + ex.Message + "!");
            }

        }
    }

    #endregion
}
