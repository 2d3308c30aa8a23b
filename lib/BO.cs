/*
 * Maps each table the application uses to a PersistentObject subclass: string properties named
 * like the columns, and a GetSql switch that turns a key into SQL text or a stored procedure name.
 * The base class's Load, View, Update and ExecSP then run that text after binding each @name from
 * the property of the same name. A key the switch does not list throws ArgumentException before
 * the connection is used. The static helpers set a key property, call Load("PK") and return a
 * field of the row or a fallback; several of them read or write values in the ASP.NET session,
 * such as DataUser, KDTAHAP and InfoTahapan.
 */
using System;
using System.Collections;
using System.Web;
using eko.FlexDataAccess;
using eko.FlexDataAccess.Persistent;
using CoreNET.Common.UI;

namespace Usadi.Valid49.BO
{
    public class MyDaoManager
    {
        /// <summary>
        /// Shared by every request. DaoManager holds no connection itself: GetDaoSession keeps one
        /// DaoSession per request in HttpContext.Items, so the connection a caller gets still
        /// belongs to the current request.
        /// </summary>
        static readonly DaoManager manager = new DaoManager();

        // every DAO type is served by the one manager on the configured database
        public static DaoManager GetDao(Type daoType) { return manager; }
        public static DaoManager GetDaoManager() { return manager; }
    }

    public class WebuserControl : PersistentObject
    {
        public string Userid { get; set; }
        public string Namauser { get; set; }
        public string Pwd { get; set; }
        public string Kdtahap { get; set; }
        public string Blokid { get; set; }
        public string Groupid { get; set; }
        public string Unitkey { get; set; }

        /// <summary>
        /// Update("") rewrites every column but USERID from the current properties, so a property
        /// still null is written as NULL. The "Pwd" and "Blok" keys change one column each and
        /// leave the others as they are.
        /// </summary>
        protected override string GetSql(string key) => key switch
        {
            "PK" => "SELECT * FROM WEBUSER WHERE USERID = @Userid",
            "Pwd" => "UPDATE WEBUSER SET PWD = @Pwd WHERE USERID = @Userid",
            "Blok" => "UPDATE WEBUSER SET BLOKID = @Blokid WHERE USERID = @Userid",
            "" => "UPDATE WEBUSER SET NAMAUSER = @Namauser, PWD = @Pwd, KDTAHAP = @Kdtahap, BLOKID = @Blokid, " +
                  "GROUPID = @Groupid, UNITKEY = @Unitkey WHERE USERID = @Userid",
            "LookupUser" => "SELECT GROUPID, USERID, NAMAUSER FROM WEBUSER ORDER BY USERID",
            _ => throw new ArgumentException(key)
        };
    }

    public class TahapControl : PersistentObject
    {
        public string Kdtahap { get; set; }
        public string Uraian { get; set; }
        public string Kdthpfrom { get; set; }
        public string Unitkey { get; set; }

        protected override string GetSql(string key) => key switch
        {
            "All" => "SELECT KDTAHAP, URAIAN FROM TAHAP ORDER BY KDTAHAP",
            "PK" => "SELECT KDTAHAP, URAIAN FROM TAHAP WHERE KDTAHAP = @Kdtahap",
            _ => throw new ArgumentException(key)
        };

        // the stage of the session's user
        public static string GetTahapan(HttpContext ctx) { return (string)ctx.Session["KDTAHAP"]; }

        public static string GetTahapan(DaoSession adapter) { return GetTahapan(HttpContext.Current); }

        // the stage's name, kept in the session; reload reads it again
        public static string GetInfoTahapan(HttpContext ctx, WebuserControl user, bool reload)
        {
            // The name is read again only when asked or when nothing is stored. A missing stage
            // row stores "", which is not null, so later calls keep returning "" until reload is
            // true.
            if (reload || ctx.Session["InfoTahapan"] == null)
            {
                TahapControl t = new TahapControl();
                // A user whose Kdtahap is null binds @Kdtahap as DBNull, and KDTAHAP = NULL
                // matches no row. Load then returns null, and the cached name becomes "".
                t.Kdtahap = user.Kdtahap;
                t = (TahapControl)t.Load("PK");
                ctx.Session["InfoTahapan"] = t == null ? "" : t.Uraian;
            }
            return (string)ctx.Session["InfoTahapan"];
        }
    }

    public class TahapsahControl
    {
        // forgets the stage approval the session holds
        public static void SetSahNull() { HttpContext.Current.Session["Tahapsah"] = null; }
    }

