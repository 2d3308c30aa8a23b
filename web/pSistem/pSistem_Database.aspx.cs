/*
 * Builds a data-transfer form and runs the chosen transfer through DbUtil.ExecTransfer. The form's
 * layout depends on the id and mode query values and on the execute button's caption, which is
 * read after BindPilihData passes the button to DbUtil.SetCaption. InitJS and BindPilihData run on
 * every request. The year list, panel visibility, source-database name and current-database name
 * are set only on the first GET. On execute, any uploaded file is saved under ../TempDb/, and its
 * path travels with the form, query and session values in one Hashtable.
 */
using System;
using System.Web;
using System.IO;
using System.Collections;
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

public partial class pSistem_Database : System.Web.UI.Page
{
    /// <summary>
    /// InitJS runs first, so the execute button's caption is already set when the first-load
    /// branches below compare against it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        InitJS();

        // The three unit boxes are reassigned from the raw form data under their UniqueID, the
        // same names InitJS gives the lookup script, so values the popup writes in the browser are
        // read back on postback; on a first GET nothing is posted and they end up empty.
        otxt_Unitkey.Text = Request[otxt_Unitkey.UniqueID];
        utxt_Kdunit.Text = Request[utxt_Kdunit.UniqueID];
        utxt_Nmunit.Text = Request[utxt_Nmunit.UniqueID];
        
