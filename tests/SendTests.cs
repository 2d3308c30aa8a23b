/*
 * Tests the Ekspor.aspx and Konfigurasi_1.aspx transfer pages, which write files under the site's
 * web/Temp and web/TempDb folders. Unit3 holds the hidden key, code and name of unit 3 as a lookup
 * would fill them, and WebFile finds those folders from the test output directory. Pages are
 * posted in sequence on one session, so each step works on the page the previous post returned.
 * Expected files are deleted in finally blocks.
 */
using Xunit;

public class SendTests
{
    /// <summary>
    /// Used as new(Unit3) { ... }, which copies the entries, so each post adds its own keys without
    /// changing this shared one.
    /// </summary>
    static readonly Dictionary<string, string> Unit3 = new()
    {
        ["ctl00$Main$otxt_Unitkey"] = "3", ["ctl00$Main$utxt_Kdunit"] = "1.01.01.", ["ctl00$Main$utxt_Nmunit"] = "Dinas Pendidikan"
    };

    // a file the site writes under web/
    static string WebFile(string path)
    {
        // Climbs from the test binaries' folder to the first ancestor holding web/Temp; with none,
        // d becomes null and the loop throws.
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(d.FullName, "web", "Temp"))) d = d.Parent!;
        return Path.Combine(d.FullName, "web", path);
    }

    [Fact]
    public void EksporWritesTheUnitsMasterFileItsLinkDownloadsAndResetHidesTheLink()
    {
        var site = new Site().Login().Get("/pSistem/Ekspor.aspx?id=10103&Mode=exportskpkd&menu=transfer");
        Assert.Contains("Kirim Data Setup", site.Html);
        // The expected name joins the year selected in uddl_Thn, as the page rendered it, with the
        // unit name.
        string file = WebFile("Temp/V@LID49V6_DM" + site.Fields()["ctl00$Main$uddl_Thn"] + "_Dinas Pendidikan");
        try
        {
            // Clicking the lookup image with the unit fields shows the file name for that unit.
            site.Post(new(Unit3) { ["ctl00$Main$ubtn_Lookup.x"] = "1", ["ctl00$Main$ubtn_Lookup.y"] = "1" });
            Assert.Contains("V@LID49V3_2026_Dinas Pendidikan", site.Html);
            site.Post(new() { ["ctl00$Main$ubtn_exec"] = "Kirim" });
            Assert.Contains("Kirim Data Master berhasil!", site.Html);
            Assert.True(File.Exists(file));
            // Reset removes the download link; a new Kirim brings it back before the link is
            // posted.
            site.Post(new() { ["ctl00$Main$ubtn_reset"] = "Reset" });
            Assert.DoesNotContain("ulink_download", site.Html);
            site.Post(new() { ["ctl00$Main$ubtn_exec"] = "Kirim" }).Post(new() { ["__EVENTTARGET"] = "ctl00$Main$ulink_download" });
            Assert.StartsWith("SQLite format 3", site.Html);
            // The SQLite file is checked as text for one name it must hold and one it must not.
            Assert.Contains("Penyediaan Buku", site.Html);
            Assert.DoesNotContain("Imunisasi", site.Html);
        }
        finally { File.Delete(file); }

        // a failed export is no success
        site.Get("/pSistem/Ekspor.aspx?id=10103&Mode=exportskpkd&menu=transfer")
            .Post(new(Unit3) { ["ctl00$Main$utxt_Nmunit"] = "Kesbang/Linmas", ["ctl00$Main$ubtn_exec"] = "Kirim" });
        // With Kesbang/Linmas the slash goes into the file name, and the page shows the open error
        // instead of success.
        Assert.DoesNotContain("Kirim Data Master berhasil!", site.Html);
        Assert.Matches("ulbl_error[^>]*>[^<]*unable to open", site.Html);

        site.Get("/pSistem/Ekspor.aspx?id=10104&menu=transfer");
        Assert.Contains("Terima Data Setup", site.Html);
        Assert.Contains("uddl_thang", site.Html);
        // id=10104 shows the year list but no ubtn_exec.
        Assert.DoesNotContain("ubtn_exec", site.Html);
        // Panel1's Terima runs the page's execute with the chosen year
        file = WebFile("Temp/V@LID49V6_DM" + DateTime.Now.Year + "_");
        try
        {
            // No unit is chosen on this page, so the written file name ends with an empty unit
            // part.
            site.Post(new() { ["ctl00$Main$uddl_thang"] = "2", ["ctl00$Main$Terima"] = "Terima" });
            Assert.Contains("Kirim Data Master berhasil!", site.Html);
            Assert.True(File.Exists(file));
        }
        finally { File.Delete(file); }

        // the Terima Data RKA lookup names the file with the year setting
        site.Get("/pSistem/Ekspor.aspx?id=30105&Mode=importskpkd&menu=transfer")
            .Post(new(Unit3) { ["ctl00$Main$ubtn_Lookup.x"] = "1", ["ctl00$Main$ubtn_Lookup.y"] = "1" });
        Assert.Contains("V@LID49V3_2026_RKA_Dinas Pendidikan", site.Html);
    }

    [Fact]
    public void Konfigurasi1ListsTheUnitsSpmsAndExecuteWritesItsFileAndSavesTheUpload()
    {
        var site = new Site().Login().Get("/pSistem/Konfigurasi_1.aspx?mode=kirimspm&menu=transfer");
        // Clicking ubtn_Lookup_unit with unit 3 lists SPM-002 but not SPM-101.
        site.Post(new() { ["ctl00$Main$utxt_Unitkey"] = "3", ["ctl00$Main$utxt_Kdunit"] = "1.01.01.", ["ctl00$Main$utxt_Nmunit"] = "Dinas Pendidikan",
            ["ctl00$Main$ubtn_Lookup_unit.x"] = "1", ["ctl00$Main$ubtn_Lookup_unit.y"] = "1" });
        Assert.Contains("SPM-002", site.Html);
        Assert.DoesNotContain("SPM-101", site.Html);

        string file = WebFile("Temp/V@LID49V6_kirimspm_2026_Dinas Pendidikan"), upload = WebFile("TempDb/spm8.txt");
        try
        {
            // The Kirim post carries a two-byte upload, spm8.txt; the SPM file goes to Temp and
            // the upload is kept in TempDb.
            site.Post(new() { ["ctl00$Main$ubtn_exec"] = "Kirim" }, "ctl00$Main$utxt_file", "spm8.txt", [1, 2]);
            string text = File.ReadAllText(file);
            Assert.Contains("SPM-002", text);
            Assert.DoesNotContain("SPM-101", text);
            Assert.True(File.Exists(upload));

            // An .aspx upload is refused and not written to TempDb.
            site.Post(new() { ["ctl00$Main$ubtn_exec"] = "Kirim" }, "ctl00$Main$utxt_file", "spm8.aspx", [1, 2]);
            Assert.Contains("file ini tidak bisa di simpan", site.Html);
            Assert.False(File.Exists(WebFile("TempDb/spm8.aspx")));
        }
        finally { File.Delete(file); File.Delete(upload); }
    }
}