    public class DaftunitControl : PersistentObject
    {
        public string Unitkey { get; set; }
        public string Kdunit { get; set; }
        public string Nmunit { get; set; }
        public string Kdlevel { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// "All", "AllUnit" and "LookupDaftunit" share one query that lists every unit by KDUNIT.
        /// "UnitTrans" is a prefix match on the bound Kdunit: Kdunit "1.02" returns 1.02 itself and
        /// every code beginning with 1.02, such as 1.02.01.
        /// </summary>
        protected override string GetSql(string key) => key switch
        {
            "PK" => "SELECT * FROM DAFTUNIT WHERE UNITKEY = @Unitkey",
            "All" or "AllUnit" or "LookupDaftunit" => "SELECT * FROM DAFTUNIT ORDER BY KDUNIT",
            "UnitTrans" => "SELECT * FROM DAFTUNIT WHERE KDUNIT LIKE @Kdunit || '%' ORDER BY KDUNIT",
            // the units a JKN budget is drawn for: the detail units
            "LookupDaftunitjkn" => "SELECT * FROM DAFTUNIT WHERE TYPE = 'D' ORDER BY KDUNIT",
            _ => throw new ArgumentException(key)
        };
    }

    public class RaskrtlControl : PersistentObject
    {
        public string Unitkey { get; set; }
        public string Kdtahap { get; set; }
        public string Kdkegunit { get; set; }
        public string Mtgkey { get; set; }
        public string Nilai { get; set; }

        /// <summary>
        /// "PK" binds only Unitkey and Kdtahap, so Load returns the first of possibly several rows
        /// for that unit and stage. Kdkegunit, Mtgkey and Nilai are filled from that row; they play
        /// no part in choosing it.
        /// </summary>
        protected override string GetSql(string key) => key switch
        {
            "PK" => "SELECT * FROM RASKRTL WHERE UNITKEY = @Unitkey AND KDTAHAP = @Kdtahap",
            _ => throw new ArgumentException(key)
        };
    }

    // the budget of a unit in a stage: what the activity lookups are filtered by
    public class RaskrControl : PersistentObject
    {
        public string Unitkey { get; set; }
        public string Kdunit { get; set; }
        public string Kdtahap { get; set; }

        protected override string GetSql(string key) { throw new ArgumentException(key); }
    }

    public class KegunitControl : PersistentObject
    {
        public string Unitkey { get; set; }
        public string Kdkegunit { get; set; }
        public string Kdtahap { get; set; }
        public string Nukeg { get; set; }
        public string Nmkegunit { get; set; }
        public string Levelkeg { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Both keys select by the Unitkey property, and a null Unitkey binds DBNull and matches no
        /// row. "Copy" also narrows the result to one activity by Kdkegunit, while "Baru" returns
        /// all of the unit's activities.
        /// </summary>
        protected override string GetSql(string key) => key switch
        {
            "Copy" => "SELECT * FROM KEGUNIT WHERE UNITKEY = @Unitkey AND KDKEGUNIT = @Kdkegunit",
            // the activities of the unit chosen on the page (Session["LookupPar"])
            "Baru" => "SELECT * FROM KEGUNIT WHERE UNITKEY = @Unitkey ORDER BY NUKEG",
            _ => throw new ArgumentException(key)
        };
    }

    public class TahunControl : PersistentObject
    {
        public string Kdtahun { get; set; }
        public string Nmtahun { get; set; }

        protected override string GetSql(string key) => key switch
        {
            "All" => "SELECT KDTAHUN, NMTAHUN FROM TAHUN ORDER BY KDTAHUN",
            _ => throw new ArgumentException(key)
        };
    }

    public class PemdaControl : PersistentObject
    {
        public string Configid { get; set; }
        public string Configval { get; set; }

        protected override string GetSql(string key) => key switch
        {
            "PK" => "SELECT CONFIGID, CONFIGVAL FROM PEMDA WHERE CONFIGID = @Configid",
            _ => throw new ArgumentException(key)
        };

        /// <summary>
        /// Gives "" only when no PEMDA row has this CONFIGID. A row whose CONFIGVAL is NULL gives
        /// null, because View stores DBNull columns as null.
        /// </summary>
        public static string GetConfigVal(string id)
        {
            PemdaControl p = new PemdaControl();
            p.Configid = id;
            p = (PemdaControl)p.Load("PK");
            return p == null ? "" : p.Configval;
        }
    }

