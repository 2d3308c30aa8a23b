/*
 * Gives the tests one helper for the running site and its SQLite data. Each Site has an HttpClient
 * with its own cookie container, so a new Site is a new browser session. Get and Post store the
 * final address and the response text through Read; Post builds its form from Fields on the
 * current Html before adding the given values, so a post goes back to the page last read. Sql
 * opens the data files under Data directly, and the assembly attribute runs tests one at a time
 * because they share the site and those files.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the running site as a browser does: keeps the cookies, and posts a page back with the
// fields it rendered (hidden fields, text boxes, checked boxes, selected options) and the ones given.
public class Site
{
    /// <summary>
    /// VALID49_URL overrides the site address; otherwise a local port is used.
    /// </summary>
    public static readonly string Url = Environment.GetEnvironmentVariable("VALID49_URL") ?? "http://127.0.0.1:8080/";
    /// <summary>
    /// The relative default is resolved against the test process's working directory.
    /// </summary>
    public static readonly string Data = Environment.GetEnvironmentVariable("VALID49_DATA") ?? "../.run/data";
    /// <summary>
    /// Matches each form control up to the next control or &lt;/form&gt;, so group 3 holds a
    /// select's options or a textarea's text followed by any markup before the next control.
    /// </summary>
    static readonly Regex Tag = new(@"<(input|select|textarea)\b([^>]*)>(.*?)(?=<(?:input|select|textarea)\b|</form>)", RegexOptions.Singleline);
    /// <summary>
    /// Attributes must be double-quoted; names may contain $, :, . and - as ASP.NET control names
    /// do.
    /// </summary>
    static readonly Regex Attr = new(@"([\w$:.-]+)=""([^""]*)""");

    /// <summary>
    /// The cookie container belongs to this instance only, so the session cookie stays with this
    /// Site.
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };
    public string Html { get; private set; } = "";
    public Uri Address { get; private set; } = new(Url);

    public Site Get(string path)
    {
        Read(http.GetAsync(new Uri(Address, path)).Result);
        return this;
    }

    public Site Login(string user = "admin", string pwd = "admin123")
    {
        Get("/Default.aspx");
        // Posts the login form of the home page; the same Site then holds the signed-in session.
        return Post(new() { ["ctl00$Main$utxt_Userid"] = user, ["ctl00$Main$utxt_Pwd"] = pwd, ["ctl00$Main$ubtn_Login"] = "Login" });
    }

    // posts the current page back; an ImageButton is clicked by giving "name.x" and "name.y"
    public Site Post(Dictionary<string, string> fields, string? fileField = null, string? fileName = null, byte[]? file = null)
    {
        var form = new MultipartFormDataContent();
        var values = Fields();
        // Given values replace or add to the rendered ones.
        foreach (var f in fields) values[f.Key] = f.Value;
        foreach (var f in values) form.Add(new StringContent(f.Value), f.Key);
        // A null file sends an empty part under fileField.
        if (fileField != null) form.Add(new ByteArrayContent(file ?? []), fileField, fileName!);
        // The action is read from the current HTML and decoded, since &amp; would otherwise go out
        // literally, then resolved against Address; with no form it is empty and the post goes to
        // Address.
        string action = WebUtility.HtmlDecode(Regex.Match(Html, @"<form[^>]*action=""([^""]*)""").Groups[1].Value);
        Read(http.PostAsync(new Uri(Address, action), form).Result);
        return this;
    }

    // the page's own form fields, as a browser would send them without a click
    public Dictionary<string, string> Fields()
    {
        var values = new Dictionary<string, string>();
        foreach (Match m in Tag.Matches(Html))
        {
            // Attribute names are lowercased, and a repeated attribute keeps its first value.
            var a = Attr.Matches(m.Groups[2].Value).GroupBy(x => x.Groups[1].Value.ToLower())
                .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
            // Unnamed and disabled controls are not sent, as in a browser.
            if (!a.TryGetValue("name", out var name) || a.ContainsKey("disabled")) continue;
            string type = a.GetValueOrDefault("type", "text");
            if (m.Groups[1].Value == "select")
            {
                var options = Regex.Matches(m.Groups[3].Value, @"<option([^>]*)value=""([^""]*)""");
                // A select with no selected option sends its first option, as browsers do.
                var chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
                if (chosen != null) values[name] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
            }
            else if (m.Groups[1].Value == "textarea")
                values[name] = WebUtility.HtmlDecode(m.Groups[3].Value.Split("</textarea>")[0]);
            else if (type is "checkbox" or "radio") { if (a.ContainsKey("checked")) values[name] = a.GetValueOrDefault("value", "on"); }
            else if (type is not ("submit" or "image" or "button" or "file")) values[name] = a.GetValueOrDefault("value", "");
        }
        return values;
    }

    void Read(HttpResponseMessage r)
    {
        // After redirects RequestUri is the final URL, so Address shows where a request ended.
        Address = r.RequestMessage!.RequestUri!;
        Html = r.Content.ReadAsStringAsync().Result;
    }

    // the first column of a query on the demo database's file
    public static List<string?> Sql(string sql, string db = "V@LID49V6_2026")
    {
        // Pooling=False leaves no pooled connection holding the file after the call.
        using var cn = new SqliteConnection($"Data Source={Path.Combine(Data, db + ".db")};Pooling=False");
        cn.Open();
        using var cm = new SqliteCommand(sql, cn);
        using var r = cm.ExecuteReader();
        var l = new List<string?>();
        while (r.Read()) l.Add(r.IsDBNull(0) ? null : r.GetValue(0).ToString());
        return l;
    }
}
