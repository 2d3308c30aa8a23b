/*
 * Checks the lookup popups, whose choosable rows carry onclick calls that hand values back; Picks
 * reads the arguments of those calls. RET_ parameters pick the columns returned, in URL order, and
 * PKRET_ the key column; tests check both which rows appear and the order of the values.
 */
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

public class LookupTests
{
    // the values each choosable row hands back, as the JS array literal in its onclick
    static List<string> Picks(Site site, string fn = "jsLookUpPick") =>
        Regex.Matches(WebUtility.HtmlDecode(site.Html), fn + @"\(\[?(.*?)\]?\)").Select(m => m.Groups[1].Value).ToList();

    [Fact]
    public void LookUpListsTheStatementsRowsAndHandsBackTheRetColumnsInUrlOrder()
    {
        // RET_Userid=1 and RET_Nama=3 pick columns 1 and 3, handed back in that order.
        var site = new Site().Login().Get("/pLookup/LookUp.aspx?stmt=LookupUser&RET_Userid=1&RET_Nama=3");
        Assert.Contains("'admin','Administrator'", Picks(site));
        Assert.Contains("'user1','Operator Dinas Pendidikan'", Picks(site));

        site.Get("/pLookup/LookUp.aspx?stmt=LookupDaftunitjkn&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0");
        Assert.Contains("'1.01.01.','Dinas Pendidikan','3'", Picks(site));
        // PKRET_Unitkey comes last in the URL, so the key is the last value, and no row hands back
        // key '2'.
        Assert.DoesNotContain(Picks(site), p => p.EndsWith("'2'"));
    }

    [Fact]
    public void LookUpTreeviewIndentsByLevelAndHandsBackRowsOfTheLevel()
    {
        var site = new Site().Login().Get("/pLookup/LookUpTreeview.aspx?key0=Daftunit&key1=Unitkey&key2=Kdunit&key3=Nmunit" +
            "&key4=Type&key5=Kdlevel&Level=3&Query=All&RET_Kdunit=1&RET_Nmunit=2&PKRET_Unitkey=0");
        Assert.Contains("padding-left:2em\">1.01.", site.Html);
        Assert.Contains("'1.02.02.','RSUD','6'", Picks(site));
        Assert.DoesNotContain(Picks(site), p => p.EndsWith("'2'"));
    }

    /// <summary>
    /// CallerFilePath is filled in at compile time with this source file's path, so Temp is
    /// web/Temp beside the tests folder.
    /// </summary>
    static string Temp([CallerFilePath] string src = "") => Path.Combine(Path.GetDirectoryName(src)!, "..", "web", "Temp");

    [Fact]
    public void LookUpBakFileListsTheTempFiles()
    {
        string file = Path.Combine(Temp(), "lookup-test.bak");
        File.WriteAllText(file, "x");
        // This lookup calls jsLookUpFile, with the file name quoted.
        try { Assert.Contains("'lookup-test.bak'", Picks(new Site().Login().Get("/pLookup/LookUpBakFile.aspx"), "jsLookUpFile")); }
        finally { File.Delete(file); }
    }
}
