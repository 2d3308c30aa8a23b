/*
 * Changes the signed-in user's password. The typed old password is encoded and compared with the
 * stored one, the new pair is checked by AppuserControl.IsValidPwd, and the encoded new password
 * is written with Update("Pwd").
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CoreNET.Common.Base;
using CoreNET.Common.BO;
using CoreNET.Common.UI;
using Usadi.Valid49.BO;

public partial class pSistem_SetPassword : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.InitJs();
    }

    private void InitJs()
    {
    }

    protected void ubtn_ubah_Click(object sender, ImageClickEventArgs e)
    {
        WebuserControl user = (WebuserControl)Session["DataUser"];

        //cek old password
        String str_oldpwd_enc = UtilityUI.Encode(this.utxt_Pwd.Text);
        // Compared both as stored and trimmed, so a stored value with trailing spaces still
        // matches.
        if (!user.Pwd.Equals(str_oldpwd_enc) && !str_oldpwd_enc.Equals(user.Pwd.Trim()))
        {
            UtilityUI.AddMessage(this.Page, "Password lama salah!");
            return;
        }

        //cek validasi new/ulang password. 
        //kalau valid jadi masih dalam bentuk raw/plain password
        string msg = AppuserControl.IsValidPwd(user.Userid.Trim(), utxt_NewPwd.Text.Trim(), utxt_UlangPwd.Text);
        // An empty message means valid; any other text is shown and nothing is saved.
        if (msg != "")
        {
            UtilityUI.AddMessage(this.Page, msg);
            return;
        }

        // Stored in the same encoded form that the old-password check compares against.
        String str_pwd_enc = UtilityUI.Encode(this.utxt_NewPwd.Text);
        user.Pwd = str_pwd_enc;
        try
        {
            user.Update("Pwd");
            UtilityUI.AddMessage(this.Page, "Update password berhasil!");
        }
        catch (Exception err)
        {
            UtilityUI.AddMessage(this.Page, err);
        }
    }

}
