/*
 * Covers pSistem_Database.aspx, whose mode query value selects sending, receiving, CSV import,
 * pulling, backup or restore. Open logs in as admin and loads a mode. Exec fills the unit fields
 * and the ubtn_exec caption, and Post adds an upload under utxt_file when a file name is given.
 * Checks read the page HTML and query the SQLite files under Site.Data directly; rows a test
 * inserts are removed in finally blocks.
 */
using System.Text;
using Xunit;

public class DataTransferTests
{
    static Site Open(string query) => new Site().Login().Get("/pSistem/pSistem_Database.aspx?id=" + query);

    /// <summary>
    /// A plain button is clicked by posting its name with its caption. The key fills both the
    /// hidden key and the code box, and the name becomes Uji plus the key; an empty key leaves the
    /// unit unchosen, which ErrorsReachTheErrorLabel uses.
    /// </summary>
    static Dictionary<string, string> Exec(string caption, string unitkey = "") => new()
    {
        ["ctl00$Main$otxt_Unitkey"] = unitkey, ["ctl00$Main$utxt_Kdunit"] = unitkey, ["ctl00$Main$utxt_Nmunit"] = "Uji" + unitkey,
        ["ctl00$Main$ubtn_exec"] = caption
    };

    /// <summary>
    /// With no file name, null goes as the file field, so Site.Post adds no file part.
    /// </summary>
    static Site Post(Site s, Dictionary<string, string> f, string? file = null, byte[]? bytes = null) =>
        s.Post(f, file == null ? null : "ctl00$Main$utxt_file", file, bytes);

    /// <summary>
    /// The backup that backup mode writes and restore mode reads, in the site's data folder.
    /// </summary>
    static string Bak => Path.Combine(Site.Data, "V@LID49V6_2026_DM.bak");

    [Fact]
    public void SendWritesTheFileTheLinkServesAndReceiveReadsItBack()
    {
        // One RASKRTL row for unit 9 at KDTAHAP 1 with NILAI 123, so the round trip can be traced
        // by that value.
        Site.Sql("INSERT INTO RASKRTL VALUES ('9', '1', 'K9', '5.2.9', 123)");
        try
        {
            var s = Post(Open("30110&mode=kirim&menu=transfer"), Exec("Kirim", "9"));
            Assert.Contains("Data berhasil dikirim", s.Html);
            // Posting the download link's event target returns the file itself, whose text starts
            // with the SQLite header.
            Post(s, new() { ["__EVENTTARGET"] = "ctl00$Main$ulink_download" });
            Assert.StartsWith("SQLite format 3", s.Html);
            // A new HttpClient, without the session cookie, fetches s.Address again to get the
            // file as bytes rather than decoded text.
            byte[] file = new HttpClient().GetByteArrayAsync(s.Address).Result;

            // Deleting the row first means the 123 found later can only come from the received
            // file.
            Site.Sql("DELETE FROM RASKRTL WHERE UNITKEY = '9'");
            s = Open("30120&mode=terima&menu=transfer");
            Assert.Contains("uddl_thang", s.Html);
            // The saved bytes are uploaded as kirim9 with uchk_Replace1 checked.
            Post(s, new() { ["ctl00$Main$uchk_Replace1"] = "on", ["ctl00$Main$ubtn_exec"] = "Terima" }, "kirim9", file);
            Assert.Contains("Data berhasil diterima", s.Html);
            Assert.Equal(["123"], Site.Sql("SELECT NILAI FROM RASKRTL WHERE UNITKEY = '9'"));
        }
        finally { Site.Sql("DELETE FROM RASKRTL WHERE UNITKEY = '9'"); }
    }

    [Fact]
    public void BackupWritesTheFileAndRestoreMakesADatabaseOfIt()
    {
        var s = Open("30210&mode=backupdm&menu=utility");
        // Backup mode renders no file box.
        Assert.DoesNotContain("utxt_file", s.Html);
        s.Post(new() { ["ctl00$Main$ubtn_exec"] = "Backup" });
        Assert.Contains("Backup database berhasil", s.Html);
        Assert.True(File.Exists(Bak));

        s.Get("/pSistem/pSistem_Database.aspx?id=30220&mode=restoredm&menu=utility").Post(new() { ["ctl00$Main$ubtn_exec"] = "Restore" });
        Assert.Contains("Restore database berhasil", s.Html);
        Assert.Equal(["6"], Site.Sql("SELECT COUNT(*) FROM DAFTUNIT", "V@LID49V6_2026_DM"));
    }