        if (!Page.IsPostBack)
        {
            // Only this id shows Panel1 with the tahun list and hides Panel3 and Pnldbrkpd; other
            // ids leave those panels untouched here.
            if (Request["id"] == "30120")
            {
                Panel1.Visible = true;
                Panel3.Visible = false;
                Pnldbrkpd.Visible = false;
                BindThang();
            }
            // bind tahun
            int year = DateTime.Now.Year;
            // BindPilihData already ran in InitJS on this request; it clears both lists first, so
            // the second run leaves no duplicates.
            BindPilihData();

            // The list gets 11 years, from five before the current year to five after.
            uddl_Thn.Items.Clear();
            for (int i = year - 5; i <= year + 5; i++)
                uddl_Thn.Items.Add(i.ToString());

            // Setting Text selects the item whose value equals cur_thang; that value must be one
            // of the 11 years, otherwise the setter throws outside the try and the page fails.
            uddl_Thn.Text = PemdaControl.GetConfigVal("cur_thang");
            uddl_Thn.Enabled = false;

            uchk_delin.Visible = false;
            uchk_copy.Visible = false;

            uddl_kdgaji.Visible = false;
            uddl_bulan.Visible = false;

            try
            {
                // If MENU is missing from the session or mode from the query, an Equals call
                // throws and the empty catch skips every remaining step, including reading the
                // current database name into utxt_olddb.
                string menu = (string)Session["MENU"];
                string id = this.Page.Request["id"];
                string mode = this.Page.Request["mode"];

                // cek jenis transfer

                if (menu.Equals("utility") || mode.Equals("backupdm")
                    || mode.Equals("importcsv"))
                {
                    PnlUnit.Visible = false;
                    Pnldbinter.Visible = false;
                }

                if (menu.Equals("utility") || mode.Equals("restoredm")
                    || ubtn_exec.Text == "Kirim"
                    || ubtn_exec.Text.Contains("Hitung"))
                {
                    PnlFile.Visible = false;
                    Pnldbinter.Visible = false;
                }

                // Each caption chooses which inputs show and writes the source database name that
                // Transfer sends as NMDBINTER; most names append the configured year, so Tarik
                // Data RKA JKN with year Y gives V@LID49JKN_Y, while GAJI, BAST/Penyusutan and
                // KUA/PPAS use fixed names.
                if (ubtn_exec.Text == "Tarik Data RKA JKN")
                {
                    PnlFile.Visible = false;
                    Panel1.Visible = false;
                    ucal_Tgl.Visible = false;

                    utxt_dbinter.Text = "V@LID49JKN_" + uddl_Thn.Text;
                }
                else
                    if (ubtn_exec.Text == "Tarik Data SPJ JKN")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = true;
                    Panel1.Visible = false;
                    ucal_Tgl.Visible = false;
                    Label7.Visible = false;
                    uddl_bulan.Visible = true;

                    utxt_dbinter.Text = "V@LID49JKN_" + uddl_Thn.Text;
                }
                else if (ubtn_exec.Text == "Tarik Data GAJI")
                {
                    // This is the one branch that unlocks the year list; its database name carries
                    // no year, so a changed year only alters the TAHUN value Transfer sends.
                    PnlFile.Visible = false;
                    Panel1.Visible = false;
                    ucal_Tgl.Visible = false;
                    PnlUnit.Visible = true;
                    uddl_Thn.Enabled = true;
                    uddl_kdgaji.Visible = true;

                    Label6.Visible = false;
                    uddl_bulan.Visible = true;

                    utxt_dbinter.Text = "V@LID49MG";
                }
                else if (ubtn_exec.Text == "Tarik Data Realisasi BLUD")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = false;
                    Panel1.Visible = false;

                    utxt_dbinter.Text = "V@LID49BLUD_" + uddl_Thn.Text;
                }
                else if (ubtn_exec.Text == "Tarik Data RBA BLUD")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = false;
                    Panel1.Visible = false;
                    ucal_Tgl.Visible = false;
                    utxt_dbinter.Text = "V@LID49BLUD_" + uddl_Thn.Text;
                }
                else if (ubtn_exec.Text == "Tarik Data BAST" ||
                    ubtn_exec.Text == "Tarik Data Penyusutan")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = true;
                    Panel1.Visible = false;
                    Label6.Visible = false;

                    ucal_Tgl.Visible = true;

                    utxt_dbinter.Text = "V@LID49ASET_2018";
                }
                else if (ubtn_exec.Text == "Tarik Data BAST Persediaan")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = true;
                    Panel1.Visible = false;
                    Label6.Visible = false;
                    ucal_Tgl.Visible = true;
                    utxt_dbinter.Text = "V@LID49INV_" + uddl_Thn.Text;
                }
                else if (ubtn_exec.Text == "Tarik Data Persediaan")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = true;
                    Panel1.Visible = false;
                    Label6.Visible = false;
                    ucal_Tgl.Visible = true;
                    utxt_dbinter.Text = "V@LID49INV_" + uddl_Thn.Text;
                }
                else if (ubtn_exec.Text == "Tarik Data Piutang" ||
                    ubtn_exec.Text == "Tarik Data Penyisihan")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = true;
                    Panel1.Visible = false;
                    Label6.Visible = false;
                    ucal_Tgl.Visible = true;
                    utxt_dbinter.Text = "V@LID49MP_" + uddl_Thn.Text;
                }
                else if (ubtn_exec.Text == "Tarik Data KUA/PPAS")
                {
                    PnlFile.Visible = false;
                    PnlUnit.Visible = true;
                    Panel1.Visible = false;
                    Label6.Visible = false;
                    ucal_Tgl.Visible = false;

                    // Only KUA/PPAS shows the two checkboxes that Transfer sends as FLAG1 and
                    // FLAG2.
                    uchk_delin.Visible = true;
                    uchk_copy.Visible = true;

                    utxt_dbinter.Text = "V@LID49V4_RKPD";
                }

                // The connection is opened only long enough to read its database name into
                // utxt_olddb, then closed.
                MyDaoManager.GetDao(typeof(IDbDao));
                MyDaoManager.GetDaoManager().GetDaoSession().OpenConnection();
                utxt_olddb.Text = MyDaoManager.GetDaoManager().GetDaoSession().Connection.Database;

                MyDaoManager.GetDaoManager().GetDaoSession().CloseConnection();
            }
            catch (Exception)
            {
            }

        }


    }
    /// <summary>
    /// Fills uddl_thang from TahunControl, showing Nmtahun and keeping Kdtahun as the value
    /// Transfer sends as KDTAHUN; on failure a page message is shown and the list stays cleared.
    /// </summary>
    private void BindThang()
    {
        try
        {
            // tanpa paging
            uddl_thang.Items.Clear();
            TahunControl dbThn = new TahunControl();
            // bind
            uddl_thang.DataSource = dbThn.View("All");
            uddl_thang.DataTextField = "Nmtahun";
            uddl_thang.DataValueField = "Kdtahun";
            uddl_thang.DataBind();
        }
        catch (Exception exc)
        {
            UtilityUI.AddMessage(this.Page, exc);
        }

    }
    /// <summary>
    /// The id query value must parse as a long; a missing or non-numeric id makes long.Parse throw,
    /// and since InitJS calls this first, nothing else in Page_Load runs.
    /// </summary>
    private void BindPilihData()
    {
        uddl_data.Items.Clear();
        uddl_format.Items.Clear();

        long id = long.Parse(Request["id"]);

        DbUtil.SetCaption(id, this, uddl_data, PnlFormat,
            uddl_format, ulbl_file, utxt_file,
            ubtn_exec, Label11);
    }

    /// <summary>
    /// The onclick passes the UniqueIDs of the Kdunit, Nmunit and Unitkey boxes to jsOpenLookUp3,
    /// matching RET_ columns 1 and 2 and PKRET_ column 0; the leading return lets a false result
    /// cancel the image button's postback. Only the RKA JKN caption switches the statement to
    /// LookupDaftunitjkn.
    /// </summary>
    private void InitJS()
    {
        BindPilihData();

        if (ubtn_exec.Text == "Tarik Data RKA JKN")
        {
            /// LOOKUP RELATION

            ubtn_Lookup.Attributes.Add("OnClick",
                string.Format("return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupDaftunitjkn&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'" +
                                  ",'{0}','{1}','{2}')", utxt_Kdunit.UniqueID, utxt_Nmunit.UniqueID, otxt_Unitkey.UniqueID));

        }
        else
        {
            /// LOOKUP RELATION

            ubtn_Lookup.Attributes.Add("OnClick",
                string.Format("return jsOpenLookUp3('../pLookup/LookUp.aspx?stmt=LookupDaftunit&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0'" +
                                  ",'{0}','{1}','{2}')", utxt_Kdunit.UniqueID, utxt_Nmunit.UniqueID, otxt_Unitkey.UniqueID));
        }
        

    }

    protected void ubtn_Lookup_Click(object sender, ImageClickEventArgs e)
    {

    }

    /// <summary>
    /// Any exception here, including the refused-file one, propagates to ubtn_exec_Click, which
    /// reports it.
    /// </summary>
    private void Transfer()
    {
        string mode = Request["mode"];

        string pathtemplate = Server.MapPath("../Template/");
        string pathfinal = Server.MapPath("../Temp/");
        string pathtemp = Server.MapPath("../Tempdb/");

        // With no year item selected, SelectedItem is null and this line throws.
        string tahun = uddl_Thn.SelectedItem.Text;
        string kdtahun = uddl_thang.SelectedValue;
        string FileUploaded = "";

        if (utxt_file.PostedFile != null &&
            utxt_file.PostedFile.ContentLength > 0)
        {
            // Only the bare file name is kept and checked with FileUtil.IsServerFile before
            // anything is written; FILEUPLOADED stays empty when no file is posted.
            String fileName = Path.GetFileName(utxt_file.PostedFile.FileName);
            FileUploaded = Server.MapPath("../TempDb/") + fileName;
            if (FileUtil.IsServerFile(fileName))
                throw new Exception("file ini tidak bisa di simpan");

            try
            {
                utxt_file.PostedFile.SaveAs(FileUploaded);
            }
            catch (Exception exc)
            {
                // The caller's catch later overwrites this label with its own message.
                ulbl_error.Text = "Error :" + exc.Message;
                throw;
            }
        }

        Hashtable param = new Hashtable();

        #region — PARAMETER

        param["MODE"] = Page.Request["mode"];
        param["KODE"] = Page.Request["kode"];

        // INDEX and FORMAT carry list positions, not item values.
        param["INDEX"] = uddl_data.SelectedIndex;
        param["FORMAT"] = uddl_format.SelectedIndex;

        param["UNITKEY"] = otxt_Unitkey.Text;
        param["KDUNIT"] = utxt_Kdunit.Text;
        param["NMUNIT"] = utxt_Nmunit.Text;

        param["PATHTEMP"] = pathtemplate;
        param["PATHFINAL"] = pathfinal;
        param["FILEUPLOADED"] = FileUploaded;
        param["KDTAHUN"] = kdtahun;

        param["TAHUN"] = tahun;
        // KDTAHAP here and the database name below come from the session; a missing key makes
        // ToString throw before ExecTransfer runs.
        param["KDTAHAP"] = Session["KDTAHAP"].ToString();
        param["CREPL"] = uchk_Replace1.Checked;
        param["FLAG1"] = uchk_delin.Checked;
        param["FLAG2"] = uchk_copy.Checked;

        param["NMDBAKB"] = Session[CoreNET.Common.Base.ConstantApp.SESSION_DB].ToString();
        param["NMDBINTER"] = utxt_dbinter.Text;
        param["TANGGAL"] = ucal_Tgl.SelectedDate;
        param["KDGAJI"] = uddl_kdgaji.SelectedValue;
        param["BULAN"] = uddl_bulan.SelectedValue;

        #endregion

        DbUtil.ExecTransfer(HttpContext.Current, mode, param);
    }

    protected void ubtn_reset_Click(object sender, EventArgs e)
    {
        upnl_link.Visible = false;
    }


    protected void ulink_download_Click(object sender, EventArgs e)
    {
        try
        {
            String fileName = (string)Session["url"];

            Response.Redirect(fileName);

            Page.ClientScript.RegisterClientScriptBlock(sender.GetType(), "PopupReport", fileName, true);
        }
        catch (Exception exc)
        {
            UtilityUI.AddMessage(this.Page, exc);
        }
    }

    /// <summary>
    /// For a Kirim caption the link panel is shown before Transfer runs, so it stays visible even
    /// if the transfer fails. On success the message comes from DbUtil.GetMessage for the mode and
    /// kode values; on failure the label and a page message both show the exception.
    /// </summary>
    protected void ubtn_exec_Click(object sender, EventArgs e)
    {
        if (ubtn_exec.Text.Equals("Kirim"))
        {
            upnl_link.Visible = true;
        }

        String mode = Page.Request["mode"];
        String kode = Page.Request["kode"];

        try
        {
            Transfer();

            UtilityUI.AddMessage(Page,
                DbUtil.GetMessage(1, mode, kode));

            ulbl_error.Text = "";
        }
        catch (Exception exc)
        {
            ulbl_error.Text = UtilityUI.GetExceptionMessage(exc);

            UtilityUI.AddMessage(Page, exc);
        }
    }
}
