/*
 * Tests for the stage-transfer configuration pages, driven through Site: Open logs in and loads a
 * page, and each Post sends form fields back to it. Ok holds the fields of a click on the OK image
 * button, and With adds them to a field set so that one post both sets the inputs and submits. The
 * tests check the page's messages and the table rows read through Site.Sql, and each one deletes
 * the rows it wrote in a finally block.
 */
using Xunit;

public class TransferTests
{
    /// <summary>
    /// An ImageButton posts its click as name.x and name.y coordinates, so sending both makes the
    /// page run the OK handler.
    /// </summary>
    static readonly Dictionary<string, string> Ok = new() { ["ctl00$Main$ubtn_ok.x"] = "1", ["ctl00$Main$ubtn_ok.y"] = "1" };

    /// <summary>
    /// Adds the OK fields into the dictionary it is given and returns that same dictionary, so
    /// callers pass a fresh literal and Ok itself is never changed.
    /// </summary>
    static Dictionary<string, string> With(Dictionary<string, string> f) { foreach (var o in Ok) f[o.Key] = o.Value; return f; }

    static Site Open(string page) => new Site().Login().Get("/pSistem/" + page + "?menu=sistem");

    [Fact]
    public void TransferSkpdCopiesEachDetailUnitsRowsToTheTargetStage()
    {
        // The log count is taken first, so the later check asserts exactly three new rows from
        // this transfer, whatever earlier runs left behind.
        int events = Site.Sql("SELECT * FROM EVENTLOG WHERE KET = 'WSP_WebTransferSKPD'").Count;
        var site = Open("Konfigurasi2.aspx");
        // The transfer checkbox is not rendered on first load; the next post only chooses stage 4
        // as the target, without clicking OK.
        Assert.DoesNotContain("uchk_Transfer", site.Html);
        site.Post(new() { ["ctl00$Main$uddl_Tahap"] = "4" });
        try
        {
            site.Post(With(new() { ["ctl00$Main$uchk_Transfer"] = "on" }));
            Assert.Contains("Transfer unit Dinas Pendidikan berhasil!", site.Html);
            Assert.Contains("Transfer unit RSUD berhasil!", site.Html);
            // After all units are transferred, stage 4 must hold as many rows as stage 1.
            Assert.Equal(Site.Sql("SELECT COUNT(*) FROM RASKRTL WHERE KDTAHAP = '1'"), Site.Sql("SELECT COUNT(*) FROM RASKRTL WHERE KDTAHAP = '4'"));
            Assert.Equal(events + 3, Site.Sql("SELECT * FROM EVENTLOG WHERE KET = 'WSP_WebTransferSKPD'").Count);

            // With delete checked and unit 3 given, only that unit is transferred, so the RSUD
            // message must not appear.
            site.Post(With(new() { ["ctl00$Main$uchk_Transfer"] = "on", ["ctl00$Main$uchk_Delete"] = "on",
                ["ctl00$Main$utxt_Unitkey"] = "3", ["ctl00$Main$utxt_Kdunit"] = "1.01.01." }));
            Assert.DoesNotContain("RSUD", site.Html);
            Assert.Equal(Site.Sql("SELECT COUNT(*) FROM RASKRTL WHERE KDTAHAP = '1' AND UNITKEY = '3'"), Site.Sql("SELECT COUNT(*) FROM RASKRTL WHERE KDTAHAP = '4' AND UNITKEY = '3'"));
        }
        finally { Site.Sql("DELETE FROM RASKRTL WHERE KDTAHAP = '4'"); }
    }

