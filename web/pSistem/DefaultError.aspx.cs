/*
 * Sets the message shown on the error page, only on the first request and not on postbacks. A
 * non-empty msg request value wins and is shown HTML-encoded. Otherwise WebsetControl.GetValset is
 * read under the key "Message", and a fixed text is used when that comes back null or empty. Only
 * in this fallback branch is ErrorControl.SaveError called, with an empty string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Usadi.Valid49.BO;





public partial class pSistem_DefaultError : System.Web.UI.Page
{

    #region THIS PAGE EVENT
    // operasi pada saat page diload
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            if (this.Page.Request["msg"] != "" && this.Page.Request["msg"]!=null)
            {
                // Encoding stops any markup in the request value from being rendered as HTML in
                // the label.
                label1.Text = HttpUtility.HtmlEncode(this.Page.Request["msg"]);
            }
            else
            {
                string EM = WebsetControl.GetValset(Context,"Message");
                if (EM == "" || EM == null)
                {
                    label1.Text = "User anda ditolak sementara oleh server, server down atau ada penyimpangan pada aplikasi.Cobalah untuk merestart browser. Jika masalah berlanjut, hubungi admin!";
                }
                else
                {
                    label1.Text = EM;
                }
                ErrorControl.SaveError("");
           }
                


        }
    }

  
    #endregion

}
