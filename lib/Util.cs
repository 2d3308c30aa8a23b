using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using eko.FlexDataAccess;
using Usadi.Valid49.BO;

namespace Usadi.Valid49.Util
{
    public class Utility49
    {
        // the session's user is of the standard (non-admin) group
        public static bool IsStandarGroup(HttpContext ctx)
        {
            WebuserControl user = (WebuserControl)ctx.Session["DataUser"];
            return user != null && (user.Groupid ?? "").Trim() == "STANDAR";
        }
    }

    public class DbUtil
    {
        public static void SetCaption(long id, Page page, DropDownList data, Panel pnlFormat, DropDownList format,
            Label lblFile, HtmlInputFile file, Button exec, Label label11)
        {
        }

        // runs the mode's procedure WSP_<mode> with the entries of par as its parameters (@KEY);
        // a send mode's procedure writes the file named by FILEFINAL, which the download link serves
        public static void ExecTransfer(HttpContext ctx, string mode, Hashtable par)
        {
            string file = "V@LID49V6_" + mode + "_" + par["TAHUN"] + "_" + ((string)par["NMUNIT"] ?? "").Trim();
            par["FILEFINAL"] = par["PATHFINAL"] + file;
            ctx.Session["url"] = "../Temp/" + file;
            using (SqlConnection cn = new SqlConnection(DaoSession.ConnectionString))
            using (SqlCommand cm = new SqlCommand("WSP_" + mode, cn))
            {
                cm.CommandType = CommandType.StoredProcedure;
                cm.CommandTimeout = 0;
                foreach (DictionaryEntry e in par)
                {
                    // a calendar with no date chosen gives DateTime.MinValue: no date
                    object v = e.Value is DateTime d && d == DateTime.MinValue ? null : e.Value;
                    cm.Parameters.AddWithValue("@" + e.Key, v ?? DBNull.Value);
                }
                cn.Open();
                cm.ExecuteNonQuery();
            }
        }

        public static string GetMessage(int kind, string mode, string kode)
        {
            return "";
        }
    }
}
