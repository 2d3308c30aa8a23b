/*
 * Shared constants and page helpers: a session-backed admin flag, browser alerts built from a text
 * or from an exception's innermost cause, and the SHA-1 password encoding. The login values come
 * from the same uid and pwd app settings that the data layer's connection string reads.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;

namespace CoreNET.Common.Base
{
    public class ConstantApp
    {
        public const string SESSION_DB = "SESSION_DB";
        public const string SESSION_SERVER = "SESSION_SERVER";
        // id prefix of the Ekspor entry that shows Panel1 (year + Terima): Terima Data Setup
        public const string PATH_APP_ID_SISTEM_EXPORTMASTER = "10104";
    }

    public class CRConnectionInfo
    {
        public static string GetUID() { return ConfigurationManager.AppSettings["uid"]; }
        public static string GetPWD() { return ConfigurationManager.AppSettings["pwd"]; }
    }
}

namespace CoreNET.Common.BO
{
    public interface IDbDao { }
}

namespace CoreNET.Common.UI
{
    public interface IDataControlUI { }

    public class ConstantUI
    {
        // kept per session: the group of the user logged in
        public static bool StatusAdmin
        {
            // A missing or non-bool session value reads as false.
            get { return HttpContext.Current.Session["StatusAdmin"] is bool b && b; }
            set { HttpContext.Current.Session["StatusAdmin"] = value; }
        }
    }

    public class UtilityUI
    {
        public static void AddMessage(Page page, string msg)
        {
            // The key includes the message's hash, so the same text registered twice on one page
            // produces one alert. JavaScriptStringEncode stops quotes in msg from ending the
            // script string.
            page.ClientScript.RegisterStartupScript(typeof(UtilityUI), "msg" + msg.GetHashCode(),
                "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');", true);
        }

        public static void AddMessage(Page page, Exception ex)
        {
            AddMessage(page, GetExceptionMessage(ex));
        }

        public static string GetExceptionMessage(Exception ex)
        {
            while (ex.InnerException != null) ex = ex.InnerException;
            return ex.Message;
        }

        // the stored form of a password
        public static string Encode(string pwd)
        {
            // SHA-1 gives 20 bytes, so every result is 28 Base64 characters, whatever the
            // password's length.
            using (SHA1 sha = SHA1.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(pwd)));
        }
    }
}

namespace ASP
{
    public class global_asax : HttpApplication { }
}
