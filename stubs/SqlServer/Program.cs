// Stand-in for SQL Server: speaks TDS to the web app's System.Data.SqlClient and runs everything on SQLite.
// Usage: SqlServer <port> <dataDir> <uid> <pwd> <dbDir> [demoDbName]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

static class Program
{
    static string dataDir = "", dbDir = "", uid = "", pwd = "";
    static readonly Encoding Ucs2 = Encoding.Unicode;
    static Encoding ansi = Encoding.Latin1;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    static void Main(string[] args)
    {
        string Arg(int i, string def) => args.Length > i ? args[i] : def;
        int port = int.Parse(Arg(0, "14330"));
        dataDir = Path.GetFullPath(Arg(1, "data"));
        uid = Arg(2, "sa");
        pwd = Arg(3, "");
        dbDir = Path.GetFullPath(Arg(4, "db"));
        string demo = Arg(5, "V@LID49V6_2026");
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        ansi = Encoding.GetEncoding(1252);
        Directory.CreateDirectory(dataDir);
        foreach (var f in Directory.GetFiles(dbDir, "*.sql"))
        {
            string name = Path.GetFileName(f) == "schema.sql" ? demo : Path.GetFileNameWithoutExtension(f);
            if (!File.Exists(DbFile(name))) CreateDb(name, f, false);
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static string DbFile(string name) => Path.Combine(dataDir, name + ".db");

    static string InData(string file) => Path.GetFullPath(Path.Combine(dataDir, file));

    static SqliteConnection Open(string file)
    {
        var cn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
        cn.Open();
        // GETDATE returns local time as text to the second, unlike SQL Server, which returns a
        // datetime value with milliseconds.
        cn.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv), false);
        cn.CreateFunction("db_file", (string name) => DbFile(name));
        cn.CreateFunction("read_file", (string f) => File.ReadAllText(f), false);
        cn.CreateFunction<string, int>("RAISERROR", msg => throw new InvalidOperationException(msg), false);
        cn.CreateFunction("backup_db", (string to) => { Copy(file, InData(to)); return 1; }, false);
        cn.CreateFunction("restore_db", (string from, string name) => { Copy(InData(from), DbFile(name)); return 1; }, false);
        cn.CreateFunction("create_db", (string name) => { CreateDb(name, Path.Combine(dbDir, "schema.sql"), true); return 1; }, false);
        cn.CreateFunction("data_file", (string name) => InData(name));
        // creates the tables of schema.sql the database lacks
        cn.CreateFunction("update_db", () => { foreach (var s in File.ReadAllText(Path.Combine(dbDir, "schema.sql")).Split(';'))
            if (s.Contains("CREATE TABLE ")) new SqliteCommand(s.Replace("CREATE TABLE ", "CREATE TABLE IF NOT EXISTS "), cn).ExecuteNonQuery(); return 1; }, false);
        return cn;
    }

    // Copies a database file through SQLite's backup API (works while the source is in use).
    static void Copy(string from, string to)
    {
        if (!File.Exists(from)) throw new FileNotFoundException($"File '{from}' does not exist.");
        File.Delete(to);
        using var src = Open(from);
        using var dst = Open(to);
        src.BackupDatabase(dst);
    }

    // Creates database `name` by running `script`; `empty` deletes every row afterwards.
    static void CreateDb(string name, string script, bool empty)
    {
        string file = DbFile(name), tmp = file + ".tmp";
        if (File.Exists(file)) throw new IOException($"Database '{name}' already exists.");
        File.Delete(tmp);
        using (var cn = Open(tmp))
        {
            new SqliteCommand(File.ReadAllText(script), cn).ExecuteNonQuery();
            var tables = new List<string>();
            using (var r = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'", cn).ExecuteReader())
                while (r.Read()) tables.Add(r.GetString(0));
            if (empty) foreach (var t in tables) new SqliteCommand($"DELETE FROM \"{t}\"", cn).ExecuteNonQuery();
        }
        File.Move(tmp, file);
    }

    static void Serve(TcpClient client)
    {
        SqliteConnection? db = null;
        try
        {
            var s = client.GetStream();
            while (true)
            {
                var (type, msg) = Read(s);
                // Every pre-login request gets the same fixed reply, whatever options the client
                // sent, unlike SQL Server, which answers according to those options.
                if (type == 0x12) Send(s, new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 7, 0xD0, 0, 0, 2 });
                else if (type == 0x10)
                {
                    Send(s, Login(msg, ref db));
                    if (db == null) break;
                }
                else if ((type == 1 || type == 3) && db != null) Send(s, Run(db, type == 3, msg));
            }
        }
        catch (Exception) { }
        db?.Dispose();
        client.Dispose();
    }