    [Fact]
    public void TransferDpaCopiesTheUnitsRowsOfTheStageDatedWithTheChosenDay()
    {
        var site = Open("Konfigurasi3.aspx");
        // The Calendar's event argument is a day count from its base date, so posting this count
        // selects today.
        int day = (DateTime.Today - new DateTime(2000, 1, 1)).Days;
        site.Post(new() { ["__EVENTTARGET"] = "ctl00$Main$ucal_Tgl", ["__EVENTARGUMENT"] = day.ToString() });
        try
        {
            site.Post(With(new() { ["ctl00$Main$utxt_Unitkey"] = "5", ["ctl00$Main$utxt_Kdunit"] = "1.02.01." }));
            Assert.Contains("Transfer unit Dinas Kesehatan berhasil!", site.Html);
            // Single fails unless exactly one DPARTL row exists for unit 5; that row must carry
            // today at midnight, ISVALID 1 and NILAI 750000.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd") + " 00:00:00|1|750000",
                Site.Sql("SELECT TGLDPA || '|' || ISVALID || '|' || NILAI FROM DPARTL WHERE UNITKEY = '5'").Single());
        }
        finally { Site.Sql("DELETE FROM DPARTL WHERE UNITKEY = '5'"); }
    }

    [Fact]
    public void CopyKegiatanCopiesTheActivitysRowsToTheTargetActivity()
    {
        // Seeds an old row under target activity K2, so the delete option is shown to remove it:
        // afterwards only the copied keys 5.2.1 and 5.2.2 remain.
        Site.Sql("INSERT INTO RASKRTL VALUES ('3', '1', 'K2', 'lama', 1)");
        try
        {
            var site = Open("Konfigurasi4.aspx");
            site.Post(With(new() { ["ctl00$Main$uchk_Transfer"] = "on", ["ctl00$Main$uchk_Delete"] = "on",
                ["ctl00$Main$utxt_Unitkey"] = "3", ["ctl00$Main$utxt_Kdkegunit"] = "K1", ["ctl00$Main$utxt_Kdkegunit2"] = "K2" }));
            Assert.Contains("Copy Kegiatan Pelatihan Guru berhasil!", site.Html);
            Assert.Equal("5.2.1,5.2.2", string.Join(",", Site.Sql("SELECT MTGKEY FROM RASKRTL WHERE UNITKEY = '3' AND KDKEGUNIT = 'K2' ORDER BY MTGKEY")));
        }
        finally { Site.Sql("DELETE FROM RASKRTL WHERE UNITKEY = '3' AND KDKEGUNIT = 'K2'"); }

        // in stage 3 the copy needs the unit's stage 3 to be empty
        Site.Sql("DELETE FROM WEBUSER WHERE USERID = 't7thp3'; INSERT INTO WEBUSER SELECT 't7thp3', 'Uji', PWD, '3', '0', 'ADMIN', '3' " +
            "FROM WEBUSER WHERE USERID = 'admin'; INSERT INTO RASKRTL VALUES ('3', '3', 'K1', '5.2.1', 1)");
        try
        {
            // This user has stage 3, and the one seeded stage 3 row makes that stage non-empty, so
            // the copy must be refused.
            var site = new Site().Login("t7thp3", "admin123").Get("/pSistem/Konfigurasi4.aspx?menu=sistem");
            site.Post(With(new() { ["ctl00$Main$uchk_Transfer"] = "on", ["ctl00$Main$utxt_Kdkegunit"] = "K1", ["ctl00$Main$utxt_Kdkegunit2"] = "K2" }));
            Assert.Contains("Data untuk tahap 3 tidak kosong!", site.Html);
            // The count stays at the one seeded row, proving nothing was copied.
            Assert.Equal(["1"], Site.Sql("SELECT COUNT(*) FROM RASKRTL WHERE KDTAHAP = '3'"));
        }
        finally { Site.Sql("DELETE FROM RASKRTL WHERE KDTAHAP = '3'"); }
    }

    [Fact]
    public void SameStageUnknownUserAndNoDateAreRefused()
    {
        // Posting OK with no target stage chosen is refused as a same-stage transfer; a userid
        // with no matching user is refused next.
        var site = Open("Konfigurasi2.aspx").Post(Ok);
        Assert.Contains("Tahapan sumber tidak boleh sama dengan tahapan tujuan!", site.Html);
        site.Post(With(new() { ["ctl00$Main$utxt_Userid"] = "tidakada" }));
        Assert.Contains("User id yang anda masukkan tidak terdefinisi!", site.Html);

        site = Open("Konfigurasi3.aspx").Post(Ok);
        // With no day chosen on the DPA page, the transfer fails with a date overflow and writes
        // no DPARTL rows.
        Assert.Contains("Transfer unit RSUD gagal karena SqlDateTime overflow", site.Html);
        Assert.Equal("0", Site.Sql("SELECT COUNT(*) FROM DPARTL")[0]);
    }
}
