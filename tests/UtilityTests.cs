/*
 * Tests for the database utility page, run one mode at a time through Run, which opens the page
 * for that mode and posts the execute button with optional file and new database fields. Files are
 * written to Site.Data and removed again by Delete. Master joins the row counts of six master
 * tables into one string, so a single equality checks that none of them changed; Trans names the
 * transaction tables.
 */
using Xunit;

public class UtilityTests
{
    static readonly string[] Trans = { "RASKRTL", "DPARTL", "ANTARBYR", "EVENTLOG", "ERRORLOG", "TARIK" };
    /// <summary>
    /// The counts are joined with no separator: for example 2, 5 and 3 rows give "253".
    /// </summary>
    const string Master = "SELECT (SELECT COUNT(*) FROM WEBUSER) || (SELECT COUNT(*) FROM DAFTUNIT) || (SELECT COUNT(*) FROM TAHAP) || (SELECT COUNT(*) FROM TAHUN) || (SELECT COUNT(*) FROM PEMDA) || (SELECT COUNT(*) FROM KEGUNIT)";

    static string Run(string mode, string file = null, string newdb = null)
    {
        // The mode goes both in the query string and in the button's posted value.
        var site = new Site().Login().Get("/pSistem/pSistem_Database1.aspx?mode=" + mode + "&menu=utility");
        var f = new Dictionary<string, string> { ["ctl00$Main$ubtn_exec"] = mode };
        if (file != null) f["ctl00$Main$utxt_file"] = file;
        if (newdb != null) f["ctl00$Main$utxt_newdb"] = newdb;
        return site.Post(f).Html;
    }

    static void Delete(params string[] files)
    {
        // File.Delete does nothing for a file that is absent, so cleanup still runs after a step
        // failed before creating it.
        foreach (var f in files) File.Delete(Path.Combine(Site.Data, f));
    }

    [Fact]
    public void BackupWritesTheFileAndRestoreMakesADatabaseThatOpens()
    {
        try
        {
            Assert.Contains("Backup database berhasil!", Run("backup", "T10.bak"));
            Assert.True(File.Exists(Path.Combine(Site.Data, "T10.bak")));
            Assert.Contains("Restore database berhasil!", Run("restore", "T10.bak", "T10R"));
            // The second argument of Site.Sql names another database; the restore into T10R yields
            // T10R.db, which the finally block deletes.
            Assert.Equal("Dinas Pendidikan", Site.Sql("SELECT NMUNIT FROM DAFTUNIT WHERE UNITKEY = '3'", "T10R")[0]);
        }
        finally { Delete("T10.bak", "T10R.db"); }
    }

    [Fact]
    public void CreatedbMakesAnEmptyDatabaseOfTheSchema()
    {
        try
        {
            Assert.Contains("Create database kosong berhasil!", Run("createdb", null, "T10E"));
            Assert.Equal("0", Site.Sql("SELECT COUNT(*) FROM WEBUSER", "T10E")[0]);
        }
        finally { Delete("T10E.db"); }
    }

    [Fact]
    public void ExportWritesTheRowsAndImportAddsTheRowsOfAFile()
    {
        try
        {
            Assert.Contains("Export data berhasil!", Run("export", "T10X.db"));
            Assert.Equal(Site.Sql(Master)[0], Site.Sql(Master, "T10X")[0]);
            // the file keeps one new SPM besides master rows, which import skips
            Site.Sql("DELETE FROM " + string.Join("; DELETE FROM ", Trans) +
                "; INSERT INTO ANTARBYR VALUES ('3', 'SPM-T10', '2026-04-01', 'SPP-T10')", "T10X");
            // After import, ANTARBYR must gain exactly the one SPM from the file, and the master
            // counts must be unchanged.
            int spm = Site.Sql("SELECT * FROM ANTARBYR").Count;
            string master = Site.Sql(Master)[0]!;
            Assert.Contains("Import data berhasil!", Run("import", "T10X.db"));
            Assert.Equal(spm + 1, Site.Sql("SELECT * FROM ANTARBYR").Count);
            Assert.Single(Site.Sql("SELECT * FROM ANTARBYR WHERE NOSPM = 'SPM-T10'"));
            Assert.Equal(master, Site.Sql(Master)[0]);
        }
        finally
        {
            Site.Sql("DELETE FROM ANTARBYR WHERE NOSPM = 'SPM-T10'");
            Delete("T10X.db");
        }
    }

    [Fact]
    public void Clean1DeletesTransactionRowsAndKeepsMasterData()
    {
        // Each transaction table is copied into a T10_ table first, and the finally block puts the
        // rows back and drops the copy.
        foreach (var t in Trans) Site.Sql($"DROP TABLE IF EXISTS T10_{t}; CREATE TABLE T10_{t} AS SELECT * FROM {t}");
        string master = Site.Sql(Master)[0]!;
        try
        {
            Assert.Contains("Clean database berhasil!", Run("clean1"));
            foreach (var t in Trans) Assert.Empty(Site.Sql("SELECT * FROM " + t));
            Assert.Equal(master, Site.Sql(Master)[0]);
        }
        finally
        {
            foreach (var t in Trans) Site.Sql($"DELETE FROM {t}; INSERT INTO {t} SELECT * FROM T10_{t}; DROP TABLE T10_{t}");
        }
    }

    [Fact]
    public void Update1CreatesTheMissingTablesAndKeepsRows()
    {
        string master = Site.Sql(Master)[0]!;
        // WEBSET is renamed away so update1 has to create it again; the new table must be empty,
        // and the finally block restores the original.
        Site.Sql("ALTER TABLE WEBSET RENAME TO T10_WEBSET");
        try
        {
            Assert.Contains("Update database berhasil!", Run("update1"));
            Assert.Empty(Site.Sql("SELECT * FROM WEBSET"));
            Assert.Equal(master, Site.Sql(Master)[0]);
        }
        finally { Site.Sql("DROP TABLE IF EXISTS WEBSET; ALTER TABLE T10_WEBSET RENAME TO WEBSET"); }
    }

    [Fact]
    public void RestoreOfAMissingFileShowsTheErrorInTheLabel()
    {
        // The pattern requires the missing-file message inside the error label, and no T10N.db may
        // be left behind.
        Assert.Matches("ulbl_error\"[^>]*>[^<]*T10none.bak' does not exist", Run("restore", "T10none.bak", "T10N"));
        Assert.False(File.Exists(Path.Combine(Site.Data, "T10N.db")));
    }
}