    [Fact]
    public void ImportCsvPutsTheRowsIntoTheChosenTable()
    {
        try
        {
            var s = Open("30130&mode=importcsv&menu=transfer");
            // Semicolons match the chosen format; a header names the RASKRTL columns and one data
            // row carries NILAI 77 for unit 8.
            Post(s, new() { ["ctl00$Main$uddl_data"] = "RASKRTL", ["ctl00$Main$uddl_format"] = "Titik koma (;)", ["ctl00$Main$ubtn_exec"] = "Import" },
                "rka.csv", Encoding.UTF8.GetBytes("UNITKEY;KDTAHAP;KDKEGUNIT;MTGKEY;NILAI\r\n8;1;K8;5.2.8;77\r\n"));
            Assert.Contains("Data CSV berhasil diimport", s.Html);
            Assert.Equal(["77"], Site.Sql("SELECT NILAI FROM RASKRTL WHERE UNITKEY = '8'"));
        }
        finally { Site.Sql("DELETE FROM RASKRTL WHERE UNITKEY = '8'"); }
    }

    [Fact]
    public void TarikCopiesTheOtherDatabasesRowsOfTheUnitUpToTheDate()
    {
        const string aset = "V@LID49ASET_2018";
        // Two TRANSFER rows for unit 9 in the other database, dated today and tomorrow; the date
        // picked below is today.
        Site.Sql($"INSERT INTO TRANSFER VALUES ('BAST', '9', '{DateTime.Today:yyyy-MM-dd}', NULL, 'hari ini', 1), " +
            $"('BAST', '9', '{DateTime.Today.AddDays(1):yyyy-MM-dd}', NULL, 'besok', 2)", aset);
        try
        {
            var s = Open("30145&mode=tarikdata&kode=BAST&menu=transfer");
            Assert.Contains("value=\"V@LID49ASET_2018\"", s.Html);
            // An ASP.NET Calendar day selection posts the count of days since 1 January 2000, so
            // this argument picks today.
            Post(s, new() { ["__EVENTTARGET"] = "ctl00$Main$ucal_Tgl", ["__EVENTARGUMENT"] = (DateTime.Today - new DateTime(2000, 1, 1)).Days.ToString() });
            Post(s, Exec("Tarik Data BAST", "9"));
            Assert.Contains("Tarik data BAST berhasil", s.Html);
            // Only the row dated today reaches TARIK; tomorrow's is past the chosen date.
            Assert.Equal(["hari ini"], Site.Sql("SELECT URAIAN FROM TARIK WHERE UNITKEY = '9'"));
        }
        finally
        {
            Site.Sql("DELETE FROM TRANSFER WHERE UNITKEY = '9'", aset);
            Site.Sql("DELETE FROM TARIK WHERE UNITKEY = '9'");
        }
    }

    [Fact]
    public void ErrorsReachTheErrorLabel()
    {
        // Exec with no unit key leaves the unit empty.
        var s = Post(Open("30145&mode=tarikdata&kode=BAST&menu=transfer"), Exec("Tarik Data BAST"));
        Assert.Matches("ulbl_error[^>]*>[^<]*Unit belum dipilih", s.Html);

        // A one-byte upload with the .aspx extension is refused.
        s = Post(Open("30130&mode=importcsv&menu=transfer"), new() { ["ctl00$Main$ubtn_exec"] = "Import" }, "rka.aspx", [1]);
        Assert.Matches("ulbl_error[^>]*>[^<]*file ini tidak bisa di simpan", s.Html);

        // With the backup file removed, restore fails and the database error text reaches
        // ulbl_error.
        File.Delete(Bak);
        s.Get("/pSistem/pSistem_Database.aspx?id=30220&mode=restoredm&menu=utility").Post(new() { ["ctl00$Main$ubtn_exec"] = "Restore" });
        Assert.Matches("ulbl_error[^>]*>[^<]*does not exist", s.Html);
    }
}
