using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

// LookUpBakFile.aspx: the files in Temp (where exports land); choosing one puts its name into the opener's file field
public partial class pLookup_LookUpBakFile : Page
{
    protected Literal ulit_rows;

    protected void Page_Load(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder();
        string[] files = Directory.GetFiles(Server.MapPath("~/Temp"));
        Array.Sort(files);
        foreach (string f in files)
        {
            string n = Path.GetFileName(f);
            sb.AppendFormat("<tr onclick=\"{0}\" style=\"cursor:pointer\"><td>{1}</td></tr>",
                HttpUtility.HtmlAttributeEncode("jsLookUpFile('" + HttpUtility.JavaScriptStringEncode(n) + "')"), HttpUtility.HtmlEncode(n));
        }
        ulit_rows.Text = sb.ToString();
    }
}
