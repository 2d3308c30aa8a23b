/*
 * Gives each web request one SQL Server connection and runs the SQL text of PersistentObject
 * subclasses on it. DaoManager keeps a DaoSession in HttpContext.Items. PersistentObject.Run looks
 * up the key's SQL, binds parameters by reflection from properties of the same name, opens the
 * shared connection if it is closed, and executes. Load and View turn the reader's rows into new
 * instances of the caller's type, and each call is also appended, with the time, to the session's
 * MethodLog list.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using CoreNET.Common.UI;

namespace eko.FlexDataAccess
{
    public class DaoManager
    {
        // one DAO session (connection) a request
        public DaoSession GetDaoSession()
        {
            // Items lives for one request only, so each request creates its own DaoSession on
            // first use. With no HttpContext.Current this throws NullReferenceException.
            IDictionary items = HttpContext.Current.Items;
            if (items["DaoSession"] == null) items["DaoSession"] = new DaoSession();
            return (DaoSession)items["DaoSession"];
        }
    }

    public class DaoSession
    {
        public static string ConnectionString
        {
            get
            {
                var s = ConfigurationManager.AppSettings;
                return "uid=" + s["uid"] + ";pwd=" + s["pwd"] + ";Data Source=" + s["server"] + ";Initial Catalog=" + s["database"];
            }
        }

        /// <summary>
        /// The connection is created, not opened, along with the session; Run opens it when needed.
        /// </summary>
        public SqlConnection Connection { get; } = new SqlConnection(ConnectionString);
        public void OpenConnection() { if (Connection.State != ConnectionState.Open) Connection.Open(); }
        public void CloseConnection() { Connection.Close(); }
    }
}

namespace eko.FlexDataAccess.Persistent
{
    // A row of a table: its public string properties are the columns; each key names one
    // statement (Load, View, Update) or stored procedure (ExecSP) of the class, whose @names
    // are bound from the properties of the same name.
    public abstract class PersistentObject : IDataControlUI
    {
        static readonly Regex ParamName = new Regex(@"@(\w+)");

        protected abstract string GetSql(string key);

        public DaoSession GetAdapter() { return new DaoManager().GetDaoSession(); }

        public object Load(string key)
        {
            IList l = View(key, "Load");
            // Every matching row is read and only the first is kept; no row gives null rather than
            // an exception.
            return l.Count == 0 ? null : l[0];
        }

        public IList View(string key) { return View(key, "View"); }

        public int Update(string key) { return Run("Update", key, CommandType.Text, cm => cm.ExecuteNonQuery()); }

        public int ExecSP(string key) { return Run("ExecSP", key, CommandType.StoredProcedure, cm => cm.ExecuteNonQuery()); }

        public string Get(string name)
        {
            PropertyInfo p = Prop(name);
            return p == null ? null : (string)p.GetValue(this, null);
        }

        IList View(string key, string method)
        {
            ArrayList list = new ArrayList();
            Run(method, key, CommandType.Text, cm =>
            {
                using (SqlDataReader r = cm.ExecuteReader())
                    while (r.Read())
                    {
                        // Each row becomes a new instance of the runtime type, which therefore
                        // needs a public parameterless constructor. Columns with no property of
                        // the same name are skipped, DBNull becomes null, and any other value is
                        // stored through ToString.
                        PersistentObject o = (PersistentObject)Activator.CreateInstance(GetType());
                        for (int i = 0; i < r.FieldCount; i++)
                            o.Prop(r.GetName(i))?.SetValue(o, r.IsDBNull(i) ? null : r.GetValue(i).ToString(), null);
                        list.Add(o);
                    }
                return list.Count;
            });
            return list;
        }

        PropertyInfo Prop(string name)
        {
            return GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        int Run(string method, string key, CommandType type, Func<SqlCommand, int> exec)
        {
            HttpContext ctx = HttpContext.Current;
            if (ctx != null && ctx.Session != null)
            {
                if (ctx.Session["MethodLog"] == null) ctx.Session["MethodLog"] = new ArrayList();
                ((ArrayList)ctx.Session["MethodLog"]).Add(DateTime.Now.ToString("HH:mm:ss") + " " + GetType().Name + "." + method + "(\"" + key + "\")");
            }
            string sql = GetSql(key);
            DaoSession session = GetAdapter();
            using (SqlCommand cm = new SqlCommand(sql, session.Connection))
            {
                cm.CommandType = type;
                if (type == CommandType.StoredProcedure)
                {
                    // A procedure gets every public property as a parameter, whether it declares
                    // that parameter or not.
                    foreach (PropertyInfo p in GetType().GetProperties())
                        cm.Parameters.AddWithValue("@" + p.Name, (object)p.GetValue(this, null) ?? DBNull.Value);
                }
                else
                {
                    // Each distinct @name in the text is bound once, so @Userid used twice gets
                    // one parameter. A name with no matching property, or a null property, is sent
                    // as DBNull.
                    foreach (Match m in ParamName.Matches(sql))
                        if (!cm.Parameters.Contains(m.Value))
                            cm.Parameters.AddWithValue(m.Value, (object)Get(m.Groups[1].Value) ?? DBNull.Value);
                }
                // The connection is closed afterwards only if this call opened it, so a caller
                // that opened it first keeps it open across several calls.
                bool wasOpen = session.Connection.State == ConnectionState.Open;
                session.OpenConnection();
                try { return exec(cm); }
                finally { if (!wasOpen) session.CloseConnection(); }
            }
        }
    }
}
