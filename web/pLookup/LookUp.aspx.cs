using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using eko.FlexDataAccess.Persistent;
using Usadi.Valid49.BO;

// What the lookup pop-ups share: a table of rows, each choosable one handing values to the opener.
public class LookUpPage : Page
{
    protected Literal ulit_rows;

    // lists columns 1 and 2 of each row, indented by its level; a row of the level asked (any when null)
    // hands the columns that RET_x=n / PKRET_x=n name, in their order in the url, to the opener
    protected void Show(IList rows, string[] cols, string levelCol, string level)
    {
        StringBuilder sb = new StringBuilder();
        foreach (PersistentObject o in rows)
        {
            string lv = levelCol == null ? "0" : (o.Get(levelCol) ?? "").Trim();
            string pick = "";
            if (level == null || lv == level)
            {
                List<string> v = new List<string>();
                foreach (string k in Request.QueryString.AllKeys)
                    if (k != null && (k.StartsWith("RET_") || k.StartsWith("PKRET_")))
                        v.Add("'" + HttpUtility.JavaScriptStringEncode(o.Get(cols[int.Parse(Request.QueryString[k])])) + "'");
                pick = " onclick=\"" + HttpUtility.HtmlAttributeEncode("jsLookUpPick([" + string.Join(",", v) + "])") + "\" style=\"cursor:pointer\"";
            }
            sb.AppendFormat("<tr{0}><td style=\"padding-left:{1}em\">{2}</td><td>{3}</td></tr>", pick, lv,
                HttpUtility.HtmlEncode(o.Get(cols[1])), HttpUtility.HtmlEncode(o.Get(cols[2])));
        }
        ulit_rows.Text = sb.ToString();
    }
}

// LookUp.aspx?stmt=<view key>&RET_...: the rows of a user or unit view
public partial class pLookup_LookUp : LookUpPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string stmt = Request["stmt"];
        if (stmt == "LookupUser")
            Show(new WebuserControl().View(stmt), new[] { "Groupid", "Userid", "Namauser", "Namauser" }, null, null);
        else
            Show(new DaftunitControl().View(stmt), new[] { "Unitkey", "Kdunit", "Nmunit" }, null, null);
    }
}
