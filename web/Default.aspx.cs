/*
 * The load shows the login panel when the session has no DataUser and the home panel with user and
 * stage info when it does. The login click loads the user by its primary key, checks the encoded
 * password and the block flag, and only then fills the session with the user, server, database,
 * stage, menu and unit, and sets the admin flag. It then redirects to this page, so the next load
 * shows the home panel.
 */
using System;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using CoreNET.Common.Base;
using CoreNET.Common.UI;
using Usadi.Valid49.BO;

// Login and home page: logs a user in and fills the session the pages read.
public partial class _Default : System.Web.UI.Page
{
    protected Panel upnl_login, upnl_home;
    protected TextBox utxt_Userid, utxt_Pwd;
    protected Button ubtn_Login;
    protected Label ulbl_user, ulbl_tahap, ulbl_error;

    protected void Page_Load(object sender, EventArgs e)
    {
        WebuserControl user = (WebuserControl)Session["DataUser"];
        upnl_login.Visible = user == null;
        upnl_home.Visible = user != null;
        if (user != null)
        {
            ulbl_user.Text = user.Userid + " - " + user.Namauser;
            ulbl_tahap.Text = TahapControl.GetInfoTahapan(Context, user, false);
        }
    }

    protected void ubtn_Login_Click(object sender, EventArgs e)
    {
        WebuserControl user = new WebuserControl();
        user.Userid = utxt_Userid.Text.Trim();
        user = (WebuserControl)user.Load("PK");

        // the same check as pSistem_SetPassword's
        String pwd_enc = UtilityUI.Encode(utxt_Pwd.Text);
        // The encoded input must equal the stored password either exactly or after trimming the
        // stored value.
        if (user == null || (!user.Pwd.Equals(pwd_enc) && !pwd_enc.Equals(user.Pwd.Trim())))
        {
            ulbl_error.Text = "User id atau password salah!";
            return;
        }
        // A null Blokid counts as "0"; any other trimmed value refuses the login.
        if ((user.Blokid ?? "0").Trim() != "0")
        {
            ulbl_error.Text = "User anda diblokir, hubungi admin!";
            return;
        }

        Session["DataUser"] = user;
        Session[ConstantApp.SESSION_SERVER] = ConfigurationManager.AppSettings["server"];
        Session[ConstantApp.SESSION_DB] = ConfigurationManager.AppSettings["database"];
        Session["KDTAHAP"] = user.Kdtahap.Trim();
        Session["MENU"] = "";
        // The unit is loaded only for users that have a Unitkey; otherwise Session["Daftunit"] is
        // left as it was.
        if (!string.IsNullOrEmpty(user.Unitkey))
        {
            DaftunitControl unit = new DaftunitControl();
            unit.Unitkey = user.Unitkey;
            Session["Daftunit"] = unit.Load("PK");
        }
        ConstantUI.StatusAdmin = user.Groupid.Trim() == "ADMIN";
        TahapControl.GetInfoTahapan(Context, user, true);
        Response.Redirect("~/Default.aspx");
    }
}