    static (byte, byte[]) Read(Stream s)
    {
        var body = new MemoryStream();
        var h = new byte[8];
        do
        {
            s.ReadExactly(h);
            var data = new byte[(h[2] << 8 | h[3]) - 8];
            s.ReadExactly(data);
            body.Write(data);
        } while ((h[1] & 1) == 0);
        return (h[0], body.ToArray());
    }

    static void Send(Stream s, byte[] data)
    {
        byte id = 1;
        for (int at = 0; at < data.Length; at += 4088)
        {
            int n = Math.Min(4088, data.Length - at), len = n + 8;
            s.Write(new byte[] { 4, (byte)(at + n == data.Length ? 1 : 0), (byte)(len >> 8), (byte)len, 0, 0, id++, 0 });
            s.Write(data, at, n);
        }
    }

    static byte[] Login(byte[] m, ref SqliteConnection? db)
    {
        string Field(int at) => Ucs2.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        string user = Field(40), dbName = Field(68);
        var pw = new byte[BitConverter.ToUInt16(m, 46) * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            int b = m[BitConverter.ToUInt16(m, 44) + i] ^ 0xA5;
            pw[i] = (byte)(b << 4 | b >> 4);
        }
        var w = new BinaryWriter(new MemoryStream());
        // Only the single uid and pwd given on the command line are accepted, unlike SQL Server,
        // which checks its own logins.
        if (user != uid || Ucs2.GetString(pw) != pwd)
            Error(w, 18456, 14, $"Login failed for user '{user}'.");
        else if (!File.Exists(DbFile(dbName)))
            Error(w, 4060, 14, $"Cannot open database \"{dbName}\" requested by the login. The login failed.");
        else
        {
            db = Open(DbFile(dbName));
            Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(Collation); t.Write((byte)0); });
            Token(w, 0xE3, t => { t.Write((byte)1); BVarChar(t, dbName); t.Write((byte)0); });
            Token(w, 0xAD, t =>
            {
                t.Write((byte)1);
                t.Write(new byte[] { 0x74, 0, 0, 4 });
                BVarChar(t, "SQL Server stand-in");
                t.Write(new byte[] { 15, 0, 7, 0xD0 });
            });
        }
        Done(w, 0xFD, db == null ? 2 : 0, 0, 0);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte[] Run(SqliteConnection db, bool rpc, byte[] m)
    {
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        try
        {
            using var cmd = db.CreateCommand();
            int p = BitConverter.ToInt32(m, 0);
            // The batch text goes to SQLite unchanged, with no T-SQL translation.
            if (!rpc) cmd.CommandText = Ucs2.GetString(m, p, m.Length - p);
            else
            {
                int n = BitConverter.ToUInt16(m, p);
                string proc = n == 0xFFFF ? (BitConverter.ToUInt16(m, p + 2) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(m, p + 2))
                    : Ucs2.GetString(m, p + 2, n * 2);
                p += (n == 0xFFFF ? 4 : 2 + n * 2) + 2;
                var pars = new List<(string Name, object Value)>();
                while (p < m.Length) pars.Add(Param(m, ref p));
                if (proc == "sp_executesql")
                {
                    cmd.CommandText = (string)pars[0].Value;
                    // The parameter-declaration argument of sp_executesql is dropped without being
                    // checked.
                    pars.RemoveRange(0, Math.Min(2, pars.Count));
                }
                else
                {
                    // A procedure is a .sql file under dbDir/procedures, found by name ignoring
                    // case and any schema prefix, rather than an object stored in the database.
                    string name = proc.Split('.').Last().Trim('[', ']');
                    string dir = Path.Combine(dbDir, "procedures");
                    string? file = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.sql")
                        .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) : null;
                    if (file == null) throw new Exception($"Could not find stored procedure '{name}'.");
                    cmd.CommandText = File.ReadAllText(file);
                }
                foreach (var (name, value) in pars) cmd.Parameters.AddWithValue(name, value);
            }
            long before = SQLitePCL.raw.sqlite3_total_changes(db.Handle);
            using var r = cmd.ExecuteReader();
            do
            {
                if (r.FieldCount == 0) continue;
                w.Write((byte)0x81);
                w.Write((ushort)r.FieldCount);
                for (int i = 0; i < r.FieldCount; i++)
                {
                    w.Write(0);
                    w.Write((ushort)1);
                    // Every column is described with one and the same type, length 8000 and
                    // collation, and every value is sent as invariant-culture text, unlike SQL
                    // Server, which sends each column's own type.
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                    BVarChar(w, r.GetName(i));
                }
                long rows = 0;
                while (r.Read())
                {
                    rows++;
                    w.Write((byte)0xD1);
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        object v = r.GetValue(i);
                        if (v is DBNull) { w.Write((ushort)0xFFFF); continue; }
                        var b = Ucs2.GetBytes(v switch { byte[] a => Convert.ToHexString(a), IFormattable f => f.ToString(null, Inv), _ => v.ToString()! });
                        w.Write((ushort)b.Length);
                        w.Write(b);
                    }
                }
                Done(w, rpc ? 0xFF : 0xFD, 0x01, 0xC1, rows);
            } while (r.NextResult());
            // RecordsAffected also counts stale changes after DDL; total_changes gives the true sum.
            long changed = SQLitePCL.raw.sqlite3_total_changes(db.Handle) - before;
            Done(w, rpc ? 0xFE : 0xFD, r.RecordsAffected < 0 ? 0 : 0x10, 0, changed);
        }
        catch (Exception e)
        {
            ms.SetLength(0);
            // Any failure discards the partial output and reports error 50000, class 16, with the
            // SQLite message, where SQL Server sends its own error numbers.
            Error(w, 50000, 16, e.Message);
            Done(w, rpc ? 0xFE : 0xFD, 2, 0, 0);
        }
        Detach(db);
        return ms.ToArray();
    }

    // A procedure that failed between ATTACH and DETACH must not leave the connection attached.
    static void Detach(SqliteConnection db)
    {
        var names = new List<string>();
        using (var r = new SqliteCommand("PRAGMA database_list", db).ExecuteReader())
            while (r.Read()) if (r.GetInt64(0) > 1) names.Add(r.GetString(1));
        foreach (var n in names) new SqliteCommand($"DETACH \"{n}\"", db).ExecuteNonQuery();
    }

    static (string, object) Param(byte[] m, ref int p)
    {
        string name = Ucs2.GetString(m, p + 1, m[p] * 2);
        p += 1 + m[p] * 2 + 1;
        byte t = m[p++];
        object v = DBNull.Value;
        if (t is 0xAF or 0xA7 or 0xE7 or 0xEF)
        {
            int max = BitConverter.ToUInt16(m, p);
            p += 7;
            var b = new MemoryStream();
            if (max != 0xFFFF)
            {
                int len = BitConverter.ToUInt16(m, p);
                p += 2;
                if (len == 0xFFFF) return (name, v);
                b.Write(m, p, len);
                p += len;
            }
            else
            {
                ulong total = BitConverter.ToUInt64(m, p);
                p += 8;
                if (total == ulong.MaxValue) return (name, v);
                for (int n; (n = BitConverter.ToInt32(m, p)) != 0; p += n) { p += 4; b.Write(m, p, n); }
                p += 4;
            }
            return (name, (t >= 0xE7 ? Ucs2 : ansi).GetString(b.ToArray()));
        }
        if (t == 0x32) return (name, (long)m[p++]);
        if (t == 0x38) { p += 4; return (name, (long)BitConverter.ToInt32(m, p - 4)); }
        // Parameter types other than the few handled here throw NotSupportedException, whereas SQL
        // Server accepts them.
        if (t is not (0x68 or 0x26 or 0x6F)) throw new NotSupportedException($"Parameter type 0x{t:X2} is not supported.");
        int size = m[p + 1];
        p += 2;
        var day0 = new DateTime(1900, 1, 1);
        // Date parameters reach SQLite as text to the second, so any milliseconds are dropped.
        if (size > 0 && t == 0x6F)
            v = (size == 8 ? day0.AddDays(BitConverter.ToInt32(m, p)).AddMilliseconds(BitConverter.ToUInt32(m, p + 4) * 10 / 3.0)
                : day0.AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2))).ToString("yyyy-MM-dd HH:mm:ss", Inv);
        else if (size > 0)
            v = size switch { 1 => m[p], 2 => BitConverter.ToInt16(m, p), 4 => BitConverter.ToInt32(m, p), _ => BitConverter.ToInt64(m, p) };
        p += size;
        return (name, v);
    }

    static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
    {
        var ms = new MemoryStream();
        body(new BinaryWriter(ms));
        w.Write(token);
        w.Write((ushort)ms.Length);
        w.Write(ms.ToArray());
    }

    static void BVarChar(BinaryWriter w, string s)
    {
        w.Write((byte)s.Length);
        w.Write(Ucs2.GetBytes(s));
    }

    static void Error(BinaryWriter w, int number, byte cls, string msg) => Token(w, 0xAA, t =>
    {
        t.Write(number);
        t.Write((byte)1);
        t.Write(cls);
        t.Write((ushort)msg.Length);
        t.Write(Ucs2.GetBytes(msg));
        BVarChar(t, "");
        BVarChar(t, "");
        t.Write(0);
    });

    static void Done(BinaryWriter w, int token, int status, int cmd, long rows)
    {
        w.Write((byte)token);
        w.Write((ushort)status);
        w.Write((ushort)cmd);
        w.Write(rows);
    }
}
