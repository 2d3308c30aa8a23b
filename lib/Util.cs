using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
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

        public static void ExecTransfer(HttpContext ctx, string mode, Hashtable par)
        {
        }

        public static string GetMessage(int kind, string mode, string kode)
        {
            return "";
        }
    }
}
