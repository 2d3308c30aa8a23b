/*
 * Lets the user pick a unit through a tree lookup and lists that unit's ANTARBYR rows in a paged
 * grid. On execute it saves an optional uploaded file and hands a parameter table to
 * DbUtil.ExecTransfer. The unit key, code and name live in three textboxes that client script
 * fills and that Page_Load reads back from the request on every postback, so every handler sees
 * the last chosen unit. The year dropdown is fixed to the configured current year.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Usadi.Valid49.BO;
using Usadi.Valid49.Util;

public partial class pSistem_Konfigurasi5 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        InitJs();
        // Reading from the raw request keeps the values the lookup script wrote into these fields.
        utxt_Unitkey.Text = Request[utxt_Unitkey.UniqueID];
        utxt_Kdunit.Text = Request[utxt_Kdunit.UniqueID];
        utxt_Nmunit.Text = Request[utxt_Nmunit.UniqueID];
        if (!Page.IsPostBack)
        {
            int tahun = DateTime.Now.Year;
            uddl_Thn.Items.Clear();
            // Eleven years centred on the current one: year Y gives Y-5 through Y+5.
            for (int i = tahun - 5; i <= tahun + 5; i++)
            {
                uddl_Thn.Items.Add(i.ToString());
            }
            uddl_Thn.Text = PemdaControl.GetConfigVal("cur_thang");
            // Disabled so the configured year selected on the line above stays the one used.
            uddl_Thn.Enabled = false;
        }
    }

    private void BindThang()
    {
        try
        {
            // Cleared first so a failed load leaves an empty list; the catch only reports the
            // error.
            this.uddl_thang.Items.Clear();
            TahunControl t = new TahunControl();
            this.uddl_thang.DataSource = t.View("All");
            this.uddl_thang.DataTextField = "Nmtahun";
            this.uddl_thang.DataValueField = "Kdtahun";
            this.uddl_thang.DataBind();
        }
        catch (Exception err)
        {
            UtilityUI.AddMessage(this.Page, err);
        }
    }

    private void InitJs()
    {
        // The lookup returns the unit code, name and key into the three fields whose ids are
        // passed, in that order.
        ubtn_Lookup_unit.Attributes.Add("OnClick",
                string.Format("return jsOpenLookUp3('../pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit&key4=Type&key5=Kdlevel&Level=3&Query=All&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0','{0}','{1}', '{2}')",
                    utxt_Kdunit.UniqueID, utxt_Nmunit.UniqueID, utxt_Unitkey.UniqueID));
    }

    public void lookup_unit_Click(object sender, ImageClickEventArgs e)
    {
        RaskrControl rask = new RaskrControl();
        rask.Unitkey = utxt_Unitkey.Text;
        rask.Kdunit = utxt_Kdunit.Text;
        rask.Kdtahap = TahapControl.GetTahapan(HttpContext.Current);
        // Keeps the chosen unit and the current stage in Session["LookupPar"] before refreshing
        // the grid.
        Session["LookupPar"] = rask;
        grid_view();
    }

    private void grid_view()
    {
        SqlConnection cn = new SqlConnection();

        string dbs = Session[ConstantApp.SESSION_DB].ToString();
        string servers = Session[ConstantApp.SESSION_SERVER].ToString();
        string uids = CRConnectionInfo.GetUID();
        string pwds = CRConnectionInfo.GetPWD();

        cn.ConnectionString = "uid=" + uids + ";pwd=" + pwds + ";Data Source=" +
                              servers + ";Initial Catalog=" +
                              dbs + "";

        // The unit key is passed as a parameter rather than joined into the SQL text; Fill opens
        // and closes the connection itself.
        SqlDataAdapter da = new SqlDataAdapter("SELECT a.NOSPM,a.TGLSPM, a.NOSPP  FROM ANTARBYR a where a.unitkey=@unitkey", cn);
        da.SelectCommand.Parameters.AddWithValue("@unitkey", utxt_Unitkey.Text);
        DataSet ds = new DataSet();
        da.Fill(ds, "ANTARBYR");
        // Data is not cached, so every paging step and every lookup runs the query again.
        GV_Kirim.DataSource = ds;
        GV_Kirim.DataBind();
    }

    protected void GV_Kirim_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The index is set before the query so DataBind shows the requested page.
        GV_Kirim.PageIndex = e.NewPageIndex;
        grid_view();
    }

    private void KirimDB()
    {
        string pathtemp = Server.MapPath("../Template/");
        string pathfinal = Server.MapPath("../Temp/");
        string tahun = uddl_Thn.SelectedItem.Text;
        string kdtahun = uddl_thang.SelectedValue;
        string fileuploaded = "";

        // The upload is optional; without one, FILEUPLOADED stays "".
        if (utxt_file.PostedFile != null && utxt_file.PostedFile.ContentLength > 0)
        {
            // GetFileName drops any client-side directory, so the file lands in ../TempDb/ under
            // its bare name.
            string fn = Path.GetFileName(utxt_file.PostedFile.FileName);
            fileuploaded = Server.MapPath("../TempDb/") + fn;
            // Names that FileUtil.IsServerFile flags are refused before anything is written.
            if (FileUtil.IsServerFile(fn))
            {
                ulbl_Error.Text = "file ini tidak bisa di simpan";
                return;
            }
            try
            {
                utxt_file.PostedFile.SaveAs(fileuploaded);
            }
            catch (Exception ex)
            {
                ulbl_Error.Text = "Error :" + ex.Message;
                return;
            }
        }

        // The keys in this table are what ExecTransfer receives; MODE repeats the mode that is
        // also passed separately.
        Hashtable par = new Hashtable();
        par["MODE"] = this.Page.Request["mode"];
        par["KODE"] = this.Page.Request["kode"];
        par["UNITKEY"] = utxt_Unitkey.Text;
        par["KDUNIT"] = utxt_Kdunit.Text;
        par["NMUNIT"] = utxt_Nmunit.Text;
        par["PATHTEMP"] = pathtemp;
        par["PATHFINAL"] = pathfinal;
        par["FILEUPLOADED"] = fileuploaded;
        par["KDTAHUN"] = kdtahun;
        par["TAHUN"] = tahun;
        // The stage comes from the session value set when the user switched stage.
        par["KDTAHAP"] = Session["KDTAHAP"].ToString();

        string mode = this.Page.Request["mode"];
        DbUtil.ExecTransfer(HttpContext.Current, mode, par);
    }

    protected void ubtn_exec_Click(object sender, EventArgs e)
    {
        KirimDB();
    }

    /// <summary>
    /// Runs WSP_LoadSPM for the unit in dc with a 60000-second command timeout, then logs the call.
    /// </summary>
    private void Transfer(DaftunitControl dc)
    {
        SqlConnection cn = new SqlConnection();
        SqlCommand cs = new SqlCommand();

        string dbs = Session[ConstantApp.SESSION_DB].ToString();
        string servers = Session[ConstantApp.SESSION_SERVER].ToString();
        string uids = CRConnectionInfo.GetUID();
        string pwds = CRConnectionInfo.GetPWD();

        cn.ConnectionString = "uid=" + uids + ";pwd=" + pwds + ";Data Source=" +
                              servers + ";Initial Catalog=" +
                              dbs + "";

        cs.Connection = cn;
        cs.CommandType = CommandType.StoredProcedure;
        cs.CommandText = "WSP_LoadSPM";
        cs.Parameters.Add("@unitkey", SqlDbType.Char, 10).Value = dc.Unitkey;
        cn.Open();
        cs.CommandTimeout = 60000;
        cs.ExecuteNonQuery();
        GV_Kirim.DataBind();
        cn.Close();

        EventlogControl.Log(HttpContext.Current, dc, "11", "WSP_LoadSPM");
    }
}
