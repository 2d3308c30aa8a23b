/*
 * Drives Download.aspx, Download1.aspx and pSistem_Download2.aspx, which list the files of the
 * site's Data folder in the grid ugrv_list and allow upload, opening and deletion. Click presses
 * an ImageButton, with optional extra fields and an optional upload in File1. Upload opens the
 * popup with ubtn_Add and then saves; Row pulls a value out of a given file's grid row, and Delete
 * uses it to tick that row's box. MSG.txt must survive both upload over it and deletion.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class FileTests
{
    static Site Open(string page) => new Site().Login().Get("/pSistem/" + page);

    static Site Click(Site s, string button, Dictionary<string, string>? more = null, string? file = null, string text = "")
    {
        // more is filled in place, so a dictionary passed in gains the .x and .y keys.
        var f = more ?? new();
        f[$"ctl00$Main${button}.x"] = f[$"ctl00$Main${button}.y"] = "1";
        return file == null ? s.Post(f) : s.Post(f, "ctl00$Main$File1", file, Encoding.UTF8.GetBytes(text));
    }

    /// <summary>
    /// Two posts: the first shows the popup, the second saves on the page the first returned.
    /// </summary>
    static Site Upload(Site s, string save, string file, string text) => Click(Click(s, "ubtn_Add"), save, null, file, text);

    // the first group of pattern in the grid row of file
    static string Row(Site s, string file, string pattern) =>
        Regex.Match(s.Html, ">" + Regex.Escape(file) + "</span>.*?" + pattern, RegexOptions.Singleline).Groups[1].Value;

    /// <summary>
    /// Finds the full name of the file's chkDelete box in its row, sends it as on and clicks
    /// ubtn_Delete.
    /// </summary>
    static Site Delete(Site s, string file) => Click(s, "ubtn_Delete", new() { [Row(s, file, @"name=""([^""]*chkDelete)""")] = "on" });

    [Theory]
    [InlineData("Download.aspx", "ImageButton1")]
    [InlineData("Download1.aspx", "ubtn_Save")]
    [InlineData("pSistem_Download2.aspx", "ubtn_Save")]
    public void UploadedFileIsListedOpensAndIsDeletedWhenChecked(string page, string save)
    {
        // Eight hex digits of a new Guid keep the name unique, and the apostrophe tests that the
        // name survives HTML, URL and script escaping.
        string file = "t6_" + Guid.NewGuid().ToString("N")[..8] + "'s.txt";
        var s = Upload(Open(page), save, file, "isi");
        Assert.Contains("File berhasil diupload!", s.Html);
        // A Site without login reads the file straight from /Data/.
        Assert.Equal("isi", new Site().Get("/Data/" + file).Html);

        s.Get("/pSistem/" + page);
        // Posts the grid's Buka command with the row index taken from that file's row.
        s.Post(new() { ["__EVENTTARGET"] = "ctl00$Main$ugrv_list", ["__EVENTARGUMENT"] = "Buka$" + Row(s, file, @"Buka\$(\d+)") });
        Assert.Contains("window.open('../Data/" + file.Replace("'", "\\u0027") + "'", s.Html);

        Assert.DoesNotContain(file, Delete(s, file).Html);
    }

    [Fact]
    public void AddShowsUploadPopupCancelHidesItAndId912HidesUpload()
    {
        var s = Click(Open("Download.aspx"), "ubtn_Add");
        Assert.Contains("ctl00$Main$File1", s.Html);
        Assert.DoesNotContain("ctl00$Main$File1", Click(s, "ImageButton2").Html);
        Assert.DoesNotContain("ubtn_Add", Open("Download.aspx?id=912").Html);
    }

    [Fact]
    public void HeaderBoxChecksAllRows()
    {
        var s = Open("Download.aspx");
        string box = "ctl00$Main$ugrv_list$ctl01$chkSelect";
        // ctl01 is the header row; posting its box as event target with on must check each
        // chkDelete below.
        s.Post(new() { ["__EVENTTARGET"] = box, [box] = "on" });
        int rows = Regex.Matches(s.Html, @"name=""[^""]*chkDelete""").Count;
        Assert.True(rows > 0);
        Assert.Equal(rows, Regex.Matches(s.Html, @"chkDelete"" checked=""checked""").Count);
    }

    [Theory]
    [InlineData("Download.aspx", "ImageButton1")]
    [InlineData("Download1.aspx", "ubtn_Save")]
    [InlineData("pSistem_Download2.aspx", "ubtn_Save")]
    public void MsgTxtCanBeNeitherReplacedNorDeletedAndNoServerPageIsStored(string page, string save)
    {
        // Only Download.aspx is tried with an upload named MSG.txt.
        if (page == "Download.aspx")
            Assert.Contains("file ini tidak bisa di simpan", Upload(Open(page), "ImageButton1", "MSG.txt", "x").Html);
        Assert.Contains("file ini tidak bisa di simpan", Upload(Open(page), save, "catatan.aspx", "x").Html);
        // Reloading must not list catatan.aspx, so the refused file was not stored.
        Assert.DoesNotContain("catatan.aspx", Open(page).Html);
        var s = Delete(Open(page), "MSG.txt");
        Assert.Contains("file ini tidak bisa di hapus", s.Html);
        Assert.Contains(">MSG.txt</span>", s.Html);
        Assert.StartsWith("File pesan", new Site().Get("/Data/MSG.txt").Html);
    }
}