    public class AppuserControl
    {
        // "" when the new password may be used, else why not
        public static string IsValidPwd(string userid, string pwd, string ulangpwd)
        {
            // Length is checked on pwd as given, spaces included: "12345" (5 characters) fails and
            // "abc123" (6) passes. A null pwd or ulangpwd throws NullReferenceException instead of
            // returning a message.
            if (pwd.Length < 6 || pwd.Length > 20) return "Jumlah karakter password harus 6-20 karakter!";
            // Only the confirmation is trimmed. Pwd "abc123" with ulangpwd "abc123 " passes, but
            // pwd "abc123 " with the same confirmation fails, because the trimmed confirmation has
            // lost the space.
            if (pwd != ulangpwd.Trim()) return "Confirm Password Salah!";
            // Case is ignored, so userid "User01" with pwd "user01" is refused.
            if (string.Equals(pwd, userid, StringComparison.OrdinalIgnoreCase)) return "Password tidak boleh sama dengan User ID!";
            return "";
        }
    }

    public class WebsetControl : PersistentObject
    {
        public string Kdset { get; set; }
        public string Valset { get; set; }

        protected override string GetSql(string key) => key switch
        {
            "PK" => "SELECT KDSET, VALSET FROM WEBSET WHERE KDSET = @Kdset",
            _ => throw new ArgumentException(key)
        };

        public static string GetValset(HttpContext ctx, string kdset)
        {
            WebsetControl w = new WebsetControl();
            w.Kdset = kdset;
            w = (WebsetControl)w.Load("PK");
            return w == null ? null : w.Valset;
        }
    }

    public class ErrorControl : PersistentObject
    {
        public string Userid { get; set; }
        public string Url { get; set; }
        public string Msg { get; set; }

        protected override string GetSql(string key) => key switch
        {
            "Insert" => "INSERT INTO ERRORLOG (TGLERROR, USERID, URL, MSG) VALUES (GETDATE(), @Userid, @Url, @Msg)",
            _ => throw new ArgumentException(key)
        };

        public static void SaveError(string msg)
        {
            HttpContext ctx = HttpContext.Current;
            ErrorControl e = new ErrorControl();
            // The null-conditional index and the as cast let the error be logged with a null
            // Userid, bound as DBNull, when there is no session or nobody is logged in.
            // HttpContext.Current must still be set, since Request is read next.
            e.Userid = (ctx.Session?["DataUser"] as WebuserControl)?.Userid;
            e.Url = ctx.Request.RawUrl;
            e.Msg = msg;
            // The timestamp comes from GETDATE() inside the INSERT, that is, from the database
            // server's clock.
            e.Update("Insert");
        }
    }

    public class EventlogControl : PersistentObject
    {
        public string Userid { get; set; }
        public string Kdevent { get; set; }
        public string Unitkey { get; set; }
        public string Ket { get; set; }

        protected override string GetSql(string key) => key switch
        {
            "Insert" => "INSERT INTO EVENTLOG (TGLEVENT, USERID, KDEVENT, UNITKEY, KET) VALUES (GETDATE(), @Userid, @Kdevent, @Unitkey, @Ket)",
            _ => throw new ArgumentException(key)
        };

        public static void Log(HttpContext ctx, IDataControlUI dc, string kdevent, string ket)
        {
            EventlogControl e = new EventlogControl();
            // Unlike SaveError, a session without DataUser makes .Userid throw
            // NullReferenceException.
            e.Userid = ((WebuserControl)ctx.Session["DataUser"]).Userid;
            e.Kdevent = kdevent;
            // Unitkey stays null, and is bound as DBNull, when dc is not a PersistentObject or its
            // type has no Unitkey property, because Get returns null for an unknown name. The name
            // lookup ignores case.
            e.Unitkey = (dc as PersistentObject)?.Get("Unitkey");
            e.Ket = ket;
            e.Update("Insert");
        }
    }

    public class DbControl : PersistentObject
    {
        public string Filename { get; set; }
        public string Dbname { get; set; }
        public string Newdbname { get; set; }
        public string Modeop { get; set; }

        protected override string GetSql(string key) => key switch
        {
            "DBUtil" => "WSP_DBUTIL",
            "DBUtil2" => "WSP_DBUTIL2",
            "DBUtil3" => "WSP_DBUTIL3",
            "DBUtil4" => "WSP_DBUTIL4",
            "Clean1" => "WSP_CLEAN1",
            "Update1" => "WSP_UPDATE1",
            _ => throw new ArgumentException(key)
        };
    }
}
