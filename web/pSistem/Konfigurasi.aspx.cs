/*
 * Lets a signed-in user switch budget stage (tahap), or reset another user's block flag or
 * password, depending on the id query value. An id ending in "103" means stage switch, "104" means
 * reset user and "105" means reset password. Page_Load shapes the form for that mode on first
 * load. ubtn_ok_Click first resolves the target user, which is either the session user or, when
 * the caller's group allows it, another user loaded by id, and then branches on the same id. In
 * stage mode an optional transfer runs WSP_WebTransfer for the chosen stage before the user's
 * stage is saved, and session state is refreshed only when the target is the signed-in user.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Usadi.Valid49.BO;
using Usadi.Valid49.Util;

public partial class pSistem_Konfigurasi : System.Web.UI.Page
{
    /// <summary>
    /// InitJs runs on every request before the first-load setup, so in stage mode the session
    /// user's id and name written below replace whatever InitJs copied from the request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        InitJs();
        if (!Page.IsPostBack)
        {
            upnl_pwdnew.Visible = false;
            WebuserControl user = (WebuserControl)Session["DataUser"];
            // Same rule as the server-side check in ubtn_ok_Click: only callers outside the
            // standard group, or admins, can pick another user.
            ubtn_Lookup.Visible = ((!Utility49.IsStandarGroup(HttpContext.Current)) || ConstantUI.StatusAdmin);
            if (Request ["id"].EndsWith("103"))
            {
                utxt_Userid.Text = user.Userid;
                utxt_Nama.Text = user.Namauser;
                this.BindTahap();
                try
                {
                    // Assumes stage codes are numbered from 1 in list order, so stage "3" selects
                    // index 2; a non-numeric or out-of-range code throws and is reported by the
                    // catch below.
                    this.uddl_Tahap.SelectedIndex = int.Parse(user.Kdtahap) - 1;
                    this.uchk_Transfer.Visible = true;
                    // Transfer is offered only to admins and never from stage "1";
                    // uddl_Tahap_SelectedIndexChanged applies the same rule when the selection
                    // changes.
                    if (user.Kdtahap.Trim() == "1" || !ConstantUI.StatusAdmin)
                    {
                        this.uchk_Transfer.Visible = false;
                    }
                }
                catch (Exception ex)
                {
                    UtilityUI.AddMessage(this.Page, ex);
                }
            }
            else if (Request["id"] == "104")
            {
                Title = "Reset User";
            }
            else if (Request["id"] == "105")
            {
                Title = "Reset Password";
                upnl_pwdnew.Visible = true;
            }
            // The stage panel belongs to the stage-switch mode only; both reset modes hide it.
            if (!Request["id"].EndsWith("103"))
            {
                upnl_tahap.Visible = false;
            }
            
            // Shows the title chosen above, or the page's own title in stage mode.
            ulbl_title.Text = Title;
        }
        
    }

    /// <summary>
    /// Copies the posted textbox values back from the raw request by UniqueID, so values the
    /// client-side lookup wrote into the fields survive the postback.
    /// </summary>
    private void InitJs()
    {
        utxt_Userid.Text = Request[utxt_Userid.UniqueID];
        utxt_Nama.Text = Request[utxt_Nama.UniqueID];

        // The client click opens the user lookup and hands it the ids of the two fields to fill;
        // returning the script's result lets it cancel the postback.
        ubtn_Lookup.Attributes.Add("OnClick",
                string.Format("return jsOpenLookUp2('../pLookup/LookUp.aspx?stmt=LookupUser&RET_Userid=1&RET_Nama=3','{0}','{1}')",
                    utxt_Userid.UniqueID, utxt_Nama.UniqueID));
    }

    private void BindTahap()
    {
        try
        {
            // Cleared first so a failed load leaves an empty list rather than stale stages; the
            // catch only reports the error.
            this.uddl_Tahap.Items.Clear();
            TahapControl t = new TahapControl();
            this.uddl_Tahap.DataSource = t.View("All");
            this.uddl_Tahap.DataTextField = "Uraian";
            this.uddl_Tahap.DataValueField = "Kdtahap";
            this.uddl_Tahap.DataBind();
        }
        catch (Exception err)
        {
            UtilityUI.AddMessage(this.Page, err);
        }
    }

    /// <summary>
    /// user starts as the same object as the session user, so when no other user is chosen the
    /// updates below change the session's object directly.
    /// </summary>
    protected void ubtn_ok_Click(object sender, ImageClickEventArgs e)
    {
        WebuserControl user_old = (WebuserControl)Session["DataUser"];
        WebuserControl user = user_old;

        TahapsahControl.SetSahNull();

        //UBAH RESET USER
        if (user_old.Userid.Trim() != utxt_Userid.Text)
        {
            // only a user who may look users up (ubtn_Lookup) may change another user
            if (Utility49.IsStandarGroup(HttpContext.Current) && !ConstantUI.StatusAdmin)
            {
                UtilityUI.AddMessage(this.Page, "Anda tidak berhak mengubah user lain!");
                return;
            }
            // Loads the record whose primary key is the typed Userid; a null result means no such
            // user and stops the click.
            user = new WebuserControl();
            user.Userid = utxt_Userid.Text;
            user = (WebuserControl)user.Load("PK");
            if (user == null)
            {
                UtilityUI.AddMessage(this.Page, "User id yang anda masukkan tidak terdefinisi!");
                return;
            }
        }

        if (Request["id"].EndsWith("103"))//Pindah tahapan.
        {
            string s = "";
            if (uchk_Transfer.Checked)
            {
                TahapControl tahap = new TahapControl();
                tahap.Kdtahap = uddl_Tahap.SelectedValue;
                try
                {
                    try
                    {
                        // Before a transfer into stage "3", it is refused when the session's unit
                        // already has RaskrtlControl rows for that stage. With no unit in session
                        // the check is skipped, and any exception raised by the check is swallowed
                        // so the transfer still runs.
                        if (tahap.Kdtahap.Trim() == "3")
                        {
                            Usadi.Valid49.BO.DaftunitControl du = (Usadi.Valid49.BO.DaftunitControl)Session["Daftunit"];
                            if (du != null)
                            {
                                RaskrtlControl rincian = new RaskrtlControl();
                                rincian.Unitkey = du.Unitkey;
                                rincian.Kdtahap = tahap.Kdtahap;
                                IList l = rincian.View("PK");
                                if (l.Count > 0)
                                {
                                    UtilityUI.AddMessage(this.Page, "Transfer gagal!Data untuk tahap " + tahap.Kdtahap + " tidak kosong!");
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // A failing transfer returns from the handler, so the user's stage is not
                    // changed after a failed procedure call.
                    this.Transfer(tahap);
                }
                catch (Exception err)
                {
                    // Flattens the message for the label: CR and LF are removed and double quotes
                    // become single, so 'bad "x"\r\n' becomes "bad 'x'".
                    s = UtilityUI.GetExceptionMessage(err).Replace("\r", "").Replace("\n", "").Replace("\"", "'");
                    ulbl_Error.Text = s;
                    return;
                }
            }

            try
            {
                user.Kdtahap = uddl_Tahap.SelectedValue;
                user.Update("");
                // Session stage and user are replaced only when the edited user is the signed-in
                // one; an admin changing someone else keeps their own stage.
                if (user_old.Userid.Trim().Equals(user.Userid.Trim()))
                {
                    Session["KDTAHAP"] = user.Kdtahap.Trim();
                    Session["DataUser"] = user;
                }
                TahapControl.GetInfoTahapan(HttpContext.Current, user, true);
                s = "Pindah tahapan anggaran berhasil!";
            }
            catch (Exception err)
            {
                s = UtilityUI.GetExceptionMessage(err).Replace("\r", "").Replace("\n", "").Replace("\"", "'");
                ulbl_Error.Text = s;
                return;
            }
            ulbl_Error.Text = s;
            Response.Redirect("~/Default.aspx");
        }
        else
        {
            try
            {
                if (Request["id"] == "104") //reset user
                {
                    // Reset user clears the block flag by writing "0" into Blokid.
                    user.Blokid = "0";
                    user.Update("Blok");
                }
                else if (Request["id"] == "105") //reset password
                {
                    // The length check uses the trimmed text, so "abc12" (5 characters) is
                    // rejected while 6 to 20 characters pass.
                    if (utxt_NewPwd.Text.Trim().Length < 6 || utxt_NewPwd.Text.Trim().Length > 20)
                    {
                        ulbl_Error.Text = "Jumlah karakter User ID harus 6-20 karakter!";
                        return;
                    }
                    // The confirmation must match exactly; on a mismatch nothing is stored.
                    if (utxt_NewPwd.Text == utxt_UlangPwd.Text)
                    {
                        // Stored as UtilityUI.Encode output, the same form pSistem_SetPassword
                        // compares the old password against.
                        string pwd_enc = UtilityUI.Encode(utxt_NewPwd.Text);
                        user.Pwd = pwd_enc;
                        user.Update("Pwd");
                        ulbl_Error.Text = ulbl_title.Text + " berhasil!";
                    }
                    else
                    {
                        ulbl_Error.Text = "Confirm Password Salah!";
                    }
                }
            }
            catch (Exception err)
            {
                string s = UtilityUI.GetExceptionMessage(err).Replace("\r", "").Replace("\n", "").Replace("\"", "'");
                ulbl_Error.Text = s;
                return;
            }
        }
    }

    /// <summary>
    /// ListControl.Text returns the selected value, so choosing stage "1", or being a non-admin,
    /// hides the transfer checkbox.
    /// </summary>
    protected void uddl_Tahap_SelectedIndexChanged(object sender, EventArgs e)
    {
        ulbl_Error.Text = "";
        this.uchk_Transfer.Visible = true;
        if (uddl_Tahap.Text.Trim() == "1" || !ConstantUI.StatusAdmin)
        {
            this.uchk_Transfer.Visible = false;
        }
    }


    /// <summary>
    /// Builds a SQL Server connection from the session's server and database names plus credentials
    /// from CRConnectionInfo. It then runs WSP_WebTransfer with the stage taken from the dropdown;
    /// dc is used only for the event log entry.
    /// </summary>
    private void Transfer(IDataControlUI dc)
    {
        SqlConnection cn = new SqlConnection();
        SqlCommand cs = new SqlCommand();

        string dbs = Session[ConstantApp.SESSION_DB].ToString();
        string servers = Session[ConstantApp.SESSION_SERVER].ToString();
        string uids = CRConnectionInfo.GetUID();
        string pwds = CRConnectionInfo.GetPWD();
        string kdtahap = this.uddl_Tahap.SelectedValue;

        cn.ConnectionString = "uid=" + uids + ";pwd=" + pwds + ";Data Source=" +
                              servers + ";Initial Catalog=" +
                              dbs + "";

        cs.Connection = cn;
        cs.CommandType = CommandType.StoredProcedure;
        cs.CommandText = "WSP_WebTransfer";
        cs.Parameters.Add("@kdtahap", SqlDbType.Char, 2).Value = kdtahap;
        cn.Open();
        try
        {
            cs.ExecuteNonQuery();
        }
        finally
        {
            // Closing in finally releases the connection even when the procedure throws, and the
            // exception then skips the log entry below.
            cn.Close();
        }

        EventlogControl.Log(HttpContext.Current, dc, "11", "WSP_WebTransfer");
    }
}
